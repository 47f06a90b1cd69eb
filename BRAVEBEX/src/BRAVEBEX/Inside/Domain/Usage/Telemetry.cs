/*
 * Usage statistics from one installation: product, version, OS, IP address, last update time and a
 * JSON counter string. CounterDic parses that string into name-to-count pairs on first read and
 * keeps the result.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using QS.DomainModel.Entity;

namespace BRAVEBEX.Inside.Domain.Usage
{
	[Appellative(NominativePlural = "телеметрия",
		Gender = GrammaticalGender.Feminine)]
	public class Telemetry : PropertyChangedBase, IDomainObject
	{
		public virtual int Id { get; set; }

		string product;

		public virtual string Product {
			get => product;
			set => SetField(ref product, value);
		}

		string version;

		public virtual string Version {
			get => version;
			set => SetField(ref version, value);
		}

		DateTime lastUpdate;

		public virtual DateTime LastUpdate {
			get => lastUpdate;
			set => SetField(ref lastUpdate, value, () => LastUpdate);
		}

		string ipAddress;

		public virtual string IpAddress {
			get => ipAddress;
			set => SetField(ref ipAddress, value, () => IpAddress);
		}
		string os;

		public virtual string OS {
			get => os;
			set => SetField(ref os, value);
		}

		/// <summary>
		/// Raw JSON object text such as {"open":3}. It is the only counter data that TelemetryMap
		/// persists.
		/// </summary>
		string counter;

		public virtual string Counter {
			get => counter;
			set => SetField(ref counter, value, () => Counter);
		}
		Dictionary<string, int> counterDic;

		/// <summary>
		/// Parsed once and cached. Later assignments to Counter are not seen, and edits to the
		/// returned dictionary are never written back to Counter. For example, Counter {"open":3}
		/// yields a dictionary with "open" = 3.
		/// </summary>
		public virtual Dictionary<string, int> CounterDic => counterDic ?? (counterDic = JsonConvert.DeserializeObject<Dictionary<string, int>>(Counter));

		public virtual string Title => Product + " IP:" + IpAddress;
	}
}
