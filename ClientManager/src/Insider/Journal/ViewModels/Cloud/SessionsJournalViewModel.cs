/*
 * Lists user sessions, newest start first, with the user name, account login and database name.
 * Unlike the entity journals, it builds and runs the whole query itself in LoadItems and returns
 * the listed nodes. The filter is made in the constructor and also set as JournalFilter. Its
 * ShowClosed, Account and Database values are read on every load.
 */
using System;
using System.Collections.Generic;
using BRAVEBEX.Inside.Domain.Cloud;
using BRAVEBEX.Project.Journal;
using NHibernate.SqlCommand;
using NHibernate.Transform;
using QS.DomainModel.UoW;
using QS.Navigation;

namespace Insider.Journal.ViewModels.Cloud
{
	public class SessionsJournalViewModel : JournalViewModelBase<SessionsJournalNode>
	{
		public SessionsJournalViewModel(IUnitOfWorkFactory unitOfWorkFactory, INavigationManager navigation) : base(unitOfWorkFactory, navigation)
		{
			Title = "Сессии пользователей";
			Filter = new SessionsFilterViewModel(this, UoW, navigation);
			// The same filter object is exposed through the typed Filter property for this class
			// and through JournalFilter for the base journal.
			JournalFilter = Filter;
		}

		public SessionsFilterViewModel Filter { get; }

		protected override IEnumerable<SessionsJournalNode> LoadItems(IUnitOfWork uow)
		{
			CloudSession sessionAlias = null;
			CloudUser userAlias = null;
			Account accountAlias = null;
			Database databaseAlias = null;
			SessionsJournalNode resultAlias = null;
			// Left joins keep sessions whose user, account or database is missing.
			var query = uow.Session.QueryOver(() => sessionAlias)
				.JoinAlias(() => sessionAlias.User, () => userAlias, JoinType.LeftOuterJoin)
				.JoinAlias(() => sessionAlias.Account, () => accountAlias, JoinType.LeftOuterJoin)
				.JoinAlias(() => sessionAlias.Database, () => databaseAlias, JoinType.LeftOuterJoin);
			// With ShowClosed off, only sessions not marked Closed are loaded.
			if(!Filter.ShowClosed)
				query.Where(() => !sessionAlias.Closed);
			if(Filter.Account != null) {
				var accountId = Filter.Account.Id;
				query.Where(() => accountAlias.Id == accountId);
			}
			// The account and database filters combine, so when both are set, both must match.
			if(Filter.Database != null) {
				var databaseId = Filter.Database.Id;
				query.Where(() => databaseAlias.Id == databaseId);
			}
			return query
				.SelectList(list => list
					.Select(() => sessionAlias.Id).WithAlias(() => resultAlias.Id)
					.Select(() => userAlias.Name).WithAlias(() => resultAlias.UserName)
					.Select(() => accountAlias.Login).WithAlias(() => resultAlias.Account)
					.Select(() => databaseAlias.BaseName).WithAlias(() => resultAlias.Database)
					.Select(() => sessionAlias.StartTime).WithAlias(() => resultAlias.StartTime)
					.Select(() => sessionAlias.EndTime).WithAlias(() => resultAlias.EndTime)
					.Select(() => sessionAlias.Closed).WithAlias(() => resultAlias.Closed))
				.OrderBy(() => sessionAlias.StartTime).Desc
				.TransformUsing(Transformers.AliasToBean<SessionsJournalNode>())
				.List<SessionsJournalNode>();
		}
	}

	public class SessionsJournalNode
	{
		public int Id { get; set; }
		public string UserName { get; set; }
		public string Account { get; set; }
		public string Database { get; set; }
		public DateTime StartTime { get; set; }
		public DateTime? EndTime { get; set; }
		public bool Closed { get; set; }

		public string StartTimeText => StartTime.ToString("g");
		/// <summary>
		/// A null EndTime gives null text; "g" is the general short date and time format.
		/// </summary>
		public string EndTimeText => EndTime?.ToString("g");
	}
}
