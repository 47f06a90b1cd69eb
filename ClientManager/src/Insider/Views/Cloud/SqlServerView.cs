/*
 * Edits a SqlServer entity: after Build creates the widgets, ConfigureDlg binds the address,
 * service user, password and comment to the entity, and then the common dialog buttons are
 * subscribed.
 */
using System;
using Insider.ViewModels.Cloud;

namespace Insider.Views.Cloud
{
	public partial class SqlServerView : QS.Views.Dialog.EntityDialogViewBase<SqlServerViewModel, BRAVEBEX.Inside.Domain.Cloud.SqlServer>
	{
		public SqlServerView (SqlServerViewModel viewModel) : base(viewModel)
		{
			this.Build ();
			ConfigureDlg ();
			this.CommonButtonSubscription();
		}

		private void ConfigureDlg ()
		{
			yentryAddress.Binding.AddBinding(Entity, e => e.ServerAddress, w => w.Text).InitializeFromSource();
			yentryLogin.Binding.AddBinding(Entity, e => e.ServiceUser, w => w.Text).InitializeFromSource();
			yentryPassword.Binding.AddBinding(Entity, e => e.ServicePassword, w => w.Text).InitializeFromSource();
			// The comment binds through Buffer.Text, because a Gtk text view keeps its text in its
			// buffer.
			textComment.Binding.AddBinding(Entity, e => e.Comment, w => w.Buffer.Text).InitializeFromSource();
		}
	}
}
