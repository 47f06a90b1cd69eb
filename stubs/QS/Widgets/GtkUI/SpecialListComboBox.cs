// Stand-in for the QS framework's list combo box with special items (no registry serves it).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Gamma.Binding;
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
		readonly ListStore store = new ListStore(typeof(string));
		readonly List<object> rows = new List<object>();
		bool filling;

		public event PropertyChangedEventHandler PropertyChanged;
		public BindingController<SpecialListComboBox> Binding { get; }

		public SpecialListComboBox()
		{
			Binding = new BindingController<SpecialListComboBox>(this);
			Model = store;
			var cell = new CellRendererText();
			PackStart(cell, true);
			AddAttribute(cell, "text", 0);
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
				if(Active < 0 || Active >= rows.Count)
					return null;
				var item = rows[Active];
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
			rows.Clear();
			if(ShowSpecialStateAll)
				Append(SpecialComboState.All, "Все");
			if(ShowSpecialStateNot)
				Append(SpecialComboState.Not, "Нет");
			if(itemsList != null)
				foreach(var item in itemsList)
					Append(item, DomainHelper.GetTitle(item));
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
			var index = rows.FindIndex(row => DomainHelper.EqualDomainObjects(row, item));
			if(index < 0 && AddIfNotExist && !(item is SpecialComboState))
				index = Append(item, DomainHelper.GetTitle(item));
			Active = index >= 0 ? index : ShowSpecialStateAll ? 0 : -1;
		}

		int Append(object item, string title)
		{
			rows.Add(item);
			store.AppendValues(title);
			return rows.Count - 1;
		}

		protected override void OnChanged()
		{
			base.OnChanged();
			if(!filling)
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedItem)));
		}
	}
}
