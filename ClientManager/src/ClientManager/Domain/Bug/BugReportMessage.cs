/*
 * Holds one incoming message that belongs to a bug report: the sender's name and address, their
 * text, a database name and log contents. RootReport points back at the owning BugReport. That
 * reference is what ties the message row to the report, since the report's collection is mapped as
 * inverse.
 */
using System;
using System.ComponentModel.DataAnnotations;
using QS.DomainModel.Entity;

namespace ClientManager.Domain.Bug
{
	[Appellative (NominativePlural = "отчеты об ошибках",
		Nominative = "отчет об ошибке", Gender = GrammaticalGender.Neuter)]
	public class BugReportMessage : PropertyChangedBase, IDomainObject
	{
		#region Свойства
		public virtual int Id { get; set; }

		DateTime created;
		[Display (Name = "Создана")]
		public virtual DateTime Created {
			get { return created; }
			set { SetField (ref created, value, () => Created); }
		}

		/// <summary>
		/// Set this when adding a message to BugReport.Messages; otherwise its bug_reports_id
		/// column is saved empty.
		/// </summary>
		BugReport rootReport;
		[Display (Name = "Родительский отчет")]
		public virtual BugReport RootReport {
			get { return rootReport; }
			set { SetField (ref rootReport, value, () => RootReport); }
		}

		string userName;
		[Display (Name = "Имя пользователя")]
		public virtual string UserName {
			get { return userName; }
			set { SetField (ref userName, value, () => UserName); }
		}

		string email;
		[Display (Name = "E-mail")]
		public virtual string Email {
			get { return email; }
			set { SetField (ref email, value, () => Email); }
		}


		string description;
		[Display (Name = "Описание")]
		public virtual string Description {
			get { return description; }
			set { SetField (ref description, value, () => Description); }
		}

		string dataBase;
		[Display (Name = "База данных")]
		public virtual string DataBase {
			get { return dataBase; }
			set { SetField (ref dataBase, value, () => DataBase); }
		}

		string logContent;
		[Display (Name = "Содержимое лога")]
		public virtual string LogContent {
			get { return logContent; }
			set { SetField (ref logContent, value, () => LogContent); }
		}
		#endregion

		public virtual string Title {
			get {
				// Plain concatenation, so a null UserName or Email becomes empty text; UserName
				// "user1" with no Email gives a title ending in "user1 ".
				return "Отчет об ошибке от " + UserName + " " + Email; 
			}
		}

		#region Constructors
		public BugReportMessage() 
		{
		}
		#endregion
	}
}
