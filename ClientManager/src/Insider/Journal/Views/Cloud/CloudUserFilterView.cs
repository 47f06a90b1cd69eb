/*
 * Account filter panel for cloud users: it builds the widgets, then connects the account selector
 * to its view model.
 */
using Gamma.GtkWidgets;
using Insider.Journal.ViewModels.Cloud;
using QS.Views;

namespace Insider.Journal.Views.Cloud
{
	public partial class CloudUserFilterView : QS.Views.ViewBase<CloudUserFilterViewModel>
	{
		public CloudUserFilterView (CloudUserFilterViewModel viewModel) : base (viewModel)
		{
			this.Build ();
			// Must follow Build, because entryAccount is only created inside Build.
			entryAccount.ViewModel = ViewModel.AccountEntry;
		}
	}
}
