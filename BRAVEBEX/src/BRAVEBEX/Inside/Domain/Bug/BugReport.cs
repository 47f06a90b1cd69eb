/*
 * Persistent error report that groups the individual submissions of one fault for a Product. Each
 * setter goes through PropertyChangedBase.SetField, which stores the value and raises a change
 * notification for bound views. Members are virtual so NHibernate can build lazy-loading proxies.
 * BugReportMap persists the report together with its Messages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using QS.DomainModel.Entity;
using BRAVEBEX.Inside.Domain.Production;

namespace BRAVEBEX.Inside.Domain.Bug
{
	[Appellative(
		NominativePlural = "ошибки",
		Nominative = "ошибка",
		Gender = GrammaticalGender.Feminine)]
	public class BugReport : PropertyChangedBase, IDomainObject
	{
		 public virtual int Id { get; set; }

		DateTime created;

		[Display(Name = "Создана")]
		public virtual DateTime Created {
			get => created;
			set => SetField(ref created, value, () => Created);
		}

		DateTime lastUpdate;

		[Display(Name = "Последнее изменение")]
		public virtual DateTime LastUpdate {
			get => lastUpdate;
			set => SetField(ref lastUpdate, value, () => LastUpdate);
		}

		Product product;

		[Display(Name = "Продукт")]
		public virtual Product Product {
			get => product;
			set => SetField(ref product, value, () => Product);
		}

		string edition;

		[Display(Name = "Редакция")]
		public virtual string Edition {
			get => edition;
			set => SetField(ref edition, value, () => Edition);
		}

		/// <summary>
		/// Status has no initializer, so a new report starts at BugStatus.New, the enum's zero
		/// value.
		/// </summary>
		BugStatus status;

		[Display(Name = "Категория")]
		public virtual BugStatus Status {
			get => status;
			set => SetField(ref status, value, () => Status);
		}

		string versionString;

		[Display(Name = "Строка версии")]
		public virtual string VersionString {
			get => versionString;
			set => SetField(ref versionString, value, () => VersionString);
		}

		string stackTrace;

		[Display(Name = "Stack trace")]
		public virtual string StackTrace {
			get => stackTrace;
			set => SetField(ref stackTrace, value, () => StackTrace);
		}

		/// <summary>
		/// One plain string, not a list; any joining of several addresses is left to the caller.
		/// </summary>
		string reportersEmails;

		[Display(Name = "Адреса")]
		public virtual string ReportersEmails {
			get => reportersEmails;
			set => SetField(ref reportersEmails, value, () => ReportersEmails);
		}

		string description;

		[Display(Name = "Описание")]
		public virtual string Description {
			get => description;
			set => SetField(ref description, value, () => Description);
		}

		/// <summary>
		/// A stored number that nothing in this class updates. Adding a message to Messages does
		/// not change it.
		/// </summary>
		int count;

		[Display(Name = "Количество обращений")]
		public virtual int Count {
			get => count;
			set => SetField(ref count, value, () => Count);
		}

		string comments;

		[Display(Name = "Внутренний комментарий")]
		public virtual string Comments {
			get => comments;
			set => SetField(ref comments, value, () => Comments);
		}

		string fixedInVersion;

		[Display(Name = "Исправлено в версии")]
		public virtual string FixedInVersion {
			get => fixedInVersion;
			set => SetField(ref fixedInVersion, value, () => FixedInVersion);
		}

		/// <summary>
		/// Null on a new object until assigned. When loaded, NHibernate fills it lazily and
		/// cascades saves and deletes to the messages.
		/// </summary>
		IList<BugReportMessage> messages;

		[Display(Name = "Сообщения")]
		public virtual IList<BugReportMessage> Messages {
			get => messages;
			set => SetField(ref messages, value, () => Messages);
		}

		/// <summary>
		/// Product must be set before Title is read, because InternalName is taken from it. For
		/// example, Id 5, Edition "Pro" and VersionString "1.2" give "Ошибка №5 -
		/// &lt;InternalName&gt; Pro v.1.2".
		/// </summary>
		public virtual string Title => $"Ошибка №{Id} - {Product.InternalName} {Edition} v.{VersionString}";
	}
}
