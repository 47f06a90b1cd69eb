using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using NHibernate;
using NHibernate.Criterion;
using QS.DomainModel.UoW;
using QS.Journal;
using QS.Journal.Search;
using QS.Navigation;
using QS.ViewModels;
using QS.ViewModels.Dialog;

namespace BRAVEBEX.Project.Journal
{
	/// <summary>
	/// A journal of rows of <typeparamref name="TNode"/>. The rows are loaded in a fresh unit of work on each refresh,
	/// so they show what other dialogs have committed since.
	/// </summary>
	public abstract class JournalViewModelBase<TNode> : DialogViewModelBase, IJournalViewModel, IDisposable
		where TNode : class
	{
		readonly IUnitOfWorkFactory unitOfWorkFactory;
		IUnitOfWork uow;

		protected JournalViewModelBase(IUnitOfWorkFactory unitOfWorkFactory, INavigationManager navigation) : base(navigation)
		{
			this.unitOfWorkFactory = unitOfWorkFactory;
			Search.OnSearch += (sender, e) => Refresh();
		}

		/// <summary>Holds the entities chosen in the filter; the rows themselves are not loaded through it.</summary>
		public IUnitOfWork UoW => uow ?? (uow = unitOfWorkFactory.CreateWithoutRoot());

		List<TNode> items;
		public IList<TNode> Items => items;
		IList IJournalViewModel.Items => items;

		public SearchViewModel Search { get; } = new SearchViewModel();

		ViewModelBase journalFilter;
		public ViewModelBase JournalFilter {
			get => journalFilter;
			protected set {
				journalFilter = value;
				journalFilter.PropertyChanged += (sender, e) => Refresh();
			}
		}

		public IList<JournalAction> Actions { get; } = new List<JournalAction>();

		protected void AddAction(string title, Action<TNode[]> execute, Func<TNode[], bool> sensitive = null)
		{
			Actions.Add(new JournalAction(title,
				nodes => sensitive?.Invoke(nodes.Cast<TNode>().ToArray()) ?? nodes.Length > 0,
				nodes => execute(nodes.Cast<TNode>().ToArray())));
		}

		JournalSelectionMode selectionMode;
		public JournalSelectionMode SelectionMode {
			get => selectionMode;
			set => SetField(ref selectionMode, value, () => SelectionMode);
		}

		public event EventHandler<JournalSelectedEventArgs> OnSelectResult;

		public void Refresh()
		{
			using(var loadUoW = unitOfWorkFactory.CreateWithoutRoot())
				items = LoadItems(loadUoW).ToList();
			OnPropertyChanged(nameof(Items));
		}

		protected abstract IEnumerable<TNode> LoadItems(IUnitOfWork uow);

		protected ICriterion GetSearchCriterion(params Expression<Func<object>>[] aliasProperties)
		{
			return GetSearchCriterion(aliasProperties.Select(p => (IProjection)Projections.Property(p)).ToArray());
		}

		/// <summary>
		/// Every word of the search must occur in one of the given columns (compared as text), which may be computed in SQL.
		/// </summary>
		protected ICriterion GetSearchCriterion(params IProjection[] projections)
		{
			var conjunction = Restrictions.Conjunction();
			foreach(var word in Search.SearchValues) {
				var disjunction = Restrictions.Disjunction();
				foreach(var projection in projections)
					disjunction.Add(Restrictions.Like(Projections.Cast(NHibernateUtil.String, projection), word, MatchMode.Anywhere));
				conjunction.Add(disjunction);
			}
			return conjunction;
		}

		public virtual void RowActivated(object[] nodes)
		{
			if(SelectionMode != JournalSelectionMode.None)
				Select(nodes);
		}

		public void Select(object[] nodes)
		{
			if(nodes.Length == 0)
				return;
			OnSelectResult?.Invoke(this, new JournalSelectedEventArgs(nodes));
			Close(false, CloseSource.Self);
		}

		protected void RefreshOnClose(IPage page)
		{
			if(page != null)
				page.PageClosed += (sender, e) => Refresh();
		}

		public void Dispose() => uow?.Dispose();
	}
}
