/*
 * A cloud account entity: login, name, e-mail, the CRM client it belongs to, a paid-until date and
 * a disabled flag. Each property raises change notifications through SetField.
 */
using System;
using System.ComponentModel.DataAnnotations;
using QS.DomainModel.Entity;
using BRAVEBEX.Inside.Domain.CRM;

namespace BRAVEBEX.Inside.Domain.Cloud
{
	[Appellative(
		Gender = GrammaticalGender.Feminine,
		NominativePlural = "учетные записи",
		Nominative = "учетная запись"
		)]
	public class Account : PropertyChangedBase, IDomainObject
	{
		public virtual int Id { get; set; }

		string login;

		[Display(Name = "Логин")]
		public virtual string Login {
			get => login;
			set => SetField(ref login, value, () => Login);
		}

		string name;

		[Display(Name = "Название")]
		public virtual string Name {
			get => name;
			set => SetField(ref name, value, () => Name);
		}

		string email;

		[Display(Name = "E-mail")]
		public virtual string Email {
			get => email;
			set => SetField(ref email, value, () => Email);
		}

		/// <summary>
		/// Links the account to a CRM Client; nothing in this class requires it to be set.
		/// </summary>
		Client client;

		[Display(Name = "Клиент")]
		public virtual Client Client {
			get => client;
			set => SetField(ref client, value, () => Client);
		}

		/// <summary>
		/// Nullable, so an account can have no paid-until date.
		/// </summary>
		DateTime? paidUntil;

		[Display(Name = "Оплачено до")]
		public virtual DateTime? PaidUntil {
			get => paidUntil;
			set => SetField(ref paidUntil, value, () => PaidUntil);
		}

		bool disabled;

		[Display(Name = "Отключена")]
		public virtual bool Disabled {
			get => disabled;
			set => SetField(ref disabled, value, () => Disabled);
		}

		/// <summary>
		/// Built from Login, so a null login gives a title ending in a space.
		/// </summary>
		public virtual string Title => $"Учетная запись {Login}";
	}
}
