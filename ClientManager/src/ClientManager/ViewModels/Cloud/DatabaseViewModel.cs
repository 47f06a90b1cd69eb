using QS.DomainModel.Entity;
using QS.DomainModel.UoW;
using BRAVEBEX.Inside.Domain.Cloud;
using QS.Navigation;
using BRAVEBEX.Project.Domain;
using QS.ViewModels.Control.EEVM;
using QS.ViewModels.Dialog;
using BRAVEBEX.Inside.Domain.Production;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Autofac;
using MySqlConnector;
using NLog;
using Dapper;
using System.Linq;
using Autofac.Core;
using BRAVEBEX.Cloud.Repositories;
using QS.Validation;
using QS.Bindings;
using ClientManager.ViewModels.Cloud;

namespace Insider.ViewModels.Cloud
{
	/// <summary>
	/// Edits a customer database record. Pickers handle its account, server and product, and
	/// sub-view models handle access, tokens and parameters, all sharing this entity. Changes to
	/// entity flags are mapped to the computed visibility and enabled-state properties. Saving
	/// stores the record and then copies each access's admin flag into the customer database's own
	/// users table, matching users by login. The base GUID can also be read from that database on
	/// request.
	/// </summary>
	public class DatabaseViewModel : EntityDialogViewModelBase<Database>
	{
		public EntityEntryViewModel<Account> AccountEntryViewModel;
		public EntityEntryViewModel<SqlServer> ServerEntryViewModel;
		public EntityEntryViewModel<Product> ProductEntryViewModel;

		public DatabaseViewModel(
			IEntityUoWBuilder uowBuilder,
			IUnitOfWorkFactory unitOfWorkFactory,
			UnitOfWorkProvider unitOfWorkProvider,
			INavigationManager navigation,
		    ILifetimeScope autofacScope,
		    DatabaseRepository databaseRepository,
			IValidator validator = null
		) : base(uowBuilder, unitOfWorkFactory, navigation, validator, unitOfWorkProvider)
		{
			var entryBuilder = new CommonEEVMBuilderFactory<Database>(this, Entity, UoW, navigation)
			{
				AutofacScope = autofacScope,
			};

			// The sub-view models are resolved with this instance passed in, so they share this
			// dialog's entity and unit of work and are not given a new dialog.
			DatabaseAccessViewModel = autofacScope.Resolve<DatabaseAccessViewModel>(new TypedParameter(typeof(DatabaseViewModel), this));
			DatabaseTokensViewModel = autofacScope.Resolve<DatabaseTokensViewModel>(new TypedParameter(typeof(DatabaseViewModel), this));
			DatabaseParametersViewModel = new DatabaseParametersViewModel(Entity);
			GetGuidFromBaseCommand = new DelegateCommand(GetGuidFromBase);

			AccountEntryViewModel = entryBuilder
				.ForProperty(x => x.Account)
				.MakeByType()
				.Finish();
			ServerEntryViewModel = entryBuilder
				.ForProperty(x => x.Server)
				.MakeByType()
				.Finish();
			ProductEntryViewModel = entryBuilder
				.ForProperty(x => x.Product)
				.MakeByType()
				.Finish();

			Entity.PropertyChanged += Entity_PropertyChanged;

			// The default validation is replaced by one whose context carries the database
			// repository under the key "DatabaseRepository", so entity validation can look it up
			// there.
			Validations.Clear();
			Validations.Add(
				new ValidationRequest(Entity,
					new ValidationContext(
						Entity,
						new Dictionary<object, object>
						{
							{ "DatabaseRepository", databaseRepository }
						})
				)
			);
		}
		#region Поведение полей

		/// <summary>
		/// Raises change notices for the computed properties that depend on each entity flag.
		/// EnableWearLk affects three of them, because stock availability and personal data also
		/// depend on it.
		/// </summary>
		void Entity_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if(e.PropertyName == nameof(Entity.Product))
				OnPropertyChanged(nameof(VisibleWorkwearFeatures));
			if(e.PropertyName == nameof(Entity.EnableWearLk))
			{
				OnPropertyChanged(nameof(SensitiveWearLkFunc));
				OnPropertyChanged(nameof(SensitiveStockAvailability));
				OnPropertyChanged(nameof(SensitivePersonalDataFunc));
			}
			if(e.PropertyName == nameof(Entity.EnablePostomats)) {
				OnPropertyChanged(nameof(SensitivePostamatFunc));
				OnPropertyChanged(nameof(SensitivePersonalDataFunc));
			}
			if(e.PropertyName == nameof(Entity.EnableSizeEditing))
				OnPropertyChanged(nameof(SensitiveSizeEditingFunc));
			if(e.PropertyName == nameof(Entity.EnableStockAvailability))
				OnPropertyChanged(nameof(SensitiveStockAvailability));
		}

		/// <summary>
		/// Workwear options show only when the product's InternalName is "workwear". A null product
		/// gives false.
		/// </summary>
		public bool VisibleWorkwearFeatures => Entity.Product?.InternalName == "workwear";

		public bool SensitiveWearLkFunc => Entity.EnableWearLk;

		/// <summary>
		/// Stock availability is enabled only when both flags are set. For example, EnableWearLk
		/// being false gives false even if EnableStockAvailability is true.
		/// </summary>
		public bool SensitiveStockAvailability => Entity.EnableWearLk && Entity.EnableStockAvailability;

		public bool SensitivePostamatFunc => Entity.EnablePostomats;

		public bool SensitiveSizeEditingFunc => Entity.EnableSizeEditing;

		/// <summary>
		/// Personal-data options are enabled when either the wear feature or the postamat feature
		/// is on.
		/// </summary>
		public bool SensitivePersonalDataFunc => Entity.EnableWearLk || Entity.EnablePostomats;
		#endregion

		/// <summary>
		/// Reads the BaseGuid value from the customer database's parameters table. A missing or
		/// blank value clears BaseGuid, and a malformed value makes Guid.Parse throw, which is not
		/// caught here.
		/// </summary>
		public void GetGuidFromBase()
		{
			using (MySqlConnection conn = new MySqlConnection(Entity.ServiceConnectionStringBuilder.ConnectionString))
			{
				string sql = "SELECT base_parameters.str_value FROM base_parameters WHERE base_parameters.name = \"BaseGuid\"";
				string guid = conn.ExecuteScalar<string>(sql);

				if(String.IsNullOrWhiteSpace(guid))
					Entity.BaseGuid = null;
				else
					Entity.BaseGuid = Guid.Parse(guid);
			}
		}

		public DatabaseAccessViewModel DatabaseAccessViewModel { get; private set; }
		public DatabaseTokensViewModel DatabaseTokensViewModel { get; private set; }
		public DatabaseParametersViewModel DatabaseParametersViewModel { get; }
		public DelegateCommand GetGuidFromBaseCommand { get; }

		/// <summary>
		/// The save result is returned whether or not the admin sync succeeds; the sync runs only
		/// when base.Save succeeds.
		/// </summary>
		public override bool Save()
		{
			// The admin sync runs only after a successful save, because it compares against the
			// saved access list.
			var result = base.Save();
			if(result)
				TrySyncAdmins();
			return result;
		}

		void TrySyncAdmins()
		{
			try
			{
				using(MySqlConnection conn = new MySqlConnection(Entity.ServiceConnectionStringBuilder.ConnectionString)) {
					List<UserBase> changedAdmins = new List<UserBase>();

					// All users of the customer database are loaded, and only those linked to an
					// access are compared.
					var sql = "SELECT id AS Id, name as Name, login AS Login, admin as IsAdmin, deactivated as Deactivated FROM users";
					var customerUsers = conn.Query<UserBase>(sql);

					foreach(var customerUser in customerUsers)
					{
						// Users with no access record in this database, or with no login, are left
						// unchanged.
						var cloudUser = Entity.Accesses.FirstOrDefault(x => customerUser.Login != null && x.User.Login?.ToLower() == customerUser.Login.ToLower());

						if(cloudUser == null)
							continue;
						if(cloudUser.IsAdmin == customerUser.IsAdmin)
							continue;
						
						// Each changed user object is updated in memory, so the batch below writes
						// the access's flag.
						customerUser.IsAdmin = cloudUser.IsAdmin;
						changedAdmins.Add(customerUser);
					}

					if(changedAdmins.Any()) {
						sql = "UPDATE `users` SET `admin` = @IsAdmin WHERE id = @Id;";
						// Dapper runs the statement once for each item in the list, so a single
						// call updates every changed user.
						conn.Execute(sql, changedAdmins);
					}
				}
			}
			catch(Exception e)
			{
				// Errors are logged as warnings and not rethrown, so the save result stays as
				// base.Save returned it.
				logger.Warn(e, "Не удалось обновить права внутри пользовательской базы.");
			}
		}

		static Logger logger = LogManager.GetCurrentClassLogger();
	}
}
