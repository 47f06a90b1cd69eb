/*
 * Lists cloud databases sorted by base name, with their account login and server address. The list
 * can be narrowed to the account chosen in DatabaseFilterViewModel. The search text is matched
 * against id, title, base name, real name and GUID. The filter is created in the constructor and
 * read on every query.
 */
using System;
using BRAVEBEX.Inside.Domain.Cloud;
using BRAVEBEX.Project.Journal;
using Insider.ViewModels.Cloud;
using NHibernate;
using NHibernate.SqlCommand;
using NHibernate.Transform;
using QS.DomainModel.UoW;
using QS.Navigation;

namespace Insider.Journal.ViewModels.Cloud
{
	public class DatabaseJournalViewModel : EntityJournalViewModelBase<Database, DatabaseViewModel, DatabaseJournalNode, DatabaseFilterViewModel>
	{
		public DatabaseJournalViewModel(IUnitOfWorkFactory unitOfWorkFactory, INavigationManager navigation) : base(unitOfWorkFactory, navigation)
		{
			Filter = new DatabaseFilterViewModel(this, UoW, navigation);
		}

		protected override IQueryOver<Database> ItemsQuery(IUnitOfWork uow)
		{
			Database databaseAlias = null;
			Account accountAlias = null;
			SqlServer serverAlias = null;
			DatabaseJournalNode resultAlias = null;
			// Left joins keep databases with no account or no server; their Account and Server
			// columns come back null.
			var query = uow.Session.QueryOver(() => databaseAlias)
				.JoinAlias(() => databaseAlias.Account, () => accountAlias, JoinType.LeftOuterJoin)
				.JoinAlias(() => databaseAlias.Server, () => serverAlias, JoinType.LeftOuterJoin);
			if(Filter.Account != null) {
				// Copied into a local so the expression holds the id rather than a path through
				// Filter.
				var accountId = Filter.Account.Id;
				query.Where(() => accountAlias.Id == accountId);
			}
			return query
				.Where(GetSearchCriterion(() => databaseAlias.Id, () => databaseAlias.BaseTitle, () => databaseAlias.BaseName,
					() => databaseAlias.RealName, () => databaseAlias.BaseGuid))
				.SelectList(list => list
					.Select(() => databaseAlias.Id).WithAlias(() => resultAlias.Id)
					.Select(() => accountAlias.Login).WithAlias(() => resultAlias.Account)
					.Select(() => databaseAlias.BaseTitle).WithAlias(() => resultAlias.BaseTitle)
					.Select(() => databaseAlias.BaseName).WithAlias(() => resultAlias.BaseName)
					.Select(() => serverAlias.ServerAddress).WithAlias(() => resultAlias.Server)
					.Select(() => databaseAlias.RealName).WithAlias(() => resultAlias.RealName)
					.Select(() => databaseAlias.BaseGuid).WithAlias(() => resultAlias.Guid))
				.OrderBy(() => databaseAlias.BaseName).Asc
				.TransformUsing(Transformers.AliasToBean<DatabaseJournalNode>());
		}
	}

	public class DatabaseJournalNode
	{
		public int Id { get; set; }
		public string Account { get; set; }
		public string BaseTitle { get; set; }
		public string BaseName { get; set; }
		public string Server { get; set; }
		public string RealName { get; set; }
		/// <summary>
		/// Nullable, so a null GUID returned by the query can be assigned.
		/// </summary>
		public Guid? Guid { get; set; }
	}
}
