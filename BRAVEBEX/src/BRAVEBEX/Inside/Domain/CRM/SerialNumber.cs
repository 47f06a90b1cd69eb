/*
 * A serial number issued to a client, with an instance number, an end date for updates, a recall
 * flag, a comment and notification settings. Its properties raise change notifications through
 * SetField.
 */
using System;
using System.ComponentModel.DataAnnotations;
using QS.DomainModel.Entity;

namespace BRAVEBEX.Inside.Domain.CRM
{
	[Appellative(
		Gender = GrammaticalGender.Masculine,
		NominativePlural = "серийные номера",
		Nominative = "серийный номер"
		)]
	public class SerialNumber : PropertyChangedBase, IDomainObject
	{
		public virtual int Id { get; set; }

		string number;

		[Display(Name = "Серийный номер")]
		public virtual string Number {
			get => number;
			set => SetField(ref number, value, () => Number);
		}

		Client client;

		[Display(Name = "Клиент")]
		public virtual Client Client {
			get => client;
			set => SetField(ref client, value, () => Client);
		}

		/// <summary>
		/// A byte, so the instance number ranges from 0 to 255.
		/// </summary>
		byte instance;

		[Display(Name = "Номер экземпляра")]
		public virtual byte Instance {
			get => instance;
			set => SetField(ref instance, value, () => Instance);
		}

		/// <summary>
		/// Nullable, so a serial number can carry no end date for updates.
		/// </summary>
		DateTime? activeUntil;

		[Display(Name = "Обновления до")]
		public virtual DateTime? ActiveUntil {
			get => activeUntil;
			set => SetField(ref activeUntil, value, () => ActiveUntil);
		}

		bool recall;

		[Display(Name = "Отозван")]
		public virtual bool Recall {
			get => recall;
			set => SetField(ref recall, value, () => Recall);
		}

		string comment;

		[Display(Name = "Комментарий")]
		public virtual string Comment {
			get => comment;
			set => SetField(ref comment, value, () => Comment);
		}

		bool isNotify;

		[Display(Name = "Уведомлять об окончании")]
		public virtual bool IsNotify {
			get => isNotify;
			set => SetField(ref isNotify, value, () => IsNotify);
		}

		/// <summary>
		/// Not range-checked here: zero or negative values are stored as given.
		/// </summary>
		int notifyByDays;

		[Display(Name = "Уведомлять за (дней)")]
		public virtual int NotifyByDays {
			get => notifyByDays;
			set => SetField(ref notifyByDays, value, () => NotifyByDays);
		}

		/// <summary>
		/// Embeds Number, so a null number gives the label followed by an empty part.
		/// </summary>
		public virtual string Title => $"Серийный номер {Number}";
	}
}
