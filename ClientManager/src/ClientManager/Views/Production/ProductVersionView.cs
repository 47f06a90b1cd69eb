/*
 * Builds the dialog for editing a single product version and binds its widgets. The version text
 * goes through the view model, which also reports whether that text is valid. Channel,
 * modification, release date, comment and the disabled flag bind straight to the entity. The
 * constructor must run Build before ConfigureDlg and CommonButtonSubscription, because the widget
 * fields and the save and cancel buttons are only created inside Build.
 */
using BRAVEBEX.Inside.Domain.Production;
using ClientManager.ViewModels.Production;
using Gamma.GtkWidgets;
using Gamma.Widgets;
using Gtk;
using Mono.Unix;
using QS.Views.Control;
using QS.Views.Dialog;
using QS.Widgets.GtkUI;

namespace ClientManager.Views.Production
{
	public class ProductVersionView : EntityDialogViewBase<ProductVersionViewModel, ProductVersion>
	{
		private Button buttonSave;
		private Button buttonCancel;
		private EntityEntry entityProduct;
		private yEntry yentryVersion;
		private yEnumComboBox comboChannel;
		private yEntry yentryModification;
		private DatePicker dateRelease;
		private yTextView ytextComment;
		private yCheckButton ycheckDisabled;

		public ProductVersionView(ProductVersionViewModel viewModel) : base(viewModel)
		{
			Build();
			ConfigureDlg();
			CommonButtonSubscription();
		}

		private void ConfigureDlg()
		{
			// The product picker is driven by the view model's own entry view model instead of a
			// direct binding to the entity.
			entityProduct.ViewModel = ViewModel.ProductEntryViewModel;
			// VersionIsCorrect picks the text colour: false gives red, and true gives null, which
			// leaves the entry's default colour. InitializeFromSource reads both values from the
			// view model once, right away.
			yentryVersion.Binding
				.AddBinding(ViewModel, v => v.VersionText, w => w.Text)
				.AddFuncBinding(ViewModel, v => v.VersionIsCorrect ? null : "red", w => w.TextColor)
				.InitializeFromSource();
			// ItemsEnum is set before the binding, so the combo already lists the UpdateChannel
			// values when SelectedItem is first read from the entity.
			comboChannel.ItemsEnum = typeof(UpdateChannel);
			comboChannel.Binding.AddBinding(Entity, e => e.Channel, w => w.SelectedItem).InitializeFromSource();
			yentryModification.Binding.AddBinding(Entity, e => e.Modification, w => w.Text).InitializeFromSource();
			dateRelease.Binding.AddBinding(Entity, e => e.ReleaseDate, w => w.Date).InitializeFromSource();
			ytextComment.Binding.AddBinding(Entity, e => e.Comment, w => w.Buffer.Text).InitializeFromSource();
			ycheckDisabled.Binding.AddBinding(Entity, e => e.Disabled, w => w.Active).InitializeFromSource();
		}

		protected virtual void Build()
		{
			Name = "ClientManager.Views.Production.ProductVersionView";
			var vbox1 = new VBox { Name = "vbox1", Spacing = 6 };
			vbox1.PackStart(DialogLayout.SaveCancelButtons(this, out buttonSave, out buttonCancel), false, false, 0);

			// The table has seven rows and two columns. Rows 0 to 4 come from AddRow as a label
			// and a widget, row 5 holds the comment label and its scrolled text view, and row 6
			// holds the disabled check box in the right column only.
			var table1 = new Table(7, 2, false) { Name = "table1", RowSpacing = 6, ColumnSpacing = 6, BorderWidth = 3 };
			table1.AddRow(0, "Продукт:", entityProduct = new EntityEntry { Name = "entityProduct" });
			table1.AddRow(1, "Версия:", yentryVersion = new yEntry { Name = "yentryVersion", CanFocus = true });
			table1.AddRow(2, "Канал:", comboChannel = new yEnumComboBox { Name = "comboChannel" });
			table1.AddRow(3, "Модификация:", yentryModification = new yEntry { Name = "yentryModification", CanFocus = true });
			table1.AddRow(4, "Дата выпуска:", dateRelease = new DatePicker { Name = "dateRelease" });
			table1.Attach(new Label(Catalog.GetString("Комментарий:")) { Xalign = 1F, Yalign = 0F }, 0, 1, 5, 6, AttachOptions.Fill, AttachOptions.Fill, 0, 0);
			var scrolledComment = new ScrolledWindow { Name = "scrolledComment", ShadowType = ShadowType.In };
			ytextComment = new yTextView { Name = "ytextComment", CanFocus = true, WrapMode = WrapMode.WordChar };
			scrolledComment.Add(ytextComment);
			table1.Attach(scrolledComment, 1, 2, 5, 6);
			ycheckDisabled = new yCheckButton { Name = "ycheckDisabled", CanFocus = true, Label = Catalog.GetString("Отключена"), DrawIndicator = true };
			table1.Attach(ycheckDisabled, 1, 2, 6, 7, AttachOptions.Fill, AttachOptions.Fill, 0, 0);
			vbox1.PackStart(table1, true, true, 0);
			Add(vbox1);
			// Shows every child widget but then hides the view itself, so it stays hidden until
			// its host shows it.
			if(Child != null)
				Child.ShowAll();
			Hide();
		}
	}
}
