/*
 * Account filter panel for databases: it builds the widgets, then gives the account selector the
 * view model's account entry.
 */
using Gamma.GtkWidgets;
using Insider.Journal.ViewModels.Cloud;
using QS.Views;

namespace Insider.Journal.Views.Cloud
{
	public partial class DatabaseFilterView : QS.Views.ViewBase<DatabaseFilterViewModel>
	{
		public DatabaseFilterView (DatabaseFilterViewModel viewModel) : base (viewModel)
		{
			this.Build ();
			// Assigning before Build would hit a null field, since Build creates entryAccount.
			entryAccount.ViewModel = ViewModel.EntryAccount;
		}
	}
}
