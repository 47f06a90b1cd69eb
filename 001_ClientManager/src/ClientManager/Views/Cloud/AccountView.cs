using BRAVEBEX.Inside.Domain.Cloud;
using ClientManager.ViewModels.Cloud;
using Gamma.GtkWidgets;
using Gtk;
using Mono.Unix;
using QS.Views.Control;
using QS.Views.Dialog;
using QS.Widgets.GtkUI;

namespace ClientManager.Views.Cloud
{
	/// <summary>
	/// Edits one Account: its own fields and its client.
	/// </summary>
	public class AccountView : EntityDialogViewBase<AccountViewModel, Account>
	{
		private VBox vbox1;
		private HBox hbox1;
		private Button buttonSave;
		private Button buttonCancel;
		private Table table1;
		private yEntry yentryLogin;
		private yEntry yentryName;
		private yEntry yentryEmail;
		private DatePicker datePaidUntil;
		private yCheckButton ycheckDisabled;
		private EntityEntry entityClient;

		public AccountView(AccountViewModel viewModel) : base(viewModel)
		{
			Build();
			ConfigureDlg();
			CommonButtonSubscription();
		}

		private void ConfigureDlg()
		{
			yentryLogin.Binding.AddBinding(Entity, e => e.Login, w => w.Text).InitializeFromSource();
			yentryName.Binding.AddBinding(Entity, e => e.Name, w => w.Text).InitializeFromSource();
			yentryEmail.Binding.AddBinding(Entity, e => e.Email, w => w.Text).InitializeFromSource();
			datePaidUntil.Binding.AddBinding(Entity, e => e.PaidUntil, w => w.DateOrNull).InitializeFromSource();
			ycheckDisabled.Binding.AddBinding(Entity, e => e.Disabled, w => w.Active).InitializeFromSource();
			entityClient.ViewModel = ViewModel.ClientEntryViewModel;
		}

		protected virtual void Build()
		{
			Stetic.Gui.Initialize(this);
			Stetic.BinContainer.Attach(this);
			Name = "ClientManager.Views.Cloud.AccountView";
			vbox1 = new VBox { Name = "vbox1", Spacing = 6 };
			hbox1 = new HBox { Name = "hbox1", Spacing = 6 };
			buttonSave = new Button { CanFocus = true, Name = "buttonSave", UseUnderline = true, Label = Catalog.GetString("Сохранить") };
			buttonSave.Image = new Image(Stetic.IconLoader.LoadIcon(this, "gtk-floppy", IconSize.Menu));
			hbox1.PackStart(buttonSave, false, false, 0);
			buttonCancel = new Button { CanFocus = true, Name = "buttonCancel", UseUnderline = true, Label = Catalog.GetString("Отмена") };
			buttonCancel.Image = new Image(Stetic.IconLoader.LoadIcon(this, "gtk-revert-to-saved", IconSize.Menu));
			hbox1.PackStart(buttonCancel, false, false, 0);
			vbox1.PackStart(hbox1, false, false, 0);

			table1 = new Table(6, 2, false) { Name = "table1", RowSpacing = 6, ColumnSpacing = 6, BorderWidth = 3 };
			AddRow(0, "Логин:", yentryLogin = new yEntry { Name = "yentryLogin", CanFocus = true });
			AddRow(1, "Название:", yentryName = new yEntry { Name = "yentryName", CanFocus = true });
			AddRow(2, "E-mail:", yentryEmail = new yEntry { Name = "yentryEmail", CanFocus = true });
			AddRow(3, "Оплачено до:", datePaidUntil = new DatePicker { Name = "datePaidUntil" });
			AddRow(4, "Клиент:", entityClient = new EntityEntry { Name = "entityClient" });
			ycheckDisabled = new yCheckButton { Name = "ycheckDisabled", CanFocus = true, Label = Catalog.GetString("Отключена"), DrawIndicator = true };
			table1.Attach(ycheckDisabled, 1, 2, 5, 6, AttachOptions.Fill, AttachOptions.Fill, 0, 0);
			vbox1.PackStart(table1, true, true, 0);
			Add(vbox1);
			if(Child != null)
				Child.ShowAll();
			Hide();
		}

		private void AddRow(uint row, string caption, Widget widget)
		{
			table1.Attach(new Label(Catalog.GetString(caption)) { Xalign = 1F }, 0, 1, row, row + 1, AttachOptions.Fill, AttachOptions.Fill, 0, 0);
			table1.Attach(widget, 1, 2, row, row + 1, AttachOptions.Expand | AttachOptions.Fill, AttachOptions.Fill, 0, 0);
		}
	}
}
