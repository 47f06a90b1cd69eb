// Stand-in for the QS framework's list combo box with special items (no registry serves it).
using System;
using System.Collections;
using System.ComponentModel;
using Gtk;
using QS.DomainModel.Entity;

namespace QS.Widgets.GtkUI
{
	public enum SpecialComboState
	{
		All,
		Not
	}

	public class SpecialListComboBox : ComboBox, INotifyPropertyChanged
	{
		readonly ListStore store = new ListStore(typeof(object), typeof(string));
		bool filling;

		public event PropertyChangedEventHandler PropertyChanged;

		public SpecialListComboBox()
		{
			Model = store;
			var cell = new CellRendererText();
			PackStart(cell, true);
			AddAttribute(cell, "text", 1);
		}

		public bool AddIfNotExist { get; set; }
		public bool DefaultFirst { get; set; }
		public bool SelectedItemStrictTyped { get; set; }

		bool showSpecialStateAll;
		public bool ShowSpecialStateAll {
			get => showSpecialStateAll;
			set { showSpecialStateAll = value; Fill(); }
		}

		bool showSpecialStateNot;
		public bool ShowSpecialStateNot {
			get => showSpecialStateNot;
			set { showSpecialStateNot = value; Fill(); }
		}

		IEnumerable itemsList;
		public IEnumerable ItemsList {
			get => itemsList;
			set {
				itemsList = value;
				Fill();
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ItemsList)));
			}
		}

		public object SelectedItem {
			get {
				if(!GetActiveIter(out var iter))
					return null;
				var item = store.GetValue(iter, 0);
				if(item is SpecialComboState state)
					return state == SpecialComboState.Not && !SelectedItemStrictTyped ? item : null;
				return item;
			}
			set {
				if(DomainHelper.EqualDomainObjects(value, SelectedItem) && Active >= 0)
					return;
				Select(value ?? (ShowSpecialStateAll ? (object)SpecialComboState.All : null));
			}
		}

		void Fill()
		{
			var selected = SelectedItem;
			filling = true;
			store.Clear();
			if(ShowSpecialStateAll)
				store.AppendValues(SpecialComboState.All, "Все");
			if(ShowSpecialStateNot)
				store.AppendValues(SpecialComboState.Not, "Нет");
			if(itemsList != null)
				foreach(var item in itemsList)
					store.AppendValues(item, DomainHelper.GetTitle(item));
			var wanted = selected;
			if(wanted == null && DefaultFirst && itemsList != null)
				foreach(var item in itemsList) {
					wanted = item;
					break;
				}
			Select(wanted ?? (ShowSpecialStateAll ? (object)SpecialComboState.All : null));
			filling = false;
			if(!DomainHelper.EqualDomainObjects(selected, SelectedItem))
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedItem)));
		}

		void Select(object item)
		{
			if(item == null) {
				Active = -1;
				return;
			}
			var found = false;
			store.Foreach((model, path, iter) => {
				if(!DomainHelper.EqualDomainObjects(model.GetValue(iter, 0), item))
					return false;
				SetActiveIter(iter);
				return found = true;
			});
			if(!found && AddIfNotExist && !(item is SpecialComboState))
				SetActiveIter(store.AppendValues(item, DomainHelper.GetTitle(item)));
			else if(!found)
				Active = ShowSpecialStateAll ? 0 : -1;
		}

		protected override void OnChanged()
		{
			base.OnChanged();
			if(!filling)
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedItem)));
		}
	}
}
