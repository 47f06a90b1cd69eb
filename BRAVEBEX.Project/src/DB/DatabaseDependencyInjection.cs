/*
 * Registers the database stack as a chain of singletons. The connection settings become a
 * MySqlConnector connection string builder, which feeds a Fluent NHibernate MySQL configurer. That
 * configurer, with the registered mapping assemblies and conventions, builds an NHibernate
 * configuration, then a session factory, then the unit-of-work factory. Each factory lambda
 * resolves the previous link only when first requested, so the order of these calls does not
 * matter, but an IDatabaseConnectionSettings must be registered before the first resolve.
 */
using System.Linq;
using System.Reflection;
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using FluentNHibernate.Conventions;
using Microsoft.Extensions.DependencyInjection;
using MySqlConnector;
using NHibernate;
using NHibernate.Dialect;
using NHibernate.Driver.MySqlConnector;
using QS.DomainModel.UoW;

namespace BRAVEBEX.Project.DB
{
	public static class DatabaseDependencyInjection
	{
		/// <summary>
		/// Each assembly is registered as its own Assembly singleton, and
		/// AddNHibernateConfiguration reads them all back with GetServices. Calling this twice adds
		/// assemblies rather than replacing them.
		/// </summary>
		public static IServiceCollection AddMappingAssemblies(this IServiceCollection services, params Assembly[] assemblies)
		{
			foreach(var assembly in assemblies)
				services.AddSingleton(assembly);
			return services;
		}

		public static IServiceCollection AddDatabaseConnectionString(this IServiceCollection services)
		{
			return services.AddSingleton(provider => {
				var settings = provider.GetRequiredService<IDatabaseConnectionSettings>();
				return new MySqlConnectionStringBuilder {
					Server = settings.ServerName,
					Port = settings.Port,
					Database = settings.DatabaseName,
					UserID = settings.UserName,
					Password = settings.Password
				};
			});
		}

		public static IServiceCollection AddSqlConfiguration(this IServiceCollection services)
		{
			return services.AddSingleton<IPersistenceConfigurer>(provider => MySQLConfiguration.Standard
				.Dialect<MySQL57Dialect>()
				.Driver<MySqlConnectorDriver>()
				.ConnectionString(provider.GetRequiredService<MySqlConnectionStringBuilder>().ConnectionString));
		}

		public static IServiceCollection AddNHibernateConfiguration(this IServiceCollection services)
		{
			return services
				.AddSingleton(provider => Fluently.Configure()
					.Database(provider.GetRequiredService<IPersistenceConfigurer>())
					.Mappings(m => {
						// Mappings are taken from every registered Assembly, and the conventions
						// from every registered IConvention.
						foreach(var assembly in provider.GetServices<Assembly>())
							m.FluentMappings.AddFromAssembly(assembly);
						m.FluentMappings.Conventions.Add(provider.GetServices<IConvention>().ToArray());
					})
					.BuildConfiguration())
				.AddSingleton(provider => provider.GetRequiredService<NHibernate.Cfg.Configuration>().BuildSessionFactory())
				.AddSingleton<IUnitOfWorkFactory>(provider => new DefaultUnitOfWorkFactory(provider.GetRequiredService<ISessionFactory>()));
		}

		public static IServiceCollection AddDatabaseSettings(this IServiceCollection services, IDatabaseConnectionSettings settings)
		{
			// Transient: every resolve creates a new MySqlConnection from the registered builder's
			// connection string, not yet opened.
			return services.AddTransient(provider => new MySqlConnection(provider.GetRequiredService<MySqlConnectionStringBuilder>().ConnectionString));
		}
	}
}
