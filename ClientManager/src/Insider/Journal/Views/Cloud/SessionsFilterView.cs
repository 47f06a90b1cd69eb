/*
 * Sessions filter panel: after Build creates the widgets, it two-way binds the show-closed flag
 * and attaches the account and database selector view models.
 */
using Gamma.GtkWidgets;
using Insider.Journal.ViewModels.Cloud;
using QS.Views;

namespace Insider.Journal.Views.Cloud
{
	public partial class SessionsFilterView : QS.Views.ViewBase<SessionsFilterViewModel>
	{
		public SessionsFilterView (SessionsFilterViewModel viewModel) : base (viewModel)
		{
			this.Build ();
			// InitializeFromSource copies the view model's current ShowClosed into the check box
			// straight away.
			checkShowClosed.Binding.AddBinding(ViewModel, v => v.ShowClosed, w => w.Active).InitializeFromSource();
			entryAccount.ViewModel = ViewModel.EntryAccount;
			entryDatabase.ViewModel = ViewModel.EntryDatabase;
		}
	}
}
