/*
 * Registers with the QS deletion framework the entity types that can be deleted and what happens
 * to the rows that reference them. A delete dependence deletes the referencing objects as well. A
 * clear dependence keeps them and only nulls their reference. ConfigureDeletion must run before
 * any deletion relies on these rules, and it logs once before and once after registering.
 */
using NLog;
using QS.Deletion;
using BRAVEBEX.Inside.Domain.Bug;
using BRAVEBEX.Inside.Domain.CRM;
using BRAVEBEX.Inside.Domain.Cloud;
using BRAVEBEX.Inside.Domain.Production;
using BRAVEBEX.Inside.Domain.Usage;
using BRAVEBEX.Project.Domain;

namespace BRAVEBEX.Inside
{
	public static class Configure
	{
	    private static Logger logger = LogManager.GetCurrentClassLogger();
		public static void ConfigureDeletion()
		{
		    logger.Info("Настройка параметров удаления...");

			// Deleting an Account deletes its cloud users and databases. Its cloud sessions are
			// kept, with their account reference cleared.
			DeleteConfig.AddHibernateDeleteInfo<Account>()
				.AddDeleteDependence<CloudUser>(x => x.Account)
				.AddDeleteDependence<Database>(x => x.Account)
				.AddClearDependence<CloudSession>(x => x.Account);

			DeleteConfig.AddHibernateDeleteInfo<ApiToken>();

			DeleteConfig.AddHibernateDeleteInfo<CloudUser>()
				.AddDeleteDependence<BaseAccess>(x => x.User)
				.AddClearDependence<CloudSession>(x => x.User);

			// Deleting a Database deletes its access rows and API tokens. Sessions that used it
			// are kept, with the reference cleared.
			DeleteConfig.AddHibernateDeleteInfo<Database>()
				.AddDeleteDependence<BaseAccess>(x => x.Database)
				.AddDeleteDependence<ApiToken>(x => x.Database)
				.AddClearDependence<CloudSession>(x => x.Database);

			DeleteConfig.AddHibernateDeleteInfo<BaseAccess>();

			DeleteConfig.AddHibernateDeleteInfo<SqlServer>()
				.AddDeleteDependence<Database>(x => x.Server);

			DeleteConfig.AddHibernateDeleteInfo<CloudSession>();

			// Deleting a Product removes every Database, edition, version, update request and bug
			// report tied to it, and through BugReport also those reports' messages.
			DeleteConfig.AddHibernateDeleteInfo<Product>()
				.AddDeleteDependence<Database>(x => x.Product)
				.AddDeleteDependence<ProductEdition>(x => x.Product)
				.AddDeleteDependence<ProductVersion>(x => x.Product)
				.AddDeleteDependence<UpdateRequest>(x => x.Product)
				.AddDeleteDependence<BugReport>(x => x.Product);
			DeleteConfig.AddHibernateDeleteInfo<ProductVersion>();
			DeleteConfig.AddHibernateDeleteInfo<ProductEdition>();
			DeleteConfig.AddHibernateDeleteInfo<UpdateRequest>();

			// The rules chain. Deleting a Client deletes its Accounts, which deletes their
			// Databases, which deletes their BaseAccess rows and tokens. Cloud users pointing at
			// the client are kept, with Client cleared.
			DeleteConfig.AddHibernateDeleteInfo<Client>()
				.AddClearDependence<CloudUser>(x => x.Client)
				.AddDeleteDependence<Account>(x => x.Client)
				.AddDeleteDependence<SerialNumber>(x => x.Client);
			DeleteConfig.AddHibernateDeleteInfo<SerialNumber>();

			//Отчеты о ошибкам
			DeleteConfig.AddHibernateDeleteInfo<BugReport>()
				.AddDeleteDependence<BugReportMessage>(x => x.RootReport);
			DeleteConfig.AddHibernateDeleteInfo<BugReportMessage>();

			DeleteConfig.AddHibernateDeleteInfo<Telemetry>();

			// Types registered without dependences, such as this one, are deleted alone and
			// nothing else is touched.
			DeleteConfig.AddHibernateDeleteInfo<UserBase>();
		    logger.Info("Ок");
		}
	}
}
