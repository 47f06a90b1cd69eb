/*
 * Lists cloud accounts sorted by login, with the linked client's name, paid-until date and
 * disabled flag. The list is searchable by id, login, name and email. The left join keeps accounts
 * that have no client; these show a null client name. PaidUntilText and PaidColor turn the date
 * into short date text and a colour from DueColors.
 */
using System;
using BRAVEBEX.Inside.Domain.Cloud;
using BRAVEBEX.Inside.Domain.CRM;
using BRAVEBEX.Project.Journal;
using ClientManager.ViewModels.Cloud;
using NHibernate;
using NHibernate.SqlCommand;
using NHibernate.Transform;
using QS.DomainModel.UoW;
using QS.Navigation;

namespace Insider.Journal.ViewModels.Cloud
{
	public class AccountJournalViewModel : EntityJournalViewModelBase<Account, AccountViewModel, AccountJournalNode>
	{
		public AccountJournalViewModel(IUnitOfWorkFactory unitOfWorkFactory, INavigationManager navigation) : base(unitOfWorkFactory, navigation)
		{
		}

		protected override IQueryOver<Account> ItemsQuery(IUnitOfWork uow)
		{
			Account accountAlias = null;
			Client clientAlias = null;
			AccountJournalNode resultAlias = null;
			return uow.Session.QueryOver(() => accountAlias)
				.JoinAlias(() => accountAlias.Client, () => clientAlias, JoinType.LeftOuterJoin)
				.Where(GetSearchCriterion(() => accountAlias.Id, () => accountAlias.Login, () => accountAlias.Name, () => accountAlias.Email))
				.SelectList(list => list
					.Select(() => accountAlias.Id).WithAlias(() => resultAlias.Id)
					.Select(() => accountAlias.Login).WithAlias(() => resultAlias.Login)
					.Select(() => accountAlias.Name).WithAlias(() => resultAlias.Name)
					.Select(() => accountAlias.Email).WithAlias(() => resultAlias.Email)
					.Select(() => clientAlias.Name).WithAlias(() => resultAlias.Client)
					.Select(() => accountAlias.PaidUntil).WithAlias(() => resultAlias.PaidUntil)
					.Select(() => accountAlias.Disabled).WithAlias(() => resultAlias.Disabled))
				.OrderBy(() => accountAlias.Login).Asc
				.TransformUsing(Transformers.AliasToBean<AccountJournalNode>());
		}
	}

	/// <summary>
	/// AliasToBean fills these properties by name, so each settable property must match an alias in
	/// the projection.
	/// </summary>
	public class AccountJournalNode
	{
		public int Id { get; set; }
		public string Login { get; set; }
		public string Name { get; set; }
		public string Email { get; set; }
		public string Client { get; set; }
		public DateTime? PaidUntil { get; set; }
		public bool Disabled { get; set; }

		/// <summary>
		/// The "d" format gives the current culture's short date, and a missing date gives null
		/// text.
		/// </summary>
		public string PaidUntilText => PaidUntil?.ToString("d");
		public string PaidColor => DueColors.ByDate(PaidUntil);
	}
}
