/*
 * Supplies the product journal. ItemsQuery narrows Product entities with the base class's
 * GetSearchCriterion over Id, InternalName and Name, projects four columns into ProductJournalNode
 * rows and orders them by Name in ascending order. Only those projected columns are read, not
 * whole Product entities.
 */
using BRAVEBEX.Inside.Domain.Production;
using BRAVEBEX.Project.Journal;
using ClientManager.ViewModels.Production;
using NHibernate;
using NHibernate.Transform;
using QS.DomainModel.UoW;
using QS.Navigation;

namespace Insider.Journal.ViewModels.Production
{
	public class ProductJournalViewModel : EntityJournalViewModelBase<Product, ProductViewModel, ProductJournalNode>
	{
		public ProductJournalViewModel(IUnitOfWorkFactory unitOfWorkFactory, INavigationManager navigation) : base(unitOfWorkFactory, navigation)
		{
		}

		protected override IQueryOver<Product> ItemsQuery(IUnitOfWork uow)
		{
			Product productAlias = null;
			ProductJournalNode resultAlias = null;
			return uow.Session.QueryOver(() => productAlias)
				.Where(GetSearchCriterion(() => productAlias.Id, () => productAlias.InternalName, () => productAlias.Name))
				.SelectList(list => list
					.Select(() => productAlias.Id).WithAlias(() => resultAlias.Id)
					.Select(() => productAlias.InternalName).WithAlias(() => resultAlias.InternalName)
					.Select(() => productAlias.Name).WithAlias(() => resultAlias.Name)
					.Select(() => productAlias.TelegramForNotify).WithAlias(() => resultAlias.TelegramForNotify))
				.OrderBy(() => productAlias.Name).Asc
				.TransformUsing(Transformers.AliasToBean<ProductJournalNode>());
		}
	}

	/// <summary>
	/// Row type for AliasToBean: each property is set from the projected column whose alias has its
	/// name, so renaming one means renaming its WithAlias target too.
	/// </summary>
	public class ProductJournalNode
	{
		public int Id { get; set; }
		public string InternalName { get; set; }
		public string Name { get; set; }
		public string TelegramForNotify { get; set; }
	}
}
