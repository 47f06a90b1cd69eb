/*
 * Describes a MySQL server that hosts cloud databases: its address, plus the service login and
 * password that Database.ServiceConnectionStringBuilder puts into connection strings. SqlServerMap
 * persists it to the sql_servers table.
 */
using System.ComponentModel.DataAnnotations;
using QS.DomainModel.Entity;

namespace BRAVEBEX.Inside.Domain.Cloud
{
	[Appellative(
		Gender = GrammaticalGender.Masculine,
		NominativePlural = "серверы",
		Nominative = "сервер"
		)]
	public class SqlServer : PropertyChangedBase, IDomainObject
	{
		public virtual int Id { get; set; }

		string serverAddress;

		[Display(Name = "Адрес")]
		public virtual string ServerAddress {
			get => serverAddress;
			set => SetField(ref serverAddress, value, () => ServerAddress);
		}

		string serviceUser;

		[Display(Name = "Служебный пользователь")]
		public virtual string ServiceUser {
			get => serviceUser;
			set => SetField(ref serviceUser, value, () => ServiceUser);
		}

		string servicePassword;

		[Display(Name = "Пароль служебного пользователя")]
		public virtual string ServicePassword {
			get => servicePassword;
			set => SetField(ref servicePassword, value, () => ServicePassword);
		}

		string comment;

		[Display(Name = "Комментарий")]
		public virtual string Comment {
			get => comment;
			set => SetField(ref comment, value, () => Comment);
		}

		public virtual string Title => $"Сервер {ServerAddress}";
	}
}
