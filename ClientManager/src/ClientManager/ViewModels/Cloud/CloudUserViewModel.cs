/*
 * Edits a cloud user, covering its account, client, password and access to customer databases.
 * Picking databases opens a journal, and each picked database becomes an access record, reused
 * when one already exists. Saving stores the user first and then visits each customer database in
 * turn. In each one it sets the admin flag of the user with the same login to match the access
 * record, and shows progress meanwhile. A failure to sync one database is logged and does not
 * change the save result.
 */
using BRAVEBEX.Inside.Domain.Cloud;
using QS.Navigation;
using System;
using System.Collections.Generic;
using QS.DomainModel.UoW;
using BRAVEBEX.Project.Domain;
using BRAVEBEX.Cloud;
using BRAVEBEX.Project.Journal;
using Insider.Journal.ViewModels.Cloud;
using System.Linq;
using QS.Extensions.Observable.Collections.List;
using QS.ViewModels.Dialog;
using QS.DomainModel.Entity;
using QS.Dialog;
using NLog;
using Dapper;
using MySqlConnector;
using Autofac;
using QS.Validation;
using QS.ViewModels.Control.EEVM;
using BRAVEBEX.Inside.Domain.CRM;

namespace ClientManager.ViewModels.Cloud
{
	public class CloudUserViewModel : EntityDialogViewModelBase<CloudUser>
	{
		public EntityEntryViewModel<Account> AccountEntryViewModel;
		public EntityEntryViewModel<Client> ClientEntryViewModel;

		private readonly IInteractiveService interactiveService;
		private readonly INavigationManager navigationManager;
		private readonly ModalProgressCreator progressCreator;
		private string password;

		public CloudUserViewModel(
			IEntityUoWBuilder uowBuilder,
			IUnitOfWorkFactory unitOfWorkFactory,
			INavigationManager navigation,
		    ILifetimeScope autofacScope,
		    IInteractiveService interactiveService,
			INavigationManager navigationManager,
		    ModalProgressCreator progressCreator,
			IValidator validator = null
		) : base(uowBuilder, unitOfWorkFactory, navigation, validator)
		{
			this.progressCreator = progressCreator ?? throw new ArgumentNullException(nameof(progressCreator));

			CommonEEVMBuilderFactory <CloudUser> entryBuilder =
				new CommonEEVMBuilderFactory<CloudUser>(this, Entity, UoW, navigation)
			{
				AutofacScope = autofacScope
			};

			AccountEntryViewModel = entryBuilder
				.ForProperty(x => x.Account)
				.MakeByType()
				.Finish();

			ClientEntryViewModel = entryBuilder
				.ForProperty(x => x.Client)
				.MakeByType()
				.Finish();

			this.interactiveService = interactiveService;
			this.navigationManager = navigationManager;

			// Adding or removing an access changes CanChangeAccount, so the view is told to
			// refresh it.
			Entity.Accesses.CollectionChanged += (sender, args) => OnPropertyChanged(nameof(CanChangeAccount));
		}

		public virtual string Password {
			get => password;
			set => SetField(ref password, value, () => Password);
		}

		/// <summary>
		/// The account is locked once any database access exists, since accesses are tied to that
		/// account's databases.
		/// </summary>
		public bool CanChangeAccount => Entity.Accesses.Count == 0;

		/// <summary>
		/// Stores only the hash of the typed password and then clears the plain text, so it is not
		/// kept in the view model.
		/// </summary>
		public void SetPassword()
		{
			Entity.PasswordHash = Cryptography.ComputeHash(Password);
			Password = String.Empty;
		}

		public void AddAccess()
		{
			// A new user is saved before databases are picked, because the lookup of existing
			// accesses filters on the stored user's Id. If the user declines or the save fails,
			// nothing opens.
			if(UoW.IsNew) {
				if(!interactiveService.Question("Перед добавление доступа к базам данных пользователь будет сохранён, продолжить ?"))
					return;
				if(!Save())
					return;
			}

			// The journal is limited to databases of the user's account and allows several to be
			// picked at once.
			var dialogPage = navigationManager.OpenViewModel<DatabaseJournalViewModel>(this, OpenPageOptions.AsSlave);
			dialogPage.ViewModel.Filter.Account = Entity.Account;
			dialogPage.ViewModel.SelectionMode = JournalSelectionMode.Multiple;
			dialogPage.ViewModel.OnSelectResult += ViewModel_OnSelectResult;
		}

		void ViewModel_OnSelectResult(object sender, JournalSelectedEventArgs journalSelectedEventArgs)
		{
			var databaseIds = journalSelectedEventArgs.SelectedObjects.GetIds();

			foreach(int databaseId in databaseIds) {
				// A database that already has an access in this user's list is skipped, so picking
				// it twice adds no duplicate.
				if(
					Entity.Accesses.All(x => !DomainHelper.EqualDomainObjects(x.Database.Id, databaseId))
				) {
					// A stored access row for this user and database is reused if one exists.
					// Otherwise a new access is made with IsAdmin left at its default.
					var access =
						UoW.Session.QueryOver<BaseAccess>().Where(x => x.Database.Id == databaseId)
						   .And(x => x.User.Id == Entity.Id).List().FirstOrDefault()
						?? new BaseAccess {
							Database = UoW.GetById<Database>(databaseId),
							User = Entity,
						};
					Entity.Accesses.Add(access);
				}
			}
		}

		public void DeleteAccess(BaseAccess access)
		{
			// An access added in this session and not yet saved is removed as well, so an addition can
			// be undone before saving.
			Entity.Accesses.Remove(access);
		}

		public override bool Save()
		{
			// Progress is planned as one step for the save plus one for each access. For example,
			// three accesses give four steps.
			progressCreator.Start(Entity.Accesses.Count + 1, text: "Сохранение");
			var result = base.Save();

			// Admin flags go to the customer databases only once the user is stored.
			if(result)
				foreach(var access in Entity.Accesses)
				{
					progressCreator.Add(text: $"Синхронизация прав в базе {access.Database.RealName}");
					TrySyncAdmins(access);
				}


			// Close runs whether or not the save succeeded.
			progressCreator.Close();

			return result;
		}

		void TrySyncAdmins(BaseAccess access)
		{
			try
			{
				// Uses the customer database's own service connection, not the dialog's unit of
				// work.
				using (MySqlConnection conn = new MySqlConnection(access.Database.ServiceConnectionStringBuilder.ConnectionString)) {
					// The login match ignores case on both sides, so "Admin" and "admin" count as
					// the same user.
					var sql = "SELECT id AS Id, name as Name, admin as IsAdmin, deactivated as Deactivated FROM users WHERE LOWER(login) = LOWER(@login);";
					var user = conn.QuerySingleOrDefault<UserBase>(sql, new { login = Entity.Login });

					// Nothing is written if the login has no row in that database or its admin
					// flag already matches.
					if(user == null)
						return;
					if(user.IsAdmin == access.IsAdmin)
						return;

					sql = "UPDATE `users` SET `admin` = @IsAdmin WHERE id = @Id;";
					conn.Execute(sql, new {
						IsAdmin = access.IsAdmin,
						Id = user.Id,
					});
				}
			}
			catch(Exception e)
			{
				// Errors are logged and not rethrown, so one unreachable database does not stop
				// syncing the others or fail the save.
				logger.Error(e, $"Не удалось обновить права внутри базы {access.Database.RealName}.");
			}
		}

		static Logger logger = LogManager.GetCurrentClassLogger();
	}
}
