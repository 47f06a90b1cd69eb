// Stand-in for the vendor's cloud session, update and error-report services: plain HTTP with JSON on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Dapper;
using MySqlConnector;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Services
{
	class VersionRow
	{
		public uint Major { get; set; }
		public uint Minor { get; set; }
		public uint Build { get; set; }
		public uint Revision { get; set; }
		public string Comment { get; set; }
		public DateTime? ReleaseDate { get; set; }
	}

	class ReportRow
	{
		public int Id { get; set; }
		public string Email { get; set; }
	}

	static class Program
	{
		static readonly TimeSpan AliveTimeout = TimeSpan.FromSeconds(30);
		static readonly Dictionary<string, (string Login, DateTime LastAlive)> sessions = new Dictionary<string, (string Login, DateTime LastAlive)>();
		static string connectionString;

		/// <summary>Arguments: the port, then the connection string of the program's database.</summary>
		static int Main(string[] args)
		{
			if(args.Length != 2) {
				Console.Error.WriteLine("Usage: Services.exe PORT \"CONNECTION STRING\"");
				return 1;
			}
			connectionString = args[1];
			var listener = new HttpListener();
			listener.Prefixes.Add($"http://127.0.0.1:{int.Parse(args[0])}/");
			listener.Start();
			Console.WriteLine($"Listening on {listener.Prefixes.First()}");
			while(true) {
				var context = listener.GetContext();
				try {
					Handle(context);
				}
				catch(Exception e) when(e is ArgumentException || e is FormatException || e is JsonException) {
					Answer(context, 400, new JObject { ["error"] = e.Message });
				}
				catch(Exception e) {
					Console.Error.WriteLine(e);
					Answer(context, 500, new JObject { ["error"] = e.Message });
				}
			}
		}

		static void Handle(HttpListenerContext context)
		{
			var request = context.Request;
			var route = request.HttpMethod + " " + request.Url.AbsolutePath.TrimEnd('/');
			switch(route) {
				case "POST /cloud/keep-alive":
					Answer(context, 200, KeepAlive(ReadJson(request)));
					break;
				case "GET /cloud/alive":
					Answer(context, 200, Alive(request.QueryString["sessionId"]));
					break;
				case "POST /updates/check":
					Answer(context, 200, CheckUpdate(ReadJson(request), request.RemoteEndPoint.Address.ToString()));
					break;
				case "POST /error-report":
					Answer(context, 200, StoreReport(ReadJson(request)));
					break;
				default:
					Answer(context, 404, new JObject { ["error"] = $"Нет обработчика для {route}" });
					break;
			}
		}

		static JObject KeepAlive(JObject message)
		{
			var sessionId = (string)message["sessionId"] ?? throw new ArgumentException("sessionId не указан");
			lock(sessions)
				sessions[sessionId] = ((string)message["login"], DateTime.UtcNow);
			return Alive(sessionId);
		}

		static JObject Alive(string sessionId)
		{
			(string Login, DateTime LastAlive) session = default;
			bool known;
			lock(sessions)
				known = sessionId != null && sessions.TryGetValue(sessionId, out session);
			return new JObject {
				["sessionId"] = sessionId,
				["login"] = known ? session.Login : null,
				["lastAlive"] = known ? session.LastAlive : (DateTime?)null,
				["alive"] = known && DateTime.UtcNow - session.LastAlive <= AliveTimeout,
			};
		}

		/// <summary>Answers the newest enabled version of the product for all editions above the client's one, on the same channel.</summary>
		static JObject CheckUpdate(JObject query, string clientIp)
		{
			var version = Version.Parse((string)query["version"]);
			using(var connection = new MySqlConnection(connectionString)) {
				var productId = ProductId(connection, (string)query["product"]);
				var newest = connection.QueryFirstOrDefault<VersionRow>(
					"SELECT version_major AS Major, version_minor AS Minor, version_build AS Build, version_revision AS Revision, comment AS Comment, release_date AS ReleaseDate FROM product_versions " +
					"WHERE product_id = @productId AND channel = @channel AND NOT disabled " +
					"AND (modification IS NULL OR modification = '') " +
					"AND (version_major, version_minor, version_build, version_revision) > (@major, @minor, @build, @revision) " +
					"ORDER BY version_major DESC, version_minor DESC, version_build DESC, version_revision DESC LIMIT 1",
					new {
						productId,
						channel = (int)query["channel"],
						major = version.Major,
						minor = version.Minor,
						build = Math.Max(version.Build, 0),
						revision = Math.Max(version.Revision, 0),
					});
				var newVersion = newest == null ? null : $"{newest.Major}.{newest.Minor}.{newest.Build}.{newest.Revision}";
				connection.Execute(
					"INSERT INTO update_statistics (date, product_id, client_version, client_ip, new_version) " +
					"VALUES (@date, @productId, @clientVersion, @clientIp, @newVersion)",
					new {
						date = DateTime.UtcNow,
						productId,
						clientVersion = version.ToString(),
						clientIp,
						newVersion,
					});
				return new JObject {
					["version"] = newVersion,
					["comment"] = newest?.Comment,
					["date"] = newest?.ReleaseDate,
				};
			}
		}

		/// <summary>One bug_reports row per product, version and stack trace (a repeat counts up and adds the e-mail); one bug_reports_messages row per report sent.</summary>
		static JObject StoreReport(JObject report)
		{
			var now = DateTime.Now;
			var email = (string)report["email"];
			using(var connection = new MySqlConnection(connectionString)) {
				connection.Open();
				using(var transaction = connection.BeginTransaction()) {
					var productId = ProductId(connection, (string)report["product"], transaction);
					var fields = new { productId, version = (string)report["version"], stackTrace = (string)report["stackTrace"] };
					var existing = connection.QueryFirstOrDefault<ReportRow>(
						"SELECT id AS Id, email AS Email FROM bug_reports WHERE product_id = @productId AND version = @version AND stack_trace = @stackTrace FOR UPDATE",
						fields, transaction);
					int reportId;
					if(existing == null) {
						reportId = connection.ExecuteScalar<int>(
							"INSERT INTO bug_reports (created, last_update, product_id, version, stack_trace, description, email, count, status) " +
							"VALUES (@now, @now, @productId, @version, @stackTrace, @description, @email, 1, 'New'); SELECT LAST_INSERT_ID();",
							new { fields.productId, fields.version, fields.stackTrace, now, description = (string)report["description"], email }, transaction);
					}
					else {
						reportId = existing.Id;
						var emails = (existing.Email ?? "").Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
						if(!string.IsNullOrWhiteSpace(email) && !emails.Contains(email.Trim(), StringComparer.OrdinalIgnoreCase))
							emails.Add(email.Trim());
						connection.Execute("UPDATE bug_reports SET count = count + 1, last_update = @now, email = @emails WHERE id = @reportId",
							new { now, emails = string.Join(", ", emails), reportId }, transaction);
					}
					var messageId = connection.ExecuteScalar<int>(
						"INSERT INTO bug_reports_messages (bug_reports_id, created, email, user_name, messages, db_name, log_file) " +
						"VALUES (@reportId, @now, @email, @userName, @description, @database, @log); SELECT LAST_INSERT_ID();",
						new {
							reportId,
							now,
							email,
							userName = (string)report["userName"],
							description = (string)report["description"],
							database = (string)report["database"],
							log = (string)report["log"],
						}, transaction);
					transaction.Commit();
					return new JObject { ["reportId"] = reportId, ["messageId"] = messageId };
				}
			}
		}

		static int ProductId(MySqlConnection connection, string internalName, MySqlTransaction transaction = null)
			=> connection.QueryFirstOrDefault<int?>("SELECT id FROM products WHERE internal_name = @internalName", new { internalName }, transaction)
				?? throw new ArgumentException($"Продукт «{internalName}» не найден");

		static JObject ReadJson(HttpListenerRequest request)
		{
			using(var reader = new StreamReader(request.InputStream, Encoding.UTF8))
				return JObject.Parse(reader.ReadToEnd());
		}

		static void Answer(HttpListenerContext context, int status, JObject body)
		{
			var bytes = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
			context.Response.StatusCode = status;
			context.Response.ContentType = "application/json; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}
}
