// Stand-in for the QS framework's list combo box with special items (no registry serves it).
using Gamma.Binding;
using Gamma.Widgets;
using QS.DomainModel.Entity;

namespace QS.Widgets.GtkUI
{
	public class SpecialListComboBox : yListComboBox
	{
		public new BindingController<SpecialListComboBox> Binding { get; }
		public bool SelectedItemStrictTyped { get; set; }

		public SpecialListComboBox()
		{
			Binding = new BindingController<SpecialListComboBox>(this);
			SameItem = DomainHelper.EqualDomainObjects;
			SetRenderTextFunc<object>(DomainHelper.GetTitle);
		}

		public new object SelectedItem {
			get => SelectedItemOrNull;
			set => base.SelectedItem = value;
		}
	}
}
