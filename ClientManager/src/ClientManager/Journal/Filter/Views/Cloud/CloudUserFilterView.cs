/*
 * Builds the cloud user filter layout, then hands the view model's AccountEntry to the account
 * entry widget.
 */
using Insider.Journal.ViewModels.Cloud;

namespace ClientManager.Journal.Filter.Views.Cloud
{
	public partial class CloudUserFilterView : QS.Views.ViewBase<CloudUserFilterViewModel>
	{
		public CloudUserFilterView(CloudUserFilterViewModel viewModel) : base(viewModel)
		{
			Build();

			entryAccount.ViewModel = ViewModel.AccountEntry;
		}
	}
}
