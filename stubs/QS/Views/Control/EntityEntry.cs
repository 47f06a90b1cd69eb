// Stand-in for the QS framework's entity entry widget (no registry serves it).
using System.Collections.Generic;
using System.ComponentModel;
using Gamma.Binding;
using QS.ViewModels.Control.EEVM;

namespace QS.Views.Control
{
	public class EntityEntry : Gtk.HBox
	{
		readonly Gtk.Entry entry = new Gtk.Entry();
		readonly Gtk.Button buttonSelect = MakeButton(Gtk.Stock.Index, "Выбрать");
		readonly Gtk.Button buttonView = MakeButton(Gtk.Stock.Edit, "Открыть");
		readonly Gtk.Button buttonClear = MakeButton(Gtk.Stock.Clear, "Очистить");
		readonly Gtk.ListStore completionStore = new Gtk.ListStore(typeof(string), typeof(int));
		IList<object> completionEntities = new List<object>();
		bool updatingText;

		public BindingController<EntityEntry> Binding { get; }

		public EntityEntry() : base(false, 0)
		{
			Binding = new BindingController<EntityEntry>(this);
			entry.Changed += Entry_Changed;
			entry.FocusOutEvent += (o, args) => UpdateFromViewModel();
			var completion = new Gtk.EntryCompletion { Model = completionStore, TextColumn = 0, MinimumKeyLength = 2 };
			completion.MatchFunc = (comp, key, iter) => true;
			completion.MatchSelected += Completion_MatchSelected;
			entry.Completion = completion;
			buttonSelect.Clicked += (sender, e) => ViewModel.OpenSelectDialog();
			buttonView.Clicked += (sender, e) => ViewModel.OpenViewEntity();
			buttonClear.Clicked += (sender, e) => ViewModel.CleanEntity();
			PackStart(entry, true, true, 0);
			PackStart(buttonSelect, false, false, 0);
			PackStart(buttonView, false, false, 0);
			PackStart(buttonClear, false, false, 0);
			ShowAll();
		}

		static Gtk.Button MakeButton(string stockId, string tooltip)
			=> new Gtk.Button(new Gtk.Image(stockId, Gtk.IconSize.Menu)) { TooltipText = tooltip, Relief = Gtk.ReliefStyle.None };

		IEntityEntryViewModel viewModel;
		public IEntityEntryViewModel ViewModel {
			get => viewModel;
			set {
				viewModel = value;
				viewModel.PropertyChanged += ViewModel_PropertyChanged;
				UpdateFromViewModel();
			}
		}

		void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e) => UpdateFromViewModel();

		void UpdateFromViewModel()
		{
			if(ViewModel == null)
				return;
			updatingText = true;
			entry.Text = ViewModel.EntityTitle ?? string.Empty;
			updatingText = false;
			entry.IsEditable = ViewModel.CanAutocomplete;
			buttonSelect.Sensitive = ViewModel.CanSelectEntity;
			buttonView.Sensitive = ViewModel.CanViewEntity;
			buttonClear.Sensitive = ViewModel.CanClearEntity;
		}

		void Entry_Changed(object sender, System.EventArgs e)
		{
			if(updatingText || ViewModel == null || !ViewModel.CanAutocomplete || entry.Text.Length < 2)
				return;
			completionStore.Clear();
			completionEntities = ViewModel.GetAutocompleteEntities(entry.Text);
			for(int i = 0; i < completionEntities.Count; i++)
				completionStore.AppendValues(ViewModel.GetTitle(completionEntities[i]), i);
		}

		[GLib.ConnectBefore]
		void Completion_MatchSelected(object o, Gtk.MatchSelectedArgs args)
		{
			ViewModel.SelectEntity(completionEntities[(int)args.Model.GetValue(args.Iter, 1)]);
			args.RetVal = true;
		}
	}
}
