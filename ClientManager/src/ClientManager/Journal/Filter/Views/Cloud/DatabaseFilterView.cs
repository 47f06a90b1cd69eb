/*
 * Builds the database filter layout, then gives the account entry widget the view model's
 * EntryAccount.
 */
using Insider.Journal.ViewModels.Cloud;

namespace ClientManager.Journal.Filter.Views.Cloud
{
	public partial class DatabaseFilterView : QS.Views.ViewBase<DatabaseFilterViewModel>
	{
		public DatabaseFilterView(DatabaseFilterViewModel viewModel) : base(viewModel)
		{
			Build();

			entryAccount.ViewModel = ViewModel.EntryAccount;
		}
	}
}
