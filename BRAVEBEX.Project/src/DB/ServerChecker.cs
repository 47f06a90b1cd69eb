/*
 * Reads the server version and the session sql_mode in one query and shows a warning for each of
 * two problems. One is a version below the minimum for its kind, chosen by whether the version
 * text contains MariaDB. The other is ONLY_FULL_GROUP_BY in sql_mode. The connection is opened if
 * needed and left open.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using Dapper;
using MySqlConnector;
using QS.Dialog;

namespace BRAVEBEX.Project.DB
{
	/// <summary>Checks that the database server is recent enough and runs without ONLY_FULL_GROUP_BY, which the program's grouped queries break on (MySQL error 1055).</summary>
	public static class ServerChecker
	{
		static readonly Version MinMariaDb = new Version(10, 3);
		static readonly Version MinMySql = new Version(5, 7);

		public static void Check(MySqlConnection connection, IInteractiveMessage interactive)
		{
			if(connection.State != ConnectionState.Open)
				connection.Open();
			var server = connection.QuerySingle<(string Version, string SqlMode)>("SELECT VERSION(), @@SESSION.sql_mode");
			var isMariaDb = server.Version.IndexOf("MariaDB", StringComparison.OrdinalIgnoreCase) >= 0;
			var minVersion = isMariaDb ? MinMariaDb : MinMySql;
			// Only the leading major.minor is kept, so a MySQL server reporting 8.0.36 compares as
			// 8.0 against the 5.7 minimum.
			var version = new Version(Regex.Match(server.Version, @"^\d+\.\d+").Value);
			if(version < minVersion)
				interactive.ShowMessage(ImportanceLevel.Warning,
					$"Сервер базы данных {(isMariaDb ? "MariaDB" : "MySQL")} версии {server.Version} устарел. Программе нужна версия не ниже {minVersion}.",
					"Устаревший сервер базы данных");
			if(server.SqlMode.Contains("ONLY_FULL_GROUP_BY"))
				interactive.ShowMessage(ImportanceLevel.Warning,
					"На сервере базы данных в sql_mode включён режим ONLY_FULL_GROUP_BY, с которым часть журналов не работает (ошибка MySQL 1055). "
					+ "Попросите администратора убрать его из sql_mode сервера.",
					"Неверная настройка сервера");
		}
	}
}
