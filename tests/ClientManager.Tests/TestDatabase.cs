/*
 * Builds a MySQL test database and an Autofac container over it. Connection settings come from
 * environment variables with local defaults. CreateSchema drops and recreates the database from
 * schema.sql. Create then registers the NHibernate mappings and configuration in a service
 * collection and hands that collection to Autofac.
 */
using System;
using System.IO;
using Autofac;
using Autofac.Extensions.DependencyInjection;
using BRAVEBEX.Inside.Domain.Cloud;
using BRAVEBEX.Project.DB;
using BRAVEBEX.Project.HibernateMapping;
using FluentNHibernate.Conventions;
using Microsoft.Extensions.DependencyInjection;
using MySqlConnector;
using NUnit.Framework;
using QS.Extensions.Observable.Collections.List;

namespace ClientManager.Tests
{
	class TestDatabaseSettings : IDatabaseConnectionSettings
	{
		/// <summary>
		/// Each setting reads its environment variable on every access, and an unset variable falls
		/// back to the literal. The port is fixed and not read from the environment.
		/// </summary>
		public string ServerName => Environment.GetEnvironmentVariable("CM_DB_HOST") ?? "127.0.0.1";
		public uint Port => 3306;
		public string DatabaseName => Environment.GetEnvironmentVariable("CM_TEST_DB") ?? "clientmanager_test";
		public string UserName => Environment.GetEnvironmentVariable("CM_DB_USER") ?? "cm";
		public string Password => Environment.GetEnvironmentVariable("CM_DB_PASSWORD") ?? "cm";
	}

	/// <summary>Creates a fresh database from schema.sql and the startup container the way the program builds it.</summary>
	static class TestDatabase
	{
		public static IContainer Create()
		{
			var settings = new TestDatabaseSettings();
			CreateSchema(settings, settings.DatabaseName);

			var services = new ServiceCollection()
				.AddMappingAssemblies(typeof(UserBaseMap).Assembly, typeof(Account).Assembly)
				.AddSingleton<IDatabaseConnectionSettings>(settings)
				.AddDatabaseConnectionString()
				.AddSqlConfiguration()
				.AddSingleton<IConvention, ObservableListConvention>()
				.AddNHibernateConfiguration();
			var builder = new ContainerBuilder();
			builder.Populate(services);
			return builder.Build();
		}

		/// <summary>Drops and creates the named database from schema.sql.</summary>
		public static void CreateSchema(IDatabaseConnectionSettings settings, string database)
		{
			var server = new MySqlConnectionStringBuilder {
				Server = settings.ServerName, Port = settings.Port, UserID = settings.UserName, Password = settings.Password
			};
			using(var connection = new MySqlConnection(server.ConnectionString)) {
				connection.Open();
				// Doubling backticks keeps a name such as a`b inside the quoted identifier as
				// `a``b`, so the name cannot end the identifier early.
				var name = database.Replace("`", "``");
				var command = connection.CreateCommand();
				// USE switches the session to the new database, so the tables in schema.sql, read
				// from the test output folder, are created there in the same batch.
				command.CommandText = $"DROP DATABASE IF EXISTS `{name}`; CREATE DATABASE `{name}` CHARACTER SET utf8mb4; USE `{name}`;\n"
					+ File.ReadAllText(Path.Combine(TestContext.CurrentContext.TestDirectory, "schema.sql"));
				command.ExecuteNonQuery();
			}
		}
	}
}
