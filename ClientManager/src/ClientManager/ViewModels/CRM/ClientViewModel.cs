/*
 * Opens a client entity in the standard entity dialog. Loading, validation and saving all come
 * from the base class, with nothing added here.
 */
using QS.DomainModel.UoW;
using QS.HistoryLog;
using BRAVEBEX.Inside.Domain.CRM;
using BRAVEBEX.Inside.Domain.Production;
using QS.Navigation;
using BRAVEBEX.Project.Domain;
using QS.Utilities.Enums;
using QS.Validation;
using QS.ViewModels.Control.EEVM;
using QS.ViewModels.Dialog;

namespace Insider.ViewModels.CRM
{
	public class ClientViewModel : EntityDialogViewModelBase<Client>
	{
		public ClientViewModel(IEntityUoWBuilder uowBuilder, IUnitOfWorkFactory unitOfWorkFactory, INavigationManager navigation, IValidator validator = null)
		    : base(uowBuilder, unitOfWorkFactory, navigation, validator)
		{
		}
	}
}
