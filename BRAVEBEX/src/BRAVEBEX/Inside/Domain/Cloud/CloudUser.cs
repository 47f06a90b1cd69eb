/*
 * A user of the cloud service: name, login, password hash, post, contacts, comment, and flags for
 * account management and multi-IP sessions. It also holds the account and client it belongs to,
 * the last login time and its database accesses. Every property raises change notifications
 * through SetField.
 */
using System;
using System.ComponentModel.DataAnnotations;
using QS.DomainModel.Entity;
using QS.Extensions.Observable.Collections.List;
using BRAVEBEX.Inside.Domain.CRM;

namespace BRAVEBEX.Inside.Domain.Cloud
{
	[Appellative(
		Gender = GrammaticalGender.Masculine,
		NominativePlural = "пользователи сервиса",
		Nominative = "пользователь сервиса"
		)]
	public class CloudUser : PropertyChangedBase, IDomainObject
	{
		public virtual int Id { get; set; }

		string name;

		[Display(Name = "Имя")]
		public virtual string Name {
			get => name;
			set => SetField(ref name, value, () => Name);
		}

		string login;

		[Display(Name = "Логин")]
		public virtual string Login {
			get => login;
			set => SetField(ref login, value, () => Login);
		}

		/// <summary>
		/// Stores a hash string; nothing in this class computes or checks it.
		/// </summary>
		string passwordHash;

		[Display(Name = "Хеш пароля")]
		public virtual string PasswordHash {
			get => passwordHash;
			set => SetField(ref passwordHash, value, () => PasswordHash);
		}

		string post;

		[Display(Name = "Должность")]
		public virtual string Post {
			get => post;
			set => SetField(ref post, value, () => Post);
		}

		string phone;

		[Display(Name = "Телефон")]
		public virtual string Phone {
			get => phone;
			set => SetField(ref phone, value, () => Phone);
		}

		string email;

		[Display(Name = "E-mail")]
		public virtual string Email {
			get => email;
			set => SetField(ref email, value, () => Email);
		}

		string comment;

		[Display(Name = "Комментарий")]
		public virtual string Comment {
			get => comment;
			set => SetField(ref comment, value, () => Comment);
		}

		bool isAccountAdmin;

		[Display(Name = "Управление учетной записью")]
		public virtual bool IsAccountAdmin {
			get => isAccountAdmin;
			set => SetField(ref isAccountAdmin, value, () => IsAccountAdmin);
		}

		bool multiIp;

		[Display(Name = "Доступ с нескольких ip за сессию")]
		public virtual bool MultiIp {
			get => multiIp;
			set => SetField(ref multiIp, value, () => MultiIp);
		}

		Account account;

		[Display(Name = "Учетная запись")]
		public virtual Account Account {
			get => account;
			set => SetField(ref account, value, () => Account);
		}

		/// <summary>
		/// A direct Client link, separate from Account's own Client; nothing here keeps the two
		/// equal.
		/// </summary>
		Client client;

		[Display(Name = "Организация")]
		public virtual Client Client {
			get => client;
			set => SetField(ref client, value, () => Client);
		}

		/// <summary>
		/// Nullable, so a user record can exist with no last login recorded.
		/// </summary>
		DateTime? lastLogin;

		[Display(Name = "Последний вход")]
		public virtual DateTime? LastLogin {
			get => lastLogin;
			set => SetField(ref lastLogin, value, () => LastLogin);
		}

		/// <summary>
		/// An observable list, created empty, so views bound to it see accesses added or removed.
		/// The setter notifies only when the whole list is replaced.
		/// </summary>
		IObservableList<BaseAccess> accesses = new ObservableList<BaseAccess>();

		[Display(Name = "Доступ к базам")]
		public virtual IObservableList<BaseAccess> Accesses {
			get => accesses;
			set => SetField(ref accesses, value, () => Accesses);
		}

		public virtual string Title => Name;
	}
}
