/*
 * A hand-built GTK editor for an Account. Build creates the widgets, and ConfigureDlg binds them
 * to the entity's properties and gives the client picker its view model. The constructor order
 * matters, because ConfigureDlg uses widget fields that only Build assigns.
 */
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
	public class AccountView : EntityDialogViewBase<AccountViewModel, Account>
	{
		private Button buttonSave;
		private Button buttonCancel;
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
			// InitializeFromSource copies the entity's current values into the widgets when each
			// binding is made.
			yentryLogin.Binding.AddBinding(Entity, e => e.Login, w => w.Text).InitializeFromSource();
			yentryName.Binding.AddBinding(Entity, e => e.Name, w => w.Text).InitializeFromSource();
			yentryEmail.Binding.AddBinding(Entity, e => e.Email, w => w.Text).InitializeFromSource();
			// Bound through DateOrNull rather than a plain date, so the picker can hold no date at
			// all.
			datePaidUntil.Binding.AddBinding(Entity, e => e.PaidUntil, w => w.DateOrNull).InitializeFromSource();
			ycheckDisabled.Binding.AddBinding(Entity, e => e.Disabled, w => w.Active).InitializeFromSource();
			entityClient.ViewModel = ViewModel.ClientEntryViewModel;
		}

		protected virtual void Build()
		{
			Name = "ClientManager.Views.Cloud.AccountView";
			var vbox1 = new VBox { Name = "vbox1", Spacing = 6 };
			vbox1.PackStart(DialogLayout.SaveCancelButtons(this, out buttonSave, out buttonCancel), false, false, 0);

			// Six rows by two columns. Rows 0-4 each take a caption and a field through AddRow,
			// and row 5 holds the check box alone in the field column because it carries its own
			// label.
			var table1 = new Table(6, 2, false) { Name = "table1", RowSpacing = 6, ColumnSpacing = 6, BorderWidth = 3 };
			table1.AddRow(0, "Логин:", yentryLogin = new yEntry { Name = "yentryLogin", CanFocus = true });
			table1.AddRow(1, "Название:", yentryName = new yEntry { Name = "yentryName", CanFocus = true });
			table1.AddRow(2, "E-mail:", yentryEmail = new yEntry { Name = "yentryEmail", CanFocus = true });
			table1.AddRow(3, "Оплачено до:", datePaidUntil = new DatePicker { Name = "datePaidUntil" });
			table1.AddRow(4, "Клиент:", entityClient = new EntityEntry { Name = "entityClient" });
			ycheckDisabled = new yCheckButton { Name = "ycheckDisabled", CanFocus = true, Label = Catalog.GetString("Отключена"), DrawIndicator = true };
			table1.Attach(ycheckDisabled, 1, 2, 5, 6, AttachOptions.Fill, AttachOptions.Fill, 0, 0);
			vbox1.PackStart(table1, true, true, 0);
			Add(vbox1);
			// Shows every child widget but hides the view itself, leaving the host to show it.
			if(Child != null)
				Child.ShowAll();
			Hide();
		}
	}
}
