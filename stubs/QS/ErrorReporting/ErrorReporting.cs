// Stand-in for the QS framework's error reporting services (no registry serves it).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;
using NLog;
using NLog.Targets;
using QS.Configuration;
using QS.Updater;

namespace QS.ErrorReporting
{
	public interface IErrorHandler
	{
		/// <summary>True when the handler recognised the exception and told the user.</summary>
		bool Take(Exception exception);
	}

	public interface IErrorReportingSettings
	{
		bool RequestEmail { get; }
		bool SendAutomatically { get; }
		bool RequestDescription { get; }
		int LogRowCount { get; }
	}

	public class ErrorReportingSettings : IErrorReportingSettings
	{
		/// <param name="sendAutomatically">The report goes out even when the user closes the dialog without "Отправить".</param>
		/// <param name="logRowCount">How many last lines of the log go with the report.</param>
		public ErrorReportingSettings(bool requestEmail, bool sendAutomatically, bool requestDescription, int logRowCount)
		{
			RequestEmail = requestEmail;
			SendAutomatically = sendAutomatically;
			RequestDescription = requestDescription;
			LogRowCount = logRowCount;
		}

		public bool RequestEmail { get; }
		public bool SendAutomatically { get; }
		public bool RequestDescription { get; }
		public int LogRowCount { get; }
	}

	public interface ILogService
	{
		/// <summary>The last rowCount lines of the log file; null when there is none.</summary>
		string GetLog(int rowCount);
	}

	/// <summary>Reads the file of the first NLog file target.</summary>
	public class LogService : ILogService
	{
		public string GetLog(int rowCount)
		{
			var target = LogManager.Configuration?.AllTargets.OfType<FileTarget>().FirstOrDefault();
			if(target == null)
				return null;
			LogManager.Flush();
			var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, target.FileName.Render(LogEventInfo.CreateNullEvent()));
			if(!File.Exists(path))
				return null;
			var lines = new Queue<string>();
			using(var reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))) {
				string line;
				while((line = reader.ReadLine()) != null) {
					lines.Enqueue(line);
					if(lines.Count > rowCount)
						lines.Dequeue();
				}
			}
			return string.Join(Environment.NewLine, lines);
		}
	}

	public interface IErrorReporter
	{
		void SendReport(Exception exception, string email, string description);
	}

	/// <summary>
	/// Posts the report as JSON to "error-report" under the setting "Services:Url"; the user and database
	/// come from the settings "Database:User" and "Database:Name".
	/// </summary>
	public class DesktopErrorReporter : IErrorReporter
	{
		readonly IChangeableConfiguration configuration;
		readonly IApplicationInfo application;
		readonly ILogService logService;
		readonly IErrorReportingSettings settings;

		public DesktopErrorReporter(IChangeableConfiguration configuration, IApplicationInfo application, ILogService logService, IErrorReportingSettings settings)
		{
			this.configuration = configuration;
			this.application = application;
			this.logService = logService;
			this.settings = settings;
		}

		public void SendReport(Exception exception, string email, string description)
		{
			var report = new JObject {
				["product"] = application.ProductName,
				["version"] = application.Version.ToString(),
				["stackTrace"] = exception.ToString(),
				["email"] = email,
				["description"] = description,
				["userName"] = configuration["Database:User"],
				["database"] = configuration["Database:Name"],
				["log"] = logService.GetLog(settings.LogRowCount),
			};
			using(var web = new WebClient { Encoding = Encoding.UTF8 }) {
				web.Headers[HttpRequestHeader.ContentType] = "application/json";
				web.UploadString(new Uri(new Uri(configuration["Services:Url"]), "error-report"), report.ToString());
			}
		}
	}
}
