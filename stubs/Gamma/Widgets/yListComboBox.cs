// Stand-in for the Gamma combo boxes over a list of objects or an enum.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Gamma.Binding;
using Gamma.Widgets.Additions;
using Gtk;

namespace Gamma.Widgets
{
	public class yListComboBox : ComboBox, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;
		public BindingController<yListComboBox> Binding { get; }
		readonly List<object> values = new List<object>();
		Func<object, string> renderText = item => item.ToString();
		protected Func<object, object, bool> SameItem = (a, b) => Equals(a, b);
		IEnumerable itemsList;
		bool showSpecialStateAll, filling;

		public yListComboBox() : base(new string[0])
		{
			Binding = new BindingController<yListComboBox>(this);
		}

		public bool AddIfNotExist { get; set; }
		public bool DefaultFirst { get; set; }
		public bool ShowSpecialStateNot { get; set; }

		public bool ShowSpecialStateAll {
			get => showSpecialStateAll;
			set {
				showSpecialStateAll = value;
				Fill();
			}
		}

		public IEnumerable ItemsList {
			get => itemsList;
			set {
				itemsList = value;
				Fill();
			}
		}

		public object SelectedItem {
			get => Active >= 0 && Active < values.Count ? values[Active] : null;
			set {
				int index = values.FindIndex(item => SameItem(item, value));
				Active = index < 0 && ShowSpecialStateAll ? 0 : index;
			}
		}

		public object SelectedItemOrNull {
			get => SelectedItem is SpecialComboState ? null : SelectedItem;
			set => SelectedItem = value;
		}

		public void SetRenderTextFunc<T>(Func<T, string> func)
		{
			renderText = item => item is T typed ? func(typed) : item.ToString();
			Fill();
		}

		protected void Fill()
		{
			var selected = SelectedItem;
			filling = true;
			((ListStore)Model).Clear();
			values.Clear();
			if(ShowSpecialStateAll)
				Append(SpecialComboState.All, "Все");
			if(itemsList != null)
				foreach(var item in itemsList)
					Append(item, renderText(item));
			filling = false;
			SelectedItem = selected;
		}

		void Append(object value, string title)
		{
			values.Add(value);
			AppendText(title ?? "");
		}

		protected override void OnChanged()
		{
			base.OnChanged();
			if(filling)
				return;
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedItem)));
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedItemOrNull)));
		}
	}

	public class yEnumComboBox : yListComboBox
	{
		public new BindingController<yEnumComboBox> Binding { get; }
		Type itemsEnum;
		bool useShortTitle;

		public yEnumComboBox()
		{
			Binding = new BindingController<yEnumComboBox>(this);
			SetRenderTextFunc<Enum>(value => EnumTitle.Get(value, UseShortTitle));
		}

		public bool UseShortTitle {
			get => useShortTitle;
			set {
				useShortTitle = value;
				Fill();
			}
		}

		public Type ItemsEnum {
			get => itemsEnum;
			set {
				itemsEnum = value;
				ItemsList = Enum.GetValues(value);
			}
		}
	}
}
