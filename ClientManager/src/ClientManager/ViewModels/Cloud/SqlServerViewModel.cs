/*
 * Opens an SQL server record in the standard entity dialog. Loading, validation and saving come
 * from the base class, with nothing added here.
 */
using QS.DomainModel.UoW;
using BRAVEBEX.Inside.Domain.Cloud;
using QS.Navigation;
using BRAVEBEX.Project.Domain;
using QS.Validation;
using QS.ViewModels.Dialog;

namespace Insider.ViewModels.Cloud
{
	public class SqlServerViewModel : EntityDialogViewModelBase<SqlServer>
	{
		public SqlServerViewModel(IEntityUoWBuilder uowBuilder,
		                          IUnitOfWorkFactory unitOfWorkFactory,
		                          INavigationManager navigation,
		                          IValidator validator = null
			) : base(uowBuilder, unitOfWorkFactory, navigation, validator)
		{
		}
	}
}
