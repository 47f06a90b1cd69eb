/*
 * Lists bug reports for the journal, filtered by the values in BugReportFilterViewModel and by the
 * journal's search text, newest update first. Each report is projected, together with its product
 * name, into a BugReportJournalNode. The add action is removed, and two actions open dialogs for
 * the ids of the selected reports. Every dialog opened from here refreshes the journal when it
 * closes. Editing opens BugReportDlg as a tab through the tab-compatible navigation kept in a
 * field.
 */
using System;
using System.Linq;
using BRAVEBEX.Inside.Domain.Bug;
using BRAVEBEX.Inside.Domain.Production;
using BRAVEBEX.Project.Journal;
using ClientManager;
using ClientManager.ViewModels.Bug;
using Insider.Journal.ViewModels.Production;
using Insider.ViewModels.Bug;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.SqlCommand;
using NHibernate.Transform;
using QS.DomainModel.UoW;
using QS.Navigation;
using QS.Utilities;

namespace Insider.Journal.ViewModels.Bug
{
	public class BugReportJournalViewModel : EntityJournalViewModelBase<BugReport, BugReportViewModel, BugReportJournalNode, BugReportFilterViewModel>
	{
		readonly ITdiCompatibilityNavigation tdiNavigation;

		public BugReportJournalViewModel(IUnitOfWorkFactory unitOfWorkFactory, ITdiCompatibilityNavigation navigation) : base(unitOfWorkFactory, navigation)
		{
			tdiNavigation = navigation;
			// Removes the base journal's add action, found by its title, so new reports are not
			// created from this journal.
			Actions.Remove(Actions.First(a => a.Title == "Добавить"));
			AddAction("Изменить статус", nodes => RefreshOnClose(NavigationManager.OpenViewModel<ChangeStatusViewModel, int[]>(this, nodes.Select(n => n.Id).ToArray())));
			AddAction("Отметить исправленными", nodes => RefreshOnClose(NavigationManager.OpenViewModel<MarkAsFixedViewModel, int[]>(this, nodes.Select(n => n.Id).ToArray())));
			// The filter is built with this journal's UoW, which it uses to load products and
			// versions.
			Filter = new BugReportFilterViewModel(UoW);
		}

		/// <summary>
		/// Without ShowNotSupport, reports of versions that are no longer supported stay hidden: those with the status
		/// EndOfLife (unless that status is chosen) and those whose version is a disabled version of their product.
		/// </summary>
		protected override IQueryOver<BugReport> ItemsQuery(IUnitOfWork uow)
		{
			BugReport bugAlias = null;
			Product productAlias = null;
			ProductVersion versionAlias = null;
			BugReportJournalNode resultAlias = null;
			// The left join keeps reports that have no product; their product name comes back
			// null.
			var query = uow.Session.QueryOver(() => bugAlias)
				.JoinAlias(() => bugAlias.Product, () => productAlias, JoinType.LeftOuterJoin);
			if(Filter.Status != null) {
				// Copied into a local so the query expression holds the value itself instead of a
				// path through Filter.
				var status = Filter.Status.Value;
				query.Where(() => bugAlias.Status == status);
			}
			if(Filter.Product != null) {
				var productId = Filter.Product.Id;
				query.Where(() => productAlias.Id == productId);
				// A version is applied only when a product is chosen. The filter also clears
				// Version whenever Product changes.
				if(Filter.Version != null) {
					var version = Filter.Version;
					query.Where(() => bugAlias.VersionString == version);
				}
			}
			if(!String.IsNullOrEmpty(Filter.StackTrace))
				query.Where(Restrictions.Like(Projections.Property(() => bugAlias.StackTrace), Filter.StackTrace, MatchMode.Anywhere));
			if(!Filter.ShowNotSupport) {
				// Example: with no status chosen, EndOfLife reports are hidden. With EndOfLife
				// chosen they stay, but reports on a disabled version are still dropped by the
				// subquery below.
				if(Filter.Status == null)
					query.Where(() => bugAlias.Status != BugStatus.EndOfLife);
				// Drops a report when a disabled version of the same product exists whose full
				// version text, built by ProductVersionJournalViewModel.FullVersionProjection,
				// equals the report's VersionString.
				query.WithSubquery.WhereNotExists(QueryOver.Of(() => versionAlias)
					.Where(() => versionAlias.Disabled)
					.And(() => versionAlias.Product.Id == productAlias.Id)
					.And(Restrictions.EqProperty(ProductVersionJournalViewModel.FullVersionProjection(nameof(versionAlias)), Projections.Property(() => bugAlias.VersionString)))
					.Select(x => x.Id));
			}
			return query
				.Where(GetSearchCriterion(() => bugAlias.Id, () => bugAlias.VersionString, () => bugAlias.Comments))
				.SelectList(list => list
					.Select(() => bugAlias.Id).WithAlias(() => resultAlias.Id)
					.Select(() => bugAlias.Created).WithAlias(() => resultAlias.DateCreated)
					.Select(() => bugAlias.LastUpdate).WithAlias(() => resultAlias.LastUpdate)
					.Select(() => productAlias.Name).WithAlias(() => resultAlias.Product)
					.Select(() => bugAlias.Edition).WithAlias(() => resultAlias.Edition)
					.Select(() => bugAlias.VersionString).WithAlias(() => resultAlias.VersionString)
					.Select(() => bugAlias.Count).WithAlias(() => resultAlias.Count)
					.Select(() => bugAlias.Status).WithAlias(() => resultAlias.StatusEnum)
					.Select(() => bugAlias.FixedInVersion).WithAlias(() => resultAlias.FixedInVersion)
					.Select(() => bugAlias.StackTrace).WithAlias(() => resultAlias.StackTrace)
					.Select(() => bugAlias.Comments).WithAlias(() => resultAlias.Comments))
				.OrderBy(() => bugAlias.LastUpdate).Desc
				.TransformUsing(Transformers.AliasToBean<BugReportJournalNode>());
		}

		protected override void EditEntityDialog(BugReportJournalNode node)
		{
			RefreshOnClose(tdiNavigation.OpenTdiTab<BugReportDlg, int>(this, node.Id));
		}
	}

	public class BugReportJournalNode
	{
		public int Id { get; set; }
		public DateTime DateCreated { get; set; }
		public DateTime LastUpdate { get; set; }
		public string Product { get; set; }
		public string Edition { get; set; }
		public string VersionString { get; set; }
		public int Count { get; set; }
		public BugStatus StatusEnum { get; set; }
		public string FixedInVersion { get; set; }
		public string StackTrace { get; set; }
		public string Comments { get; set; }

		/// <summary>
		/// Shortened by VersionHelper when VersionString parses as System.Version. Otherwise,
		/// including when it is null, the raw string is returned.
		/// </summary>
		public string VersionShort => System.Version.TryParse(VersionString, out var version) ? VersionHelper.VersionToShortString(version) : VersionString;
	}
}
