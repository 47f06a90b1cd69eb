/*
 * Base for journals that list one entity type. It takes its title from the entity's plural
 * appellative and adds add, edit and delete actions that open dialogs and reload the rows when
 * those pages close. Rows come from the subclass's query, projected into node objects. A row's id
 * is read from the node itself, so nodes must carry an id that GetIds can read. The four-parameter
 * form adds a typed view of the journal filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using QS.Deletion.ViewModels;
using QS.DomainModel.Entity;
using QS.DomainModel.UoW;
using QS.Journal;
using QS.Navigation;
using QS.ViewModels;
using QS.ViewModels.Dialog;

namespace BRAVEBEX.Project.Journal
{
	public abstract class EntityJournalViewModelBase<TEntity, TEntityViewModel, TNode> : JournalViewModelBase<TNode>, IEntityJournalViewModel<TEntity>
		where TEntity : class, IDomainObject
		where TEntityViewModel : DialogViewModelBase
		where TNode : class
	{
		protected EntityJournalViewModelBase(IUnitOfWorkFactory unitOfWorkFactory, INavigationManager navigation) : base(unitOfWorkFactory, navigation)
		{
			Title = DomainHelper.GetSubjectNames(typeof(TEntity))?.NominativePlural;
			// Add is always enabled and opens the entity dialog in create mode.
			AddAction("Добавить", nodes => RefreshOnClose(NavigationManager.OpenViewModel<TEntityViewModel, IEntityUoWBuilder>(this, EntityUoWBuilder.ForCreate())),
				nodes => true);
			// Edit and delete need exactly one selected row; with two rows selected, both are
			// disabled.
			AddAction("Изменить", nodes => EditEntityDialog(nodes[0]), nodes => nodes.Length == 1);
			AddAction("Удалить", nodes => RefreshOnClose(NavigationManager.OpenViewModel<DeletionViewModel, (Type, int)>(this, (typeof(TEntity), GetId(nodes[0])))),
				nodes => nodes.Length == 1);
		}

		/// <summary>
		/// The rows: a query over <typeparamref name="TEntity"/> projected into <typeparamref name="TNode"/>
		/// (SelectList(...).TransformUsing(Transformers.AliasToBean&lt;TNode&gt;())), with GetSearchCriterion applied.
		/// </summary>
		protected abstract IQueryOver<TEntity> ItemsQuery(IUnitOfWork uow);

		protected override IEnumerable<TNode> LoadItems(IUnitOfWork uow) => ItemsQuery(uow).List<TNode>();

		public override void RowActivated(object[] nodes)
		{
			// In a selection journal an activated row is picked; otherwise a single activated row
			// opens for editing.
			if(SelectionMode != JournalSelectionMode.None)
				base.RowActivated(nodes);
			else if(nodes.Length == 1)
				EditEntityDialog((TNode)nodes[0]);
		}

		static int GetId(TNode node) => new object[] { node }.GetIds().First();

		/// <summary>Override to open another kind of dialog (an old-style tab) for the row.</summary>
		protected virtual void EditEntityDialog(TNode node)
		{
			RefreshOnClose(NavigationManager.OpenViewModel<TEntityViewModel, IEntityUoWBuilder>(this, EntityUoWBuilder.ForOpen(GetId(node))));
		}
	}

	/// <summary>A journal with a filter; every change of a filter property refreshes the rows.</summary>
	public abstract class EntityJournalViewModelBase<TEntity, TEntityViewModel, TNode, TFilterViewModel> : EntityJournalViewModelBase<TEntity, TEntityViewModel, TNode>
		where TEntity : class, IDomainObject
		where TEntityViewModel : DialogViewModelBase
		where TNode : class
		where TFilterViewModel : ViewModelBase
	{
		protected EntityJournalViewModelBase(IUnitOfWorkFactory unitOfWorkFactory, INavigationManager navigation) : base(unitOfWorkFactory, navigation)
		{
		}

		/// <summary>
		/// A cast of JournalFilter; setting it also subscribes Refresh to the filter's property
		/// changes.
		/// </summary>
		public TFilterViewModel Filter {
			get => (TFilterViewModel)JournalFilter;
			protected set => JournalFilter = value;
		}
	}
}
