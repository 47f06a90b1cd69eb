/*
 * One submission attached to a BugReport through RootReport. It carries the sender's name and
 * e-mail, a text, a database name and the log content, and its setters notify through SetField
 * like the parent's.
 */
using System;
using System.ComponentModel.DataAnnotations;
using QS.DomainModel.Entity;

namespace BRAVEBEX.Inside.Domain.Bug
{
	[Appellative(
		NominativePlural = "отчеты об ошибках",
		Nominative = "отчет об ошибке",
		Gender = GrammaticalGender.Neuter)]
	public class BugReportMessage : PropertyChangedBase, IDomainObject
	{
		public virtual int Id { get; set; }

        DateTime created;

		[Display(Name = "Создана")]
		public virtual DateTime Created {
			get => created;
			set => SetField(ref created, value, () => Created);
		}

		/// <summary>
		/// This reference is what fills bug_reports_id, because the parent's Messages collection is
		/// mapped as inverse. A message added to Messages without RootReport set is not linked.
		/// </summary>
		BugReport rootReport;

		[Display(Name = "Родительский отчет")]
		public virtual BugReport RootReport {
			get => rootReport;
			set => SetField(ref rootReport, value, () => RootReport);
		}

		string userName;

		[Display(Name = "Имя пользователя")]
		public virtual string UserName {
			get => userName;
			set => SetField(ref userName, value, () => UserName);
		}

		string email;

		[Display(Name = "E-mail")]
		public virtual string Email {
			get => email;
			set => SetField(ref email, value, () => Email);
		}

		string description;

		[Display(Name = "Описание")]
		public virtual string Description {
			get => description;
			set => SetField(ref description, value, () => Description);
		}

		string dataBase;

		[Display(Name = "База данных")]
		public virtual string DataBase {
			get => dataBase;
			set => SetField(ref dataBase, value, () => DataBase);
		}

		/// <summary>
		/// Mapped as a lazy property, so the log text is fetched only when this getter is first
		/// read.
		/// </summary>
		string logContent;

		[Display(Name = "Содержимое лога")]
		public virtual string LogContent {
			get => logContent;
			set => SetField(ref logContent, value, () => LogContent);
		}

		/// <summary>
		/// Neither part is checked. A null UserName or Email leaves an empty gap in the text.
		/// </summary>
		public virtual string Title => $"Отчет об ошибке от {UserName} {Email}";
	}
}
