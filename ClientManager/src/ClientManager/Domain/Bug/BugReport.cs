/*
 * Defines a bug report entity and the status values it can take. Each report holds a product,
 * edition and version string with its stack trace, reporter addresses, occurrence count and
 * internal notes. Every persisted field sits behind a virtual property whose setter goes through
 * SetField, so changes flow through PropertyChangedBase. Attached messages hang off Messages, and
 * Title combines the identifying fields for display.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using QS.DomainModel.Entity;

namespace ClientManager.Domain.Bug
{
	/// <summary>
	/// Status is persisted through the status column in BugReportMap; the Display names are the
	/// labels attached to each value.
	/// </summary>
	public enum BugStatus
	{
		[Display(Name="Новый")]
		New,
		[Display(Name="В работе")]
		InWork,
		[Display(Name="Требуется уточнение")]
		NeedInfo,
		[Display(Name="Отменен")]
		Rejected,
		[Display(Name="Известная")]
		Known,
		[Display(Name="Отложен")]
		Later,
		[Display(Name="Не воспроизвели")]
		Unreproducable,
		[Display(Name="Исправлено")]
		Done,
	}

	[Appellative (NominativePlural = "ошибки",
		Nominative = "ошибка", Gender = GrammaticalGender.Feminine)]
	public class BugReport : PropertyChangedBase, IDomainObject
	{
		#region Свойства
		public virtual int Id { get; set; }

		DateTime created;
		[Display (Name = "Создана")]
		public virtual DateTime Created {
			get { return created; }
			set { SetField (ref created, value, () => Created); }
		}

		DateTime lastUpdate;
		[Display (Name = "Последнее изменение")]
		public virtual DateTime LastUpdate {
			get { return lastUpdate; }
			set { SetField (ref lastUpdate, value, () => LastUpdate); }
		}

		string product;
		[Display (Name = "Продукт")]
		public virtual string Product {
			get { return product; }
			set { SetField (ref product, value, () => Product); }
		}

		string edition;
		[Display (Name = "Редакция")]
		public virtual string Edition {
			get { return edition; }
			set { SetField (ref edition, value, () => Edition); }
		}

		BugStatus status;
		[Display (Name = "Категория")]
		public virtual BugStatus Status {
			get { return status; }
			set { SetField (ref status, value, () => Status); }
		}

		string versionString;
		[Display (Name = "Строка версии")]
		public virtual string VersionString {
			get { return versionString; }
			set { SetField (ref versionString, value, () => VersionString); }
		}

		string stackTrace;
		[Display (Name = "Stack trace")]
		public virtual string StackTrace {
			get { return stackTrace; }
			set { SetField (ref stackTrace, value, () => StackTrace); }
		}

		/// <summary>
		/// One string for all reporter addresses, mapped to the email column and separate from the
		/// Email kept on each message.
		/// </summary>
		string reportersEmails;
		[Display (Name = "Адреса")]
		public virtual string ReportersEmails {
			get { return reportersEmails; }
			set { SetField (ref reportersEmails, value, () => ReportersEmails); }
		}

		string description;
		[Display (Name = "Описание")]
		public virtual string Description {
			get { return description; }
			set { SetField (ref description, value, () => Description); }
		}

		int count;
		[Display (Name = "Количество обращений")]
		public virtual int Count {
			get { return count; }
			set { SetField (ref count, value, () => Count); }
		}

		string comments;
		[Display (Name = "Внутренний комментарий")]
		public virtual string Comments {
			get { return comments; }
			set { SetField (ref comments, value, () => Comments); }
		}

		/// <summary>
		/// The constructor does not create this list, so it stays null on a new report until one is
		/// assigned. The mapping makes this the inverse side, so a message is linked only through
		/// its own RootReport.
		/// </summary>
		IList<BugReportMessage> messages;
		[Display (Name = "Сообщения")]
		public virtual IList<BugReportMessage> Messages {
			get { return messages; }
			set { SetField (ref messages, value, () => Messages); }
		}
		#endregion
		public virtual string Title {
			get {
				// For Id 7, Product "A", Edition "B" and VersionString "2.1" this yields "Ошибка
				// №7 - A B v.2.1"; null parts format as empty text.
				return String.Format ("Ошибка №{0} - {1} {2} v.{3}", Id, Product, Edition, VersionString);
			}
		}

		#region Constructors
		public BugReport ()
		{
		}
		#endregion
	}
}
