/*
 * Lists cloud users with their account login and client name, sorted by user name. The list can be
 * narrowed to the account chosen in CloudUserFilterViewModel and is searchable by id, client name,
 * login, name, post, email and comment. The filter is created in the constructor with this journal
 * and its UoW, and is read each time the query is built. LastLoginColor marks recent users and
 * long-idle ones.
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
	public class CloudUserJournalViewModel : EntityJournalViewModelBase<CloudUser, CloudUserViewModel, CloudUserJournalNode, CloudUserFilterViewModel>
	{
		public CloudUserJournalViewModel(IUnitOfWorkFactory unitOfWorkFactory, INavigationManager navigation) : base(unitOfWorkFactory, navigation)
		{
			Filter = new CloudUserFilterViewModel(this, UoW, navigation);
		}

		protected override IQueryOver<CloudUser> ItemsQuery(IUnitOfWork uow)
		{
			CloudUser userAlias = null;
			Account accountAlias = null;
			Client clientAlias = null;
			CloudUserJournalNode resultAlias = null;
			// Both joins are left joins, so users with no account or no client still appear.
			var query = uow.Session.QueryOver(() => userAlias)
				.JoinAlias(() => userAlias.Account, () => accountAlias, JoinType.LeftOuterJoin)
				.JoinAlias(() => userAlias.Client, () => clientAlias, JoinType.LeftOuterJoin);
			if(Filter.Account != null) {
				// Copied into a local so the query expression holds the id itself.
				var accountId = Filter.Account.Id;
				query.Where(() => accountAlias.Id == accountId);
			}
			return query
				.Where(GetSearchCriterion(() => userAlias.Id, () => clientAlias.Name, () => userAlias.Login, () => userAlias.Name,
					() => userAlias.Post, () => userAlias.Email, () => userAlias.Comment))
				.SelectList(list => list
					.Select(() => userAlias.Id).WithAlias(() => resultAlias.Id)
					.Select(() => accountAlias.Login).WithAlias(() => resultAlias.Account)
					.Select(() => clientAlias.Name).WithAlias(() => resultAlias.Client)
					.Select(() => userAlias.Login).WithAlias(() => resultAlias.Login)
					.Select(() => userAlias.Name).WithAlias(() => resultAlias.Name)
					.Select(() => userAlias.LastLogin).WithAlias(() => resultAlias.LastLogin)
					.Select(() => userAlias.Post).WithAlias(() => resultAlias.Post)
					.Select(() => userAlias.Phone).WithAlias(() => resultAlias.Phone)
					.Select(() => userAlias.Email).WithAlias(() => resultAlias.Email)
					.Select(() => userAlias.Comment).WithAlias(() => resultAlias.Comment))
				.OrderBy(() => userAlias.Name).Asc
				.TransformUsing(Transformers.AliasToBean<CloudUserJournalNode>());
		}
	}

	public class CloudUserJournalNode
	{
		public int Id { get; set; }
		public string Account { get; set; }
		public string Client { get; set; }
		public string Login { get; set; }
		public string Name { get; set; }
		public DateTime? LastLogin { get; set; }
		public string Post { get; set; }
		public string Phone { get; set; }
		public string Email { get; set; }
		public string Comment { get; set; }

		public string LastLoginColor {
			get {
				// A user with no recorded login keeps the default colour.
				if(LastLogin == null)
					return null;
				var age = DateTime.Now - LastLogin.Value;
				// Example: a login 3 days ago gives green, 30 days gives null (the default
				// colour), and 100 days gives gray. Exactly 7 days is still green; exactly 90 days
				// is not gray.
				return age.TotalDays <= 7 ? "green" : age.TotalDays > 90 ? "gray" : null;
			}
		}
	}
}
