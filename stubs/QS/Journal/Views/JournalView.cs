// Stand-in for the QS framework's journal view (no registry serves it).
using System.Collections.Generic;
using System.ComponentModel;
using Gamma.GtkWidgets;
using QS.Journal.GtkUI;
using QS.Navigation;
using QS.Views.Resolve;

namespace QS.Journal.Views
{
	/// <summary>
	/// Shows any journal: its filter, the search, the rows in the columns registered for the journal's type and
	/// a button for each action on the selected rows.
	/// </summary>
	public class JournalView : Gtk.VBox
	{
		readonly IJournalViewModel viewModel;
		readonly yTreeView tree = new yTreeView();
		readonly Gtk.Button buttonSelect = new Gtk.Button("Выбрать") { Image = new Gtk.Image(Gtk.Stock.Apply, Gtk.IconSize.Button), NoShowAll = true };
		readonly List<(Gtk.Button Button, JournalAction Action)> actionButtons = new List<(Gtk.Button, JournalAction)>();

		public JournalView(IJournalViewModel viewModel, IGtkViewResolver viewResolver) : base(false, 6)
		{
			this.viewModel = viewModel;
			if(viewModel.JournalFilter != null)
				PackStart(viewResolver.Resolve(viewModel.JournalFilter), false, false, 0);
			PackStart(viewResolver.Resolve(viewModel.Search), false, false, 0);

			tree.ColumnsConfig = TreeViewColumnsConfigFactory.Resolve(viewModel.GetType());
			tree.RowActivated += (o, args) => viewModel.RowActivated(tree.GetSelectedObjects());
			tree.Selection.Changed += (sender, e) => UpdateSensitivity();
			var scrolled = new Gtk.ScrolledWindow { ShadowType = Gtk.ShadowType.In };
			scrolled.Add(tree);
			PackStart(scrolled, true, true, 0);

			var buttons = new Gtk.HBox(false, 6);
			buttonSelect.Clicked += (sender, e) => viewModel.Select(tree.GetSelectedObjects());
			buttons.PackStart(buttonSelect, false, false, 0);
			foreach(var action in viewModel.Actions) {
				var button = new Gtk.Button(action.Title);
				button.Clicked += (sender, e) => action.Execute(tree.GetSelectedObjects());
				buttons.PackStart(button, false, false, 0);
				actionButtons.Add((button, action));
			}
			PackStart(buttons, false, false, 0);
			ShowAll();

			viewModel.PropertyChanged += ViewModel_PropertyChanged;
			viewModel.Search.PropertyChanged += Search_PropertyChanged;
			Destroyed += (sender, e) => {
				viewModel.PropertyChanged -= ViewModel_PropertyChanged;
				viewModel.Search.PropertyChanged -= Search_PropertyChanged;
			};
			UpdateSelectionMode();
			viewModel.Refresh();
		}

		void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if(e.PropertyName == nameof(IJournalViewModel.Items)) {
				tree.ItemsDataSource = viewModel.Items;
				UpdateSensitivity();
			}
			if(e.PropertyName == nameof(IJournalViewModel.SelectionMode))
				UpdateSelectionMode();
		}

		void Search_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			tree.SearchHighlightTexts = viewModel.Search.SearchValues;
		}

		void UpdateSelectionMode()
		{
			tree.Selection.Mode = viewModel.SelectionMode == JournalSelectionMode.Single ? Gtk.SelectionMode.Single : Gtk.SelectionMode.Multiple;
			buttonSelect.Visible = viewModel.SelectionMode != JournalSelectionMode.None;
			UpdateSensitivity();
		}

		void UpdateSensitivity()
		{
			var selected = tree.GetSelectedObjects();
			buttonSelect.Sensitive = selected.Length > 0;
			foreach(var item in actionButtons)
				item.Button.Sensitive = item.Action.Sensitive(selected);
		}
	}
}
