// Stand-in for the QS framework's client of the update service (no registry serves it).
using System;
using System.Net;
using System.Text;
using Autofac;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using QS.Configuration;

namespace QS.Updater
{
	public class UpdateInfo
	{
		public string Version { get; set; }
		public string Comment { get; set; }
		public DateTime? Date { get; set; }
	}

	/// <summary>Asks the update service (setting "Services:Url", path "updates/check") for the newest version above the given one
	/// on the channel of the setting "Updater:Channel" (ordinal, 0 when absent).</summary>
	public class UpdateServiceClient
	{
		readonly IChangeableConfiguration configuration;

		public UpdateServiceClient(IChangeableConfiguration configuration)
		{
			this.configuration = configuration;
		}

		/// <summary>Null when there is no newer version.</summary>
		public UpdateInfo CheckForUpdate(string productName, Version version)
		{
			int.TryParse(configuration["Updater:Channel"], out var channel);
			var request = new JObject {
				["product"] = productName,
				["channel"] = channel,
				["version"] = version.ToString(),
			};
			using(var web = new WebClient { Encoding = Encoding.UTF8 }) {
				web.Headers[HttpRequestHeader.ContentType] = "application/json";
				var answer = web.UploadString(new Uri(new Uri(configuration["Services:Url"]), "updates/check"), request.ToString());
				var update = JsonConvert.DeserializeObject<UpdateInfo>(answer);
				return update?.Version == null ? null : update;
			}
		}
	}

	public class UpdaterDesktopAutofacModule : Module
	{
		protected override void Load(ContainerBuilder builder)
		{
			builder.RegisterType<UpdateServiceClient>().AsSelf();
		}
	}
}
