/*
 * One logged update check from a client: when it came, which product and edition, its serial
 * number, client version and IP, and the version offered back. UpdateRequestMap stores it in
 * update_statistics, and deleting its Product deletes it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using QS.DomainModel.Entity;

namespace BRAVEBEX.Inside.Domain.Production
{
	[Appellative(
		NominativePlural = "запросы обновлений", 
		Nominative = "запрос обновления",
		Gender = GrammaticalGender.Masculine
		)]
	public class UpdateRequest : PropertyChangedBase, IDomainObject
	{
		public virtual int Id { get; set; }

		DateTime time;

		/// <summary>
		/// The setter stores any DateTime as given and converts nothing, so callers must pass UTC
		/// for the label to hold.
		/// </summary>
		[Display(Name = "Время запроса в UTC")]
		public virtual DateTime Time {
			get => time;
			set => SetField(ref time, value, () => Time);
		}

		Product product;

		[Display(Name = "Продукт")]
		public virtual Product Product {
			get => product;
			set => SetField(ref product, value, () => Product);
		}

		/// <summary>
		/// Persisted in the edition column, not a column named after this property.
		/// </summary>
		string modification;

		[Display(Name = "Модификация")]
		public virtual string Modification {
			get => modification;
			set => SetField(ref modification, value, () => Modification);
		}

		string serial;

		[Display(Name = "Серийный номер")]
		public virtual string Serial {
			get => serial;
			set => SetField(ref serial, value, () => Serial);
		}

		string clientVersion;
		[Display(Name = "Версия клиента")]
		public virtual string ClientVersion {
			get => clientVersion;
			set => SetField(ref clientVersion, value, () => ClientVersion);
		}


		string clientIp;

		[Display(Name = "IP клиента")]
		public virtual string ClientIp {
			get => clientIp;
			set => SetField(ref clientIp, value, () => ClientIp);
		}

		string newVersion;

		[Display(Name = "Доступная версия")]
		public virtual string NewVersion {
			get => newVersion;
			set => SetField(ref newVersion, value, () => NewVersion);
		}

		/// <summary>
		/// Formats Time with DateTime's default ToString for the current culture, and needs Product
		/// set because InternalName is read from it.
		/// </summary>
		public virtual string Title => $"{Time} {Product.InternalName} {Modification} от клиента {ClientVersion}";
	}
}
