/*
 * Extension methods that add this program's registrations to an IServiceCollection: one registers
 * the given connection settings as a singleton, along with mapping assemblies, an observable-list
 * convention and database, GUI and desktop services; the other adds GUI object validation.
 */
using FluentNHibernate.Conventions;
using Microsoft.Extensions.DependencyInjection;
using BRAVEBEX.Inside.Domain.Cloud;
using BRAVEBEX.Project.Core;
using BRAVEBEX.Project.DB;
using BRAVEBEX.Project.GtkSharp;
using BRAVEBEX.Project.HibernateMapping;

namespace ClientManager
{
	static class DependencyInjection
	{
		public static IServiceCollection AddStartupConfig(this IServiceCollection services, IDatabaseConnectionSettings settings)
		{
			// Each call returns the same collection, so the chain runs in order, and the settings
			// singleton is registered before the connection-string and SQL steps that follow it.
			return services.AddMappingAssemblies(
					typeof(UserBaseMap).Assembly,
					typeof(Account).Assembly
				)
				.AddSingleton<IDatabaseConnectionSettings>(settings)
				.AddDatabaseConnectionString()
				.AddSqlConfiguration()
				.AddSingleton<IConvention, QS.Extensions.Observable.Collections.List.ObservableListConvention>()
				.AddNHibernateConfiguration()
				.AddGuiInteractive()
				.AddDesktop();
		}

		public static IServiceCollection AddGtkClassConfig(this IServiceCollection services)
		{
			return services.AddObjectValidatorWithGui();
		}
	}
}
