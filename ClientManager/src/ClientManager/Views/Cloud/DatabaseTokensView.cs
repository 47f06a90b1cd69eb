/*
 * A Gtk panel that lists the view model's Entity.Tokens in a one-column grid, with buttons to
 * create, copy and delete tokens. The layout and the button hookups come from Build in the
 * designer part. The grid's selection feeds ViewModel.SelectedToken, which the copy handler reads.
 */
using ClientManager.ViewModels.Cloud;
using Gamma.Binding;
using Gamma.ColumnConfig;
using Gdk;
using Gtk;
using BRAVEBEX.Inside.Domain.Cloud;
using QS.Views;

namespace ClientManager.Views.Cloud
{
	public partial class DatabaseTokensView : ViewBase<DatabaseTokensViewModel>
	{
		public DatabaseTokensView (DatabaseTokensViewModel viewModel) : base(viewModel)
		{
			Build();
			treeviewTokens.CreateFluentColumnsConfig<ApiToken>()
				.AddColumn("Токен").AddTextRenderer(x => x.Token, true)
				.Finish();
			treeviewTokens.Selection.Changed += delegate(object sender, System.EventArgs e)
			{
				ViewModel.SelectedToken = treeviewTokens.GetSelectedObject<ApiToken>();
			};
			treeviewTokens.ItemsDataSource = ViewModel.Entity.Tokens;
			// Remove is enabled only while SensitiveRemoveToken is true, starting from its current
			// value.
			buttonRemove.Binding.AddBinding(viewModel, v => v.SensitiveRemoveToken, w => w.Sensitive).InitializeFromSource();
		}

		protected void OnButtonRemoveClicked (object sender, System.EventArgs e) => ViewModel.DeleteToken();

		protected void OnButtonAddClicked (object sender, System.EventArgs e) => ViewModel.CreateToken();

		protected void OnButtonCopyClicked (object sender, System.EventArgs e)
		{
			// With no row selected, the copy does nothing.
			if(ViewModel.SelectedToken == null)
				return;
			// The "CLIPBOARD" atom picks the clipboard used by Ctrl+C and Ctrl+V, not the
			// mouse-selection one. Store asks a clipboard manager to keep the text after the
			// program exits.
			Clipboard clipBoard = Clipboard.Get(Gdk.Atom.Intern("CLIPBOARD",false));
			clipBoard.Text = ViewModel.SelectedToken.Token;
			clipBoard.Store();
		}
	}
}
