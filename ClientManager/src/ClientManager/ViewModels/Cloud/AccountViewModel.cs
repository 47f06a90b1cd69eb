/*
 * Edits a cloud account in an entity dialog. The constructor needs an Autofac scope, which the
 * entity-entry builder uses, and throws if it is null. It then builds a picker bound to the
 * account's Client property.
 */
using QS.DomainModel.UoW;
using BRAVEBEX.Inside.Domain.Cloud;
using QS.Navigation;
using BRAVEBEX.Project.Domain;
using System;
using Autofac;
using BRAVEBEX.Inside.Domain.CRM;
using QS.ViewModels.Control.EEVM;
using QS.Validation;
using QS.ViewModels.Dialog;

namespace ClientManager.ViewModels.Cloud
{
	public class AccountViewModel : EntityDialogViewModelBase<Account>
	{
		private readonly ILifetimeScope autofacScope;
		public EntityEntryViewModel<Client> ClientEntryViewModel;

		public AccountViewModel(
			IEntityUoWBuilder uowBuilder,
			IUnitOfWorkFactory unitOfWorkFactory,
			INavigationManager navigation,
		    ILifetimeScope autofacScope,
			IValidator validator = null
		) : base(uowBuilder, unitOfWorkFactory, navigation, validator)
		{
			this.autofacScope = autofacScope ?? throw new ArgumentNullException(nameof(autofacScope));

			// The builder ties each picker to this dialog, its entity and its unit of work, so a
			// chosen client is loaded in the same session that saves the account.
			CommonEEVMBuilderFactory <Account> entryBuilder =
				new CommonEEVMBuilderFactory<Account>(this, Entity, UoW, navigation)
			{
				AutofacScope = autofacScope
			};

			ClientEntryViewModel = entryBuilder
				.ForProperty(x => x.Client)
				.MakeByType()
				.Finish();
		}
	}
}
