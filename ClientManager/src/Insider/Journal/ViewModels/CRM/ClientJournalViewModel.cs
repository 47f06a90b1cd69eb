/*
 * Lists every client sorted by name, narrowed only by the journal's search text, which is matched
 * against id, city, name, email and notification email. Each row is projected into a
 * ClientJournalNode.
 */
using BRAVEBEX.Inside.Domain.CRM;
using BRAVEBEX.Project.Journal;
using Insider.ViewModels.CRM;
using NHibernate;
using NHibernate.Transform;
using QS.DomainModel.UoW;
using QS.Navigation;

namespace Insider.Journal.ViewModels.CRM
{
	public class ClientJournalViewModel : EntityJournalViewModelBase<Client, ClientViewModel, ClientJournalNode>
	{
		public ClientJournalViewModel(IUnitOfWorkFactory unitOfWorkFactory, INavigationManager navigation) : base(unitOfWorkFactory, navigation)
		{
		}

		protected override IQueryOver<Client> ItemsQuery(IUnitOfWork uow)
		{
			Client clientAlias = null;
			ClientJournalNode resultAlias = null;
			return uow.Session.QueryOver(() => clientAlias)
				.Where(GetSearchCriterion(() => clientAlias.Id, () => clientAlias.City, () => clientAlias.Name,
					() => clientAlias.Email, () => clientAlias.EmailNotification))
				.SelectList(list => list
					.Select(() => clientAlias.Id).WithAlias(() => resultAlias.Id)
					.Select(() => clientAlias.City).WithAlias(() => resultAlias.City)
					.Select(() => clientAlias.Name).WithAlias(() => resultAlias.Name)
					.Select(() => clientAlias.Email).WithAlias(() => resultAlias.Email)
					.Select(() => clientAlias.EmailNotification).WithAlias(() => resultAlias.EmailNotify))
				.OrderBy(() => clientAlias.Name).Asc
				.TransformUsing(Transformers.AliasToBean<ClientJournalNode>());
		}
	}

	/// <summary>
	/// AliasToBean fills these properties by name, so each name must match an alias used in the
	/// projection.
	/// </summary>
	public class ClientJournalNode
	{
		public int Id { get; set; }
		public string City { get; set; }
		public string Name { get; set; }
		public string Email { get; set; }
		public string EmailNotify { get; set; }
	}
}
