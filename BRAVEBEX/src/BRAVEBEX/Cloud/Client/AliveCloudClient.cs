/*
 * Keeps the cloud session alive from a background task. Every ten seconds it posts a JSON body
 * with the session id and login to cloud/keep-alive under the Services:Url setting. Any failure,
 * including a non-success status, is logged, and the loop tries again after the next delay.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using NLog;
using QS.Configuration;

namespace BRAVEBEX.Cloud.Client
{
	/// <summary>Keeps this run's cloud session alive: posts the session id and login to {Services:Url}cloud/keep-alive every few seconds.</summary>
	public class AliveCloudClient
	{
		static readonly Logger logger = LogManager.GetCurrentClassLogger();
		static readonly TimeSpan Interval = TimeSpan.FromSeconds(10);
		readonly string login;
		readonly string sessionId;
		readonly IChangeableConfiguration configuration;

		public AliveCloudClient(string login, string sessionId, IChangeableConfiguration configuration)
		{
			this.login = login;
			this.sessionId = sessionId;
			this.configuration = configuration;
		}

		public void KeepAlive()
		{
			Task.Run(Loop);
		}

		async Task Loop()
		{
			var message = new JObject { ["sessionId"] = sessionId, ["login"] = login }.ToString();
			using(var http = new HttpClient()) {
				while(true) {
					try {
						// The URL is rebuilt on each pass, so a changed Services:Url applies
						// without a restart. The base URL should end with a slash, or Uri replaces
						// its last segment.
						var url = new Uri(new Uri(configuration["Services:Url"]), "cloud/keep-alive");
						using(var answer = await http.PostAsync(url, new StringContent(message, Encoding.UTF8, "application/json")))
							answer.EnsureSuccessStatusCode();
					}
					catch(Exception e) {
						logger.Warn(e, "Не удалось подтвердить облачную сессию, повторим позже.");
					}
					await Task.Delay(Interval);
				}
			}
		}
	}
}
