/*
 * Filter for the database journal, holding one selected account. The account is set through an
 * entry view model that the builder binds to the Account property. The builder receives the owning
 * journal, this filter, the journal's UoW and navigation.
 */
using BRAVEBEX.Inside.Domain.Cloud;
using QS.DomainModel.UoW;
using QS.Navigation;
using QS.ViewModels;
using QS.ViewModels.Control.EEVM;
using QS.ViewModels.Dialog;

namespace Insider.Journal.ViewModels.Cloud
{
	public class DatabaseFilterViewModel : ViewModelBase
	{
		public DatabaseFilterViewModel(DialogViewModelBase journal, IUnitOfWork uow, INavigationManager navigation)
		{
			EntryAccount = new CommonEEVMBuilderFactory<DatabaseFilterViewModel>(journal, this, uow, navigation)
				.ForProperty(x => x.Account).MakeByType().Finish();
		}

		public EntityEntryViewModel<Account> EntryAccount { get; }

		Account account;
		public virtual Account Account {
			get => account;
			set => SetField(ref account, value, () => Account);
		}
	}
}
