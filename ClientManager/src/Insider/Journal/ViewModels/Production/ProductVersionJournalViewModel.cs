using System;
using System.Collections.Generic;
using System.Linq;
using BRAVEBEX.Inside.Domain.Production;
using BRAVEBEX.Project.Journal;
using ClientManager.ViewModels.Production;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.SqlCommand;
using NHibernate.Transform;
using QS.DomainModel.UoW;
using QS.Navigation;

namespace Insider.Journal.ViewModels.Production
{
	public class ProductVersionJournalViewModel : EntityJournalViewModelBase<ProductVersion, ProductVersionViewModel, ProductVersionJournalNode, ProductVersionFilterViewModel>
	{
		public ProductVersionJournalViewModel(IUnitOfWorkFactory unitOfWorkFactory, INavigationManager navigation) : base(unitOfWorkFactory, navigation)
		{
			// ItemsQuery reads Filter without a null check, so it has to be assigned before the
			// first load.
			Filter = new ProductVersionFilterViewModel(this, UoW, navigation);
		}

		protected override IQueryOver<ProductVersion> ItemsQuery(IUnitOfWork uow)
		{
			ProductVersion versionAlias = null;
			Product productAlias = null;
			ProductVersionJournalNode resultAlias = null;
			// The left join keeps versions that have no Product; their ProductId and product name
			// come back null. A filter field that is null adds no condition.
			var query = uow.Session.QueryOver(() => versionAlias)
				.JoinAlias(() => versionAlias.Product, () => productAlias, JoinType.LeftOuterJoin);
			if(Filter.Product != null) {
				var productId = Filter.Product.Id;
				query.Where(() => productAlias.Id == productId);
			}
			if(Filter.StartDate != null) {
				var start = Filter.StartDate.Value.Date;
				query.Where(() => versionAlias.ReleaseDate >= start);
			}
			if(Filter.EndDate != null) {
				// The end bound is exclusive of the next midnight, so EndDate on day D keeps a
				// release at 23:59 on D. StartDate is cut to midnight of its own day the same way.
				var end = Filter.EndDate.Value.Date.AddDays(1);
				query.Where(() => versionAlias.ReleaseDate < end);
			}
			// The search text is checked by GetSearchCriterion against the id, Modification and
			// the dotted version built in SQL, so a version can be found by typing its number.
			return query
				.Where(GetSearchCriterion(Projections.Property(() => versionAlias.Id), Projections.Property(() => versionAlias.Modification),
					FullVersionProjection(nameof(versionAlias))))
				.SelectList(list => list
					.Select(() => versionAlias.Id).WithAlias(() => resultAlias.Id)
					.Select(() => productAlias.Id).WithAlias(() => resultAlias.ProductId)
					.Select(() => productAlias.Name).WithAlias(() => resultAlias.Product)
					.Select(() => versionAlias.Channel).WithAlias(() => resultAlias.Channel)
					.Select(() => versionAlias.Modification).WithAlias(() => resultAlias.Modification)
					.Select(() => versionAlias.VersionMajor).WithAlias(() => resultAlias.VersionMajor)
					.Select(() => versionAlias.VersionMinor).WithAlias(() => resultAlias.VersionMinor)
					.Select(() => versionAlias.VersionBuild).WithAlias(() => resultAlias.VersionBuild)
					.Select(() => versionAlias.VersionRevision).WithAlias(() => resultAlias.VersionRevision)
					.Select(() => versionAlias.ReleaseDate).WithAlias(() => resultAlias.Date)
					.Select(() => versionAlias.Comment).WithAlias(() => resultAlias.Comment)
					.Select(() => versionAlias.Disabled).WithAlias(() => resultAlias.Disabled))
				.OrderBy(() => versionAlias.ReleaseDate).Desc
				.TransformUsing(Transformers.AliasToBean<ProductVersionJournalNode>());
		}

		/// <summary>The version as ProductVersion.TextVersion writes it, computed in SQL for the query alias given.</summary>
		public static IProjection FullVersionProjection(string alias)
		{
			return Projections.SqlFunction("concat", NHibernateUtil.String,
				Projections.Property(alias + "." + nameof(ProductVersion.VersionMajor)), Projections.Constant("."),
				Projections.Property(alias + "." + nameof(ProductVersion.VersionMinor)), Projections.Constant("."),
				Projections.Property(alias + "." + nameof(ProductVersion.VersionBuild)), Projections.Constant("."),
				Projections.Property(alias + "." + nameof(ProductVersion.VersionRevision)));
		}

		protected override IEnumerable<ProductVersionJournalNode> LoadItems(IUnitOfWork uow)
		{
			var nodes = base.LoadItems(uow).ToList();
			// One grouped query runs over all UpdateRequest rows, not only the listed nodes. For
			// each (product id, client version) pair it gives the request count at row[2],
			// distinct IPs at row[3] and distinct serials at row[4]. Grouping makes each key
			// unique for ToDictionary.
			var statistics = uow.Session.QueryOver<UpdateRequest>()
				.SelectList(list => list
					.SelectGroup(r => r.Product.Id)
					.SelectGroup(r => r.ClientVersion)
					.SelectCount(r => r.Id)
					.SelectCountDistinct(r => r.ClientIp)
					.SelectCountDistinct(r => r.Serial))
				.List<object[]>()
				.ToDictionary(row => ((int?)row[0], (string)row[1]));
			// A node is filled only when both its ProductId and its FullVersion equal a key.
			// Convert.ToInt32 is used because the counts arrive as untyped objects.
			foreach(var node in nodes)
				if(statistics.TryGetValue((node.ProductId, node.FullVersion), out var row)) {
					node.RequestsCount = Convert.ToInt32(row[2]);
					node.UniqueIps = Convert.ToInt32(row[3]);
					node.UniqueSerials = Convert.ToInt32(row[4]);
				}
			return nodes;
		}
	}

	public class ProductVersionJournalNode
	{
		public int Id { get; set; }
		public int? ProductId { get; set; }
		public string Product { get; set; }
		public UpdateChannel Channel { get; set; }
		public string Modification { get; set; }
		public uint VersionMajor { get; set; }
		public uint VersionMinor { get; set; }
		public uint VersionBuild { get; set; }
		public uint VersionRevision { get; set; }
		public DateTime Date { get; set; }
		public string Comment { get; set; }
		public bool Disabled { get; set; }
		public int RequestsCount { get; set; }
		public int UniqueIps { get; set; }
		public int UniqueSerials { get; set; }

		/// <summary>
		/// Written in the same dotted form as FullVersionProjection, so SQL search and LoadItems
		/// matching see the same text.
		/// </summary>
		public string FullVersion => $"{VersionMajor}.{VersionMinor}.{VersionBuild}.{VersionRevision}";
	}
}
