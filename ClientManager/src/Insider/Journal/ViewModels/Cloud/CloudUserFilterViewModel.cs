/*
 * Filter for the cloud user journal, holding one selected account. The entry view model is bound
 * to the Account property, so picking an account in it sets Account and raises its change
 * notification.
 */
using BRAVEBEX.Inside.Domain.Cloud;
using QS.DomainModel.UoW;
using QS.Navigation;
using QS.ViewModels;
using QS.ViewModels.Control.EEVM;
using QS.ViewModels.Dialog;

namespace Insider.Journal.ViewModels.Cloud
{
	public class CloudUserFilterViewModel : ViewModelBase
	{
		public CloudUserFilterViewModel(DialogViewModelBase journal, IUnitOfWork uow, INavigationManager navigation)
		{
			AccountEntry = new CommonEEVMBuilderFactory<CloudUserFilterViewModel>(journal, this, uow, navigation)
				.ForProperty(x => x.Account).MakeByType().Finish();
		}

		public EntityEntryViewModel<Account> AccountEntry { get; }

		Account account;
		public virtual Account Account {
			get => account;
			set => SetField(ref account, value, () => Account);
		}
	}
}
