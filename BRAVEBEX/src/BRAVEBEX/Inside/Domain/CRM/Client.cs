/*
 * A CRM client entity: name, city, contact and notification e-mails, comments and its list of
 * serial numbers. Each property raises change notifications through SetField for bound views, and
 * members are virtual so NHibernate can proxy them.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using QS.DomainModel.Entity;

namespace BRAVEBEX.Inside.Domain.CRM
{
	[Appellative(
		Gender = GrammaticalGender.Masculine,
		NominativePlural = "клиенты",
		Nominative = "клиент"
		)]
	public class Client : PropertyChangedBase, IDomainObject
	{
		public virtual int Id { get; set; }

		string name;

		[Display(Name = "Название")]
		public virtual string Name {
			get => name;
			set => SetField(ref name, value, () => Name);
		}

		string city;

		[Display(Name = "Город")]
		public virtual string City {
			get => city;
			set => SetField(ref city, value, () => City);
		}

		string email;

		[Display(Name = "E-mail")]
		public virtual string Email {
			get => email;
			set => SetField(ref email, value, () => Email);
		}

		string emailNotification;

		[Display(Name = "E-mail для уведомлений")]
		public virtual string EmailNotification {
			get => emailNotification;
			set => SetField(ref emailNotification, value, () => EmailNotification);
		}

		string comments;

		[Display(Name = "Комментарий")]
		public virtual string Comments {
			get => comments;
			set => SetField(ref comments, value, () => Comments);
		}

		/// <summary>
		/// Starts as an empty list so a new client can take serial numbers before it is saved.
		/// Replacing the whole list raises one change for the property.
		/// </summary>
		IList<SerialNumber> serialNumbers = new List<SerialNumber>();

		[Display(Name = "Серийные номера")]
		public virtual IList<SerialNumber> SerialNumbers {
			get => serialNumbers;
			set => SetField(ref serialNumbers, value, () => SerialNumbers);
		}

		public virtual string Title => Name;
	}
}
