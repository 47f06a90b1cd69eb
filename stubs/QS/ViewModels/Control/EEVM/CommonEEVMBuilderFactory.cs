// Stand-in for the QS framework's entity entry builders (no registry serves it).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Autofac;
using QS.DomainModel.Entity;
using QS.DomainModel.UoW;
using QS.Journal;
using QS.Navigation;
using QS.ViewModels.Dialog;

namespace QS.ViewModels.Control.EEVM
{
	public class CommonEEVMBuilderFactory<TSource>
	{
		public DialogViewModelBase Master { get; }
		public TSource Source { get; }
		public IUnitOfWork UoW { get; }
		public INavigationManager Navigation { get; }
		public ILifetimeScope AutofacScope { get; set; }

		public CommonEEVMBuilderFactory(DialogViewModelBase master, TSource source, IUnitOfWork uow, INavigationManager navigation)
		{
			Master = master;
			Source = source;
			UoW = uow;
			Navigation = navigation;
		}

		public CommonEEVMBuilder<TSource, TEntity> ForProperty<TEntity>(Expression<Func<TSource, TEntity>> propertySelector)
			where TEntity : class, IDomainObject
			=> new CommonEEVMBuilder<TSource, TEntity>(this, (PropertyInfo)((MemberExpression)propertySelector.Body).Member);
	}

	public class CommonEEVMBuilder<TSource, TEntity>
		where TEntity : class, IDomainObject
	{
		readonly CommonEEVMBuilderFactory<TSource> factory;
		readonly PropertyInfo property;
		Func<DialogViewModelBase, IPage> openJournal;
		Func<DialogViewModelBase, int, IPage> openDialog;

		public CommonEEVMBuilder(CommonEEVMBuilderFactory<TSource> factory, PropertyInfo property)
		{
			this.factory = factory;
			this.property = property;
		}

		public CommonEEVMBuilder<TSource, TEntity> UseViewModelJournalAndAutocompleter<TJournalViewModel>()
			where TJournalViewModel : DialogViewModelBase, IJournalViewModel
		{
			openJournal = master => factory.Navigation.OpenViewModel<TJournalViewModel>(master, OpenPageOptions.AsSlave);
			return this;
		}

		public CommonEEVMBuilder<TSource, TEntity> UseViewModelDialog<TEntityViewModel>()
			where TEntityViewModel : DialogViewModelBase
		{
			openDialog = (master, id) => factory.Navigation.OpenViewModel<TEntityViewModel, IEntityUoWBuilder>(master, EntityUoWBuilder.ForOpen(id));
			return this;
		}

		/// <summary>Uses the journal that lists <typeparamref name="TEntity"/> and the entity dialog of <typeparamref name="TEntity"/>, found among the loaded assemblies.</summary>
		public CommonEEVMBuilder<TSource, TEntity> MakeByType()
		{
			var types = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(LoadableTypes).Where(t => t.IsClass && !t.IsAbstract).ToList();
			var dialogBase = typeof(EntityDialogViewModelBase<>).MakeGenericType(typeof(TEntity));
			var journal = types.FirstOrDefault(t => typeof(IEntityJournalViewModel<TEntity>).IsAssignableFrom(t) && typeof(DialogViewModelBase).IsAssignableFrom(t))
				?? throw new InvalidOperationException($"Не найден журнал для {typeof(TEntity)}.");
			GetType().GetMethod(nameof(UseViewModelJournalAndAutocompleter)).MakeGenericMethod(journal).Invoke(this, null);
			var dialog = types.FirstOrDefault(t => dialogBase.IsAssignableFrom(t));
			if(dialog != null)
				GetType().GetMethod(nameof(UseViewModelDialog)).MakeGenericMethod(dialog).Invoke(this, null);
			return this;
		}

		static IEnumerable<Type> LoadableTypes(Assembly assembly)
		{
			try {
				return assembly.GetTypes();
			}
			catch(ReflectionTypeLoadException e) {
				return e.Types.Where(t => t != null);
			}
		}

		public EntityEntryViewModel<TEntity> Finish()
			=> new EntityEntryViewModel<TEntity>(factory.Master, factory.Source, property, factory.UoW, openJournal, openDialog);
	}
}
