/*
 * Builds the sessions filter layout, binds the show-closed check box to ShowClosed, and gives both
 * entity entries their view models.
 */
using Insider.Journal.ViewModels.Cloud;

namespace ClientManager.Journal.Filter.Views.Cloud
{
	public partial class SessionsFilterView : QS.Views.ViewBase<SessionsFilterViewModel>
	{
		public SessionsFilterView(SessionsFilterViewModel viewModel) : base(viewModel)
		{
			Build();

			checkShowClosed
				.Binding
				.AddBinding(ViewModel, v => v.ShowClosed, w => w.Active)
				.InitializeFromSource();

			entryAccount.ViewModel = ViewModel.EntryAccount;
			entryDatabase.ViewModel = ViewModel.EntryDatabase;
		}
	}
}
