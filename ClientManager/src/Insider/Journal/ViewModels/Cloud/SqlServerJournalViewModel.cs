/*
 * Supplies the journal of SqlServer entities. ItemsQuery narrows servers with the base class's
 * GetSearchCriterion over Id and ServerAddress, projects Id, address and comment into
 * SqlServerJournalNode rows, and sorts them by address in ascending order. AliasToBean fills each
 * node property from the projected alias of the same name, so a node property and its WithAlias
 * target must be renamed together.
 */
using BRAVEBEX.Inside.Domain.Cloud;
using BRAVEBEX.Project.Journal;
using Insider.ViewModels.Cloud;
using NHibernate;
using NHibernate.Transform;
using QS.DomainModel.UoW;
using QS.Navigation;

namespace Insider.Journal.ViewModels.Cloud
{
	public class SqlServerJournalViewModel : EntityJournalViewModelBase<SqlServer, SqlServerViewModel, SqlServerJournalNode>
	{
		public SqlServerJournalViewModel(IUnitOfWorkFactory unitOfWorkFactory, INavigationManager navigation) : base(unitOfWorkFactory, navigation)
		{
		}

		protected override IQueryOver<SqlServer> ItemsQuery(IUnitOfWork uow)
		{
			SqlServer serverAlias = null;
			SqlServerJournalNode resultAlias = null;
			return uow.Session.QueryOver(() => serverAlias)
				.Where(GetSearchCriterion(() => serverAlias.Id, () => serverAlias.ServerAddress))
				.SelectList(list => list
					.Select(() => serverAlias.Id).WithAlias(() => resultAlias.Id)
					.Select(() => serverAlias.ServerAddress).WithAlias(() => resultAlias.Address)
					.Select(() => serverAlias.Comment).WithAlias(() => resultAlias.Comment))
				.OrderBy(() => serverAlias.ServerAddress).Asc
				.TransformUsing(Transformers.AliasToBean<SqlServerJournalNode>());
		}
	}

	public class SqlServerJournalNode
	{
		public int Id { get; set; }
		public string Address { get; set; }
		public string Comment { get; set; }
	}
}
