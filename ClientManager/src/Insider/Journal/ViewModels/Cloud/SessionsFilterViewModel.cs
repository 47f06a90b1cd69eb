/*
 * Filter for the sessions journal: an optional account, an optional database, and whether closed
 * sessions are shown. One builder factory makes both entry view models, each bound to its own
 * property, so choosing an entity in an entry sets that property. ShowClosed starts false, so by
 * default only open sessions are listed.
 */
using BRAVEBEX.Inside.Domain.Cloud;
using QS.DomainModel.UoW;
using QS.Navigation;
using QS.ViewModels;
using QS.ViewModels.Control.EEVM;
using QS.ViewModels.Dialog;

namespace Insider.Journal.ViewModels.Cloud
{
	public class SessionsFilterViewModel : ViewModelBase
	{
		public SessionsFilterViewModel(DialogViewModelBase journal, IUnitOfWork uow, INavigationManager navigation)
		{
			var builder = new CommonEEVMBuilderFactory<SessionsFilterViewModel>(journal, this, uow, navigation);
			EntryAccount = builder.ForProperty(x => x.Account).MakeByType().Finish();
			EntryDatabase = builder.ForProperty(x => x.Database).MakeByType().Finish();
		}

		public EntityEntryViewModel<Account> EntryAccount { get; }
		public EntityEntryViewModel<Database> EntryDatabase { get; }

		Account account;
		public virtual Account Account {
			get => account;
			set => SetField(ref account, value, () => Account);
		}

		Database database;
		public virtual Database Database {
			get => database;
			set => SetField(ref database, value, () => Database);
		}

		bool showClosed;
		public virtual bool ShowClosed {
			get => showClosed;
			set => SetField(ref showClosed, value, () => ShowClosed);
		}
	}
}
