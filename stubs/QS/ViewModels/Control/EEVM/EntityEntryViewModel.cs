// Stand-in for the QS framework's entity entry view model (no registry serves it).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using NHibernate.Criterion;
using QS.DomainModel.Entity;
using QS.DomainModel.UoW;
using QS.Journal;
using QS.Navigation;
using QS.ViewModels.Dialog;

namespace QS.ViewModels.Control.EEVM
{
	public interface IEntityEntryViewModel : INotifyPropertyChanged
	{
		string EntityTitle { get; }
		bool CanSelectEntity { get; }
		bool CanViewEntity { get; }
		bool CanClearEntity { get; }
		bool CanAutocomplete { get; }
		void OpenSelectDialog();
		void OpenViewEntity();
		void CleanEntity();
		IList<object> GetAutocompleteEntities(string text);
		string GetTitle(object entity);
		void SelectEntity(object entity);
	}

	/// <summary>Edits a reference property of a source object (an entity or a view model).</summary>
	public class EntityEntryViewModel<TEntity> : PropertyChangedBase, IEntityEntryViewModel
		where TEntity : class, IDomainObject
	{
		readonly DialogViewModelBase master;
		readonly object source;
		readonly PropertyInfo property;
		readonly IUnitOfWork uow;
		readonly Func<DialogViewModelBase, IPage> openJournal;
		readonly Func<DialogViewModelBase, int, IPage> openDialog;

		public EntityEntryViewModel(DialogViewModelBase master, object source, PropertyInfo property, IUnitOfWork uow,
			Func<DialogViewModelBase, IPage> openJournal, Func<DialogViewModelBase, int, IPage> openDialog)
		{
			this.master = master;
			this.source = source;
			this.property = property;
			this.uow = uow;
			this.openJournal = openJournal;
			this.openDialog = openDialog;
			if(source is INotifyPropertyChanged notifying)
				notifying.PropertyChanged += (sender, e) => {
					if(e.PropertyName == property.Name)
						OnEntityChanged();
				};
		}

		public TEntity Entity {
			get => (TEntity)property.GetValue(source);
			set {
				property.SetValue(source, value);
				if(!(source is INotifyPropertyChanged))
					OnEntityChanged();
			}
		}

		void OnEntityChanged()
		{
			OnPropertyChanged(nameof(Entity));
			OnPropertyChanged(nameof(EntityTitle));
			OnPropertyChanged(nameof(CanViewEntity));
			OnPropertyChanged(nameof(CanClearEntity));
		}

		public string EntityTitle => DomainHelper.GetTitle(Entity);
		public bool CanSelectEntity => openJournal != null;
		public bool CanViewEntity => openDialog != null && Entity != null;
		public bool CanClearEntity => Entity != null;
		public bool CanAutocomplete => openJournal != null;

		public void OpenSelectDialog()
		{
			var journal = (IJournalViewModel)openJournal(master).ViewModel;
			journal.SelectionMode = JournalSelectionMode.Single;
			journal.OnSelectResult += (sender, e) => Entity = uow.GetById<TEntity>(e.SelectedObjects.GetIds().First());
		}

		public void OpenViewEntity() => openDialog(master, Entity.Id);

		public void CleanEntity() => Entity = null;

		/// <summary>Entities whose name (or, lacking one, any text column) contains the text.</summary>
		public IList<object> GetAutocompleteEntities(string text)
		{
			var metadata = uow.Session.SessionFactory.GetClassMetadata(typeof(TEntity));
			var textProperties = metadata.PropertyNames.Where((name, i) => metadata.PropertyTypes[i].ReturnedClass == typeof(string)).ToList();
			var searched = textProperties.Where(name => name == "Name" || name == "Title").ToList();
			var disjunction = Restrictions.Disjunction();
			foreach(var name in searched.Any() ? searched : textProperties)
				disjunction.Add(Restrictions.Like(name, text, MatchMode.Anywhere));
			return uow.Session.CreateCriteria(typeof(TEntity)).Add(disjunction).SetMaxResults(20).List<object>();
		}

		public string GetTitle(object entity) => DomainHelper.GetTitle(entity);

		public void SelectEntity(object entity) => Entity = (TEntity)entity;
	}
}
