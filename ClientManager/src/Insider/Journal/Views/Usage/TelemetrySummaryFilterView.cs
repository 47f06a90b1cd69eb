/*
 * Telemetry summary filter panel: it binds the product combo, the date range and both version
 * entries to the view model. The view model drives each version entry's text, colour and
 * sensitivity. It also keeps the autocompletion on both entries in step with the view model's
 * version list.
 */
using QS.Views;
using Insider.Journal.ViewModels.Usage;
using BRAVEBEX.Cloud.Client.ViewModels;
using Gtk;
using System.ComponentModel;

namespace Insider.Journal.Views.Usage
{
	public partial class TelemetrySummaryFilterView: QS.Views.ViewBase<TelemetrySummaryFilterViewModel>
	{
		public TelemetrySummaryFilterView(TelemetrySummaryFilterViewModel viewModel) : base(viewModel)
		{
			this.Build();
			// ItemsList is bound before SelectedItem, so the selected product is set against a
			// list the combo already holds.
			comboProduct.Binding.AddSource(ViewModel)
				.AddBinding(vm => vm.Products, w => w.ItemsList)
				.AddBinding(vm => vm.Product, w => w.SelectedItem)
				.InitializeFromSource();
			daterange.Binding.AddSource(ViewModel)
				.AddBinding(vm => vm.BeginTime, w => w.StartDateOrNull)
				.AddBinding(vm => vm.EndTime, w => w.EndDateOrNull)
				.InitializeFromSource();
			// Both version entries share SensitiveVersion, so they are enabled or disabled
			// together.
			entryVersionStart.Binding.AddSource(ViewModel)
				.AddBinding(v => v.SensitiveVersion, w => w.Sensitive)
				.AddBinding(v => v.VersionStart, w => w.Text)
				.AddBinding(v => v.VersionStartColor, w => w.TextColor)
                .InitializeFromSource();
            entryVersionEnd.Binding.AddSource(ViewModel)
                .AddBinding(v => v.SensitiveVersion, w => w.Sensitive)
                .AddBinding(v => v.VersionEnd, w => w.Text)
                .AddBinding(v => v.VersionEndColor, w => w.TextColor)
                .InitializeFromSource();

			// Completion depends on Versions, which can change after construction, so it is
			// built here from the current list and rebuilt on each change.
			ViewModel.PropertyChanged += ViewModel_PropertyChanged;
			ViewModel_PropertyChanged(ViewModel, new PropertyChangedEventArgs(nameof(ViewModel.Versions)));
		}

		/// <summary>
		/// Reacts only to Versions changes. Each change builds one single-column ListStore and
		/// gives a new EntryCompletion over it to each entry. For example, a list of 3 versions
		/// gives both entries the same 3 suggestions. An empty list leaves completions with no
		/// suggestions. Versions must be an enumerable of strings that is not null.
		/// </summary>
		private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if(e.PropertyName == nameof(ViewModel.Versions)) {
				Gtk.ListStore versionsList = new Gtk.ListStore(typeof(string));
				foreach(string version in ViewModel.Versions) {
					versionsList.AppendValues(version);
				}
				entryVersionStart.Completion = new Gtk.EntryCompletion { Model = versionsList, TextColumn = 0 };
				entryVersionEnd.Completion = new Gtk.EntryCompletion { Model = versionsList, TextColumn = 0 };
			}
		}
	}
}
