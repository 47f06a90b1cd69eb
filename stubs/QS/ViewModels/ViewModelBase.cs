// Stand-in for the QS framework's view-model bases (no registry serves it).
using System;
using System.Collections.Generic;
using QS.DomainModel.Entity;
using QS.DomainModel.UoW;
using QS.Navigation;
using QS.Validation;

namespace QS.ViewModels
{
	public abstract class ViewModelBase : PropertyChangedBase
	{
	}
}

namespace QS.ViewModels.Dialog
{
	/// <summary>A dialog whose unsaved changes are offered for saving when its page closes.</summary>
	public interface IAskSaveOnCloseViewModel
	{
		bool HasChanges { get; }
		bool Save();
	}

	public abstract class DialogViewModelBase : ViewModelBase
	{
		public INavigationManager NavigationManager { get; }

		string title;
		public virtual string Title {
			get => title;
			set => SetField(ref title, value, () => Title);
		}

		protected DialogViewModelBase(INavigationManager navigation)
		{
			NavigationManager = navigation;
		}

		public virtual void Close(bool askSave, CloseSource source)
		{
			var page = NavigationManager?.FindPage(this);
			if(page == null)
				return;
			if(askSave)
				NavigationManager.AskClosePage(page);
			else
				NavigationManager.ForceClosePage(page);
		}
	}

	public abstract class EntityDialogViewModelBase<TEntity> : DialogViewModelBase, IAskSaveOnCloseViewModel, IDisposable
		where TEntity : class, IDomainObject, new()
	{
		readonly IValidator validator;

		public IUnitOfWorkGeneric<TEntity> UoWGeneric { get; }
		public IUnitOfWork UoW => UoWGeneric;
		public TEntity Entity => UoWGeneric.Root;
		public List<ValidationRequest> Validations { get; } = new List<ValidationRequest>();
		public virtual bool HasChanges => UoW.HasChanges;

		protected EntityDialogViewModelBase(IEntityUoWBuilder uowBuilder, IUnitOfWorkFactory unitOfWorkFactory, INavigationManager navigation, IValidator validator, UnitOfWorkProvider unitOfWorkProvider = null)
			: base(navigation)
		{
			this.validator = validator;
			UoWGeneric = uowBuilder.CreateUoW<TEntity>(unitOfWorkFactory);
			if(unitOfWorkProvider != null)
				unitOfWorkProvider.UoW = UoWGeneric;
			Validations.Add(new ValidationRequest(Entity));
			Title = UoW.IsNew ? "Новый: " + DomainHelper.GetSubjectNames(typeof(TEntity))?.Nominative : DomainHelper.GetTitle(Entity);
		}

		public virtual bool Save()
		{
			if(validator != null && !validator.Validate(Validations))
				return false;
			UoWGeneric.Save();
			return true;
		}

		public void SaveAndClose()
		{
			if(Save())
				Close(false, CloseSource.Save);
		}

		public virtual void Dispose() => UoWGeneric.Dispose();
	}
}
