/*
 * A GTK editing dialog for a cloud user: it binds the form's widgets to the user entity and its
 * view model, shows the user's database accesses in a grid, and hands add, delete and set-password
 * actions to the view model. Widget state such as the delete and set-password buttons' sensitivity
 * is kept in step with the selection and the typed text.
 */
using System;
using ClientManager.ViewModels.Cloud;
using BRAVEBEX.Inside.Domain.Cloud;
using Gtk;
using QS.Views.Dialog;

namespace ClientManager.Views.Cloud
{
    public partial class CloudUserView : EntityDialogViewBase<CloudUserViewModel, CloudUser>
    {
        public CloudUserView(CloudUserViewModel viewModel) : base(viewModel)
        {
            this.Build();
            // ConfigureDlg runs after Build because it binds and subscribes to the widget fields;
            // doing it earlier would touch widgets before the form exists.
            ConfigureDlg();
            CommonButtonSubscription();
        }

        private void ConfigureDlg()
        {
            yentryName.Binding.AddBinding(Entity, e => e.Name, w => w.Text).InitializeFromSource();
            yentryLogin.Binding.AddBinding(Entity, e => e.Login, w => w.Text).InitializeFromSource();
            yentryPasswordHash.Binding.AddBinding(Entity, e => e.PasswordHash, w => w.Text).InitializeFromSource();

            // The new password goes to the view model's Password, not to the entity, so typing it
            // leaves PasswordHash untouched until the set-password button calls
            // ViewModel.SetPassword.
            yentryNewPassword.Binding.AddBinding(ViewModel, e => e.Password, w => w.Text).InitializeFromSource();

            entryPost.Binding.AddBinding(Entity, e => e.Post, w => w.Text).InitializeFromSource();
            entryPhone.PhoneFormat = QS.Utilities.Numeric.PhoneFormat.RussiaOnlyHyphenated;
            entryPhone.Binding.AddBinding(Entity, e => e.Phone, w => w.Text).InitializeFromSource();
            yentryEmail.Binding.AddBinding(Entity, e => e.Email, w => w.Text).InitializeFromSource();
            ytextviewComment.Binding.AddBinding(Entity, e => e.Comment, w => w.Buffer.Text).InitializeFromSource();
            checkIsAdmin.Binding.AddBinding(Entity, e => e.IsAccountAdmin, w => w.Active).InitializeFromSource();
            checkMultiIp.Binding.AddBinding(Entity, e => e.MultiIp, w => w.Active).InitializeFromSource();

            // Each row is a BaseAccess whose code, title and user-side name are read through its
            // Database, with the admin and read-only flags shown as toggles.
            treeviewAccess.ColumnsConfig = treeviewAccess.CreateFluentColumnsConfig<BaseAccess>()
                .AddColumn("Код").AddTextRenderer(x => x.Database.Id.ToString())
                .AddColumn("Название").AddTextRenderer(x => x.Database.Title)
                .AddColumn("Имя у пользователя").AddTextRenderer(x => x.Database.BaseName)
                .AddColumn("Админ").AddToggleRenderer(x => x.IsAdmin)
                .AddColumn("Только чтение").AddToggleRenderer(x => x.IsReadOnly)
                .Finish();
            treeviewAccess.Binding.AddBinding(Entity, e => e.Accesses, w => w.ItemsDataSource).InitializeFromSource();
            // The delete button's sensitivity is recomputed on every selection change.
            treeviewAccess.Selection.Changed += TreeviewAccess_SelectionChanged;

            entityAccount.ViewModel = ViewModel.AccountEntryViewModel;
            // The account picker can only be edited while the view model's CanChangeAccount is
            // true.
            entityAccount.Binding.AddBinding(ViewModel, wm => wm.CanChangeAccount, w => w.Sensitive).InitializeFromSource();
            entityClient.ViewModel = ViewModel.ClientEntryViewModel;

            buttonAddAccess.Clicked += OnClickAddAccess;
            buttonDelAccess.Clicked += OnClickDeleteAccess;
        }

        void OnClickDeleteAccess(object sender, EventArgs e)
        {
            ViewModel.DeleteAccess(treeviewAccess.GetSelectedObject<BaseAccess>());
        }

        void OnClickAddAccess(object sender, EventArgs e)
        {
            ViewModel.AddAccess();
        }

        void TreeviewAccess_SelectionChanged(object sender, EventArgs e)
        {
            // Zero selected rows disables deletion; one or more enables it.
            buttonDelAccess.Sensitive = treeviewAccess.Selection.CountSelectedRows() > 0;
        }

        protected void OnYentryNewPasswordChanged(object sender, EventArgs e)
        {
            // Blank or whitespace-only text, such as "   ", keeps the button disabled.
            buttonSetPassword.Sensitive = !String.IsNullOrWhiteSpace(yentryNewPassword.Text);
        }

        protected void OnButtonSetPasswordClicked(object sender, EventArgs e)
        {
            ViewModel.SetPassword();
        }
    }
}
