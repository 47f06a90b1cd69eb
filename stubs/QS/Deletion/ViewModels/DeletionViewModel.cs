// Stand-in for the QS framework's deletion dialog (no registry serves it).
using System;
using System.Collections.Generic;
using QS.DomainModel.UoW;
using QS.Navigation;
using QS.ViewModels.Dialog;

namespace QS.Deletion.ViewModels
{
	public class DeletionViewModel : DialogViewModelBase
	{
		readonly DeleteCore deleteCore;

		public IList<DeleteOperation> Operations { get; }

		public DeletionViewModel(INavigationManager navigation, IUnitOfWorkFactory unitOfWorkFactory, (Type EntityType, int Id) entity) : base(navigation)
		{
			deleteCore = new DeleteCore(unitOfWorkFactory);
			Operations = deleteCore.Prepare(entity.EntityType, entity.Id);
			Title = "Удаление";
		}

		public void Delete()
		{
			deleteCore.Execute();
			Close(false, CloseSource.Save);
		}

		public void Cancel() => Close(false, CloseSource.Cancel);
	}
}
