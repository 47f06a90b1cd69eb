/*
 * At start-up, compares the program version with the database version stored under the name
 * version in base_parameters, then asks the update service for a newer program release. Both
 * versions are padded to four parts before comparing. An older database only warns and the check
 * goes on; a newer database asks whether to update the program and stops there, skipping the
 * release check. A missing or unparsable database version is logged and the release check still
 * runs. An unreachable update service is logged and ends the check quietly.
 */
using System;
using System.Net;
using Dapper;
using MySqlConnector;
using NLog;
using QS.Dialog;
using QS.Updater;
using QS.Updater.App.Views;
using QS.Utilities;

namespace BRAVEBEX.Project.Versioning
{
	/// <summary>
	/// Start-up check of versions: the program against the database version in base_parameters, then the update
	/// service for a newer program on the channel of the settings.
	/// </summary>
	public class VersionCheckerService
	{
		static readonly Logger logger = LogManager.GetCurrentClassLogger();
		readonly IApplicationInfo applicationInfo;
		readonly MySqlConnection connection;
		readonly IInteractiveService interactive;
		readonly IAppUpdater appUpdater;
		readonly UpdateServiceClient updateService;

		public VersionCheckerService(IApplicationInfo applicationInfo, MySqlConnection connection, IInteractiveService interactive,
			IAppUpdater appUpdater, UpdateServiceClient updateService)
		{
			this.applicationInfo = applicationInfo;
			this.connection = connection;
			this.interactive = interactive;
			this.appUpdater = appUpdater;
			this.updateService = updateService;
		}

		public void RunUpdate()
		{
			var programVersion = Full(applicationInfo.Version);
			var baseVersionText = connection.QueryFirstOrDefault<string>("SELECT str_value FROM base_parameters WHERE name = @name", new { name = "version" });
			if(Version.TryParse(baseVersionText, out var baseVersion)) {
				baseVersion = Full(baseVersion);
				if(baseVersion < programVersion)
					interactive.ShowMessage(ImportanceLevel.Warning,
						$"База данных имеет версию {VersionHelper.VersionToShortString(baseVersion)}, а программа — {VersionHelper.VersionToShortString(programVersion)}. "
						+ "Базу данных нужно обновить до версии программы.", "Требуется обновление базы данных");
				if(baseVersion > programVersion) {
					if(interactive.Question($"База данных имеет версию {VersionHelper.VersionToShortString(baseVersion)}, новее программы ({VersionHelper.VersionToShortString(programVersion)}). "
						+ "Обновите программу. Проверить обновление сейчас?", "Требуется обновление программы"))
						CheckProgramUpdate();
					return;
				}
			}
			else
				logger.Warn($"В base_parameters нет версии базы данных (получено «{baseVersionText}»).");

			UpdateInfo update;
			try {
				update = updateService.CheckForUpdate(applicationInfo.ProductName, applicationInfo.Version);
			}
			catch(WebException e) {
				logger.Warn(e, "Сервис обновлений недоступен.");
				return;
			}
			// Null means no newer release for this product and version.
			if(update == null)
				return;
			var view = new NewVersionView(applicationInfo, update);
			view.Run();
			view.Destroy();
		}

		void CheckProgramUpdate()
		{
			try {
				appUpdater.CheckUpdate();
				appUpdater.RunUpdate();
			}
			catch(WebException e) {
				logger.Warn(e, "Сервис обновлений недоступен.");
				interactive.ShowMessage(ImportanceLevel.Error, $"Сервис обновлений недоступен: {e.Message}", "Проверка обновлений");
			}
		}

		static Version Full(Version version) => new Version(version.Major, version.Minor, Math.Max(version.Build, 0), Math.Max(version.Revision, 0));
	}
}
