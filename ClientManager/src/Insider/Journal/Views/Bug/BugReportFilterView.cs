/*
 * Builds the bug report filter panel and ties each widget to a property of
 * BugReportFilterViewModel: status, product, version (including its sensitivity), the
 * unsupported-items checkbox and the stack-trace text, plus a button that runs the model's clear
 * command. Each InitializeFromSource call copies the model's current value into its widget at
 * construction.
 */
using System;
using Insider.Journal.ViewModels.Bug;
using BRAVEBEX.Inside.Domain.Bug;
using QS.Views;

namespace Insider.Journal.Views.Bug
{
	public partial class BugReportFilterView : ViewBase<BugReportFilterViewModel>
	{
		public BugReportFilterView(BugReportFilterViewModel viewModel) : base(viewModel)
		{
			// Build must run first, because it creates every widget field used below; a binding
			// added before it would hit null.
			this.Build();
			enumcomboStatus.ItemsEnum = typeof(BugStatus);

			enumcomboStatus.Binding.AddBinding(ViewModel, vm => vm.Status, w => w.SelectedItemOrNull).InitializeFromSource();

			comboProduct.SelectedItemStrictTyped = true;

			comboProduct.Binding.AddSource(ViewModel)
						.AddBinding(vm => vm.Products, w => w.ItemsList)
						.AddBinding(vm => vm.Product, w => w.SelectedItem)
						.InitializeFromSource();
			
			comboVersion.Binding.AddSource(ViewModel)
						.AddBinding(vm => vm.SensitiveVersion, w => w.Sensitive)
						.AddBinding(vm => vm.Versions, w => w.ItemsList)
						.AddBinding(vm => vm.Version, w => w.SelectedItem)
						.InitializeFromSource();

			checkShowNotSupport.Binding.AddBinding(ViewModel, v => v.ShowNotSupport, w => w.Active).InitializeFromSource();
			entryStackTrace.Binding.AddBinding(viewModel, v => v.StackTrace, w => w.Text).InitializeFromSource();

			buttonStackTextClean.BindCommand(ViewModel.ClearStackTraceCommand);
		}
	}
}
