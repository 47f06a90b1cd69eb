/*
 * Builds the bug report filter panel and binds each widget to a property of
 * BugReportFilterViewModel, so the filter values live in the view model and the widgets mirror
 * them. Build must run first, because the widget fields are only created there.
 */
using System;
using Insider.Journal.ViewModels.Bug;
using BRAVEBEX.Inside.Domain.Bug;

namespace ClientManager.Journal.Filter.Views.Bug
{
    public partial class BugReportFilterView : QS.Views.ViewBase<BugReportFilterViewModel>
    {
        public BugReportFilterView(BugReportFilterViewModel viewModel) : base(viewModel)
        {
            Build();
            enumcomboStatus.ItemsEnum = typeof(BugStatus);
            enumcomboStatus
                .Binding
                .AddBinding(viewModel, v => v.Status, w => w.SelectedItemOrNull)
                .InitializeFromSource();
            // Set before the product binding is initialized, so it already applies when the first
            // Products and Product values are pushed in.
            comboProduct.SelectedItemStrictTyped = true;
            comboProduct
                .Binding
                .AddSource(ViewModel)
                .AddBinding(vm => vm.Products, w => w.ItemsList)
                .AddBinding(vm => vm.Product, w => w.SelectedItem)
                .InitializeFromSource();
            comboVersion
                .Binding
                .AddSource(ViewModel)
                .AddBinding(vm => vm.SensitiveVersion, w => w.Sensitive)
                .AddBinding(vm => vm.Versions, w => w.ItemsList)
                .AddBinding(vm => vm.Version, w => w.SelectedItem)
                .InitializeFromSource();
            checkShowNotSupport
                .Binding
                .AddBinding(ViewModel, v => v.ShowNotSupport, w => w.Active)
                .InitializeFromSource();
            entryStackTrace
                .Binding
                .AddBinding(viewModel, v => v.StackTrace, w => w.Text)
                .InitializeFromSource();
        }

        /// <summary>
        /// Clears the stack trace filter by changing only the view-model property; updating the
        /// entry text is left to the StackTrace binding.
        /// </summary>
        protected void OnButtonStackTextCleanClicked(object sender, EventArgs e)
        {
            ViewModel.StackTrace = String.Empty;
        }
    }
}
