/*
 * Builds the product dialog: three text entries bound to the product entity, and a table of its
 * editions with buttons to add and delete one. Adding and deleting go through the view model, and
 * the table's data source is then reassigned so it shows the changed list. The delete button stays
 * insensitive until a row is selected, so its handler normally receives a selected edition. Build
 * has to run before ConfigureDlg, which wires the widgets that Build creates.
 */
using BRAVEBEX.Inside.Domain.Production;
using ClientManager.ViewModels.Production;
using Gamma.GtkWidgets;
using Gtk;
using Mono.Unix;
using QS.Views.Dialog;

namespace ClientManager.Views.Production
{
	/// <summary>
	/// Edits one Product with its editions; the editions are saved together with the product.
	/// </summary>
	public class ProductView : EntityDialogViewBase<ProductViewModel, Product>
	{
		private Button buttonSave;
		private Button buttonCancel;
		private yEntry yentryName;
		private yEntry yentryInternalName;
		private yEntry yentryTelegram;
		private yTreeView treeEditions;
		private yButton buttonAddEdition;
		private yButton buttonDeleteEdition;

		public ProductView(ProductViewModel viewModel) : base(viewModel)
		{
			Build();
			ConfigureDlg();
			CommonButtonSubscription();
		}

		private void ConfigureDlg()
		{
			yentryName.Binding.AddBinding(Entity, e => e.Name, w => w.Text).InitializeFromSource();
			yentryInternalName.Binding.AddBinding(Entity, e => e.InternalName, w => w.Text).InitializeFromSource();
			yentryTelegram.Binding.AddBinding(Entity, e => e.TelegramForNotify, w => w.Text).InitializeFromSource();

			// The code number is given by AddEdition, so only the name is edited in the table.
			treeEditions.CreateFluentColumnsConfig<ProductEdition>()
				.AddColumn("Код").AddReadOnlyTextRenderer(x => x.CodeNumber.ToString())
				.AddColumn("Название").AddTextRenderer(x => x.Name, true)
				.Finish();
			treeEditions.ItemsDataSource = Entity.Editions;
			// Tracks the selection so deleting is offered only while a row is selected. The next
			// line starts the button disabled, because nothing is selected when the dialog opens.
			treeEditions.Selection.Changed += (sender, e) => buttonDeleteEdition.Sensitive = treeEditions.GetSelectedObject() != null;
			buttonDeleteEdition.Sensitive = false;
			// The table is refilled after the view model call, so it shows the list as AddEdition
			// left it.
			buttonAddEdition.Clicked += (sender, e) => {
				ViewModel.AddEdition();
				RefreshEditions();
			};
			// Passes the selected edition, which is null if the selection has been lost, and then
			// refills the table.
			buttonDeleteEdition.Clicked += (sender, e) => {
				ViewModel.DeleteEdition(treeEditions.GetSelectedObject<ProductEdition>());
				RefreshEditions();
			};
		}

		/// <summary>
		/// A new product's editions are a plain list that does not report changes, so the table is
		/// refilled by hand.
		/// </summary>
		private void RefreshEditions() => treeEditions.ItemsDataSource = Entity.Editions;

		protected virtual void Build()
		{
			Name = "ClientManager.Views.Production.ProductView";
			var vbox1 = new VBox { Name = "vbox1", Spacing = 6 };
			vbox1.PackStart(DialogLayout.SaveCancelButtons(this, out buttonSave, out buttonCancel), false, false, 0);

			// The table has four rows: three labelled entries, then the editions label and the
			// scrolled table in row 3. The add and delete buttons sit in a separate box below the
			// table.
			var table1 = new Table(4, 2, false) { Name = "table1", RowSpacing = 6, ColumnSpacing = 6, BorderWidth = 3 };
			table1.AddRow(0, "Название:", yentryName = new yEntry { Name = "yentryName", CanFocus = true });
			table1.AddRow(1, "Внутреннее имя:", yentryInternalName = new yEntry { Name = "yentryInternalName", CanFocus = true });
			table1.AddRow(2, "Чат уведомлений:", yentryTelegram = new yEntry { Name = "yentryTelegram", CanFocus = true });
			table1.Attach(new Label(Catalog.GetString("Редакции:")) { Xalign = 1F, Yalign = 0F }, 0, 1, 3, 4, AttachOptions.Fill, AttachOptions.Fill, 0, 0);
			// The fixed height request keeps the editions table visible with some height even when
			// it has few rows.
			var scrolledEditions = new ScrolledWindow { Name = "scrolledEditions", ShadowType = ShadowType.In, HeightRequest = 150 };
			treeEditions = new yTreeView { Name = "treeEditions", CanFocus = true };
			scrolledEditions.Add(treeEditions);
			table1.Attach(scrolledEditions, 1, 2, 3, 4);
			vbox1.PackStart(table1, true, true, 0);

			var hboxEditions = new HBox { Name = "hboxEditions", Spacing = 6 };
			buttonAddEdition = new yButton { Name = "buttonAddEdition", CanFocus = true, Label = Catalog.GetString("Добавить редакцию") };
			hboxEditions.PackStart(buttonAddEdition, false, false, 0);
			buttonDeleteEdition = new yButton { Name = "buttonDeleteEdition", CanFocus = true, Label = Catalog.GetString("Удалить редакцию") };
			hboxEditions.PackStart(buttonDeleteEdition, false, false, 0);
			vbox1.PackStart(hboxEditions, false, false, 0);
			Add(vbox1);
			// Child widgets are shown, but the view itself stays hidden until its host shows it.
			if(Child != null)
				Child.ShowAll();
			Hide();
		}
	}
}
