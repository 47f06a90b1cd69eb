// Stand-in for the Gamma list of check boxes, one per enum value.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Gamma.Binding;
using Gamma.Widgets.Additions;
using Gtk;

namespace Gamma.Widgets
{
	public class EnumCheckList : VBox, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;
		public BindingController<EnumCheckList> Binding { get; }
		readonly List<KeyValuePair<Enum, CheckButton>> checks = new List<KeyValuePair<Enum, CheckButton>>();
		readonly List<Enum> hidden = new List<Enum>();
		Type enumType;

		public EnumCheckList()
		{
			Binding = new BindingController<EnumCheckList>(this);
		}

		public Type EnumType {
			get => enumType;
			set {
				enumType = value;
				Fill();
			}
		}

		public void AddEnumToHideList(Enum value)
		{
			hidden.Add(value);
			Fill();
		}

		public IList<Enum> SelectedValuesList {
			get => checks.Where(pair => pair.Value.Active).Select(pair => pair.Key).ToList();
			set {
				foreach(var pair in checks)
					pair.Value.Active = value != null && value.Contains(pair.Key);
			}
		}

		void Fill()
		{
			var selected = SelectedValuesList;
			foreach(var pair in checks)
				pair.Value.Destroy();
			checks.Clear();
			if(enumType == null)
				return;
			foreach(Enum value in Enum.GetValues(enumType)) {
				if(hidden.Contains(value))
					continue;
				var check = new CheckButton(EnumTitle.Get(value, false)) { Active = selected.Contains(value) };
				check.Toggled += (sender, e) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedValuesList)));
				checks.Add(new KeyValuePair<Enum, CheckButton>(value, check));
				PackStart(check, false, false, 0);
				check.Show();
			}
		}
	}
}
