/*
 * Grants a cloud user access to one database, with admin and read-only flags. It is an entity
 * whose properties raise change notifications through SetField.
 */
using System.ComponentModel.DataAnnotations;
using QS.DomainModel.Entity;

namespace BRAVEBEX.Inside.Domain.Cloud
{
	[Appellative(
		Gender = GrammaticalGender.Masculine,
		NominativePlural = "доступы к базам",
		Nominative = "доступ к базе"
		)]
	public class BaseAccess : PropertyChangedBase, IDomainObject
	{
		public virtual int Id { get; set; }

		Database database;

		[Display(Name = "База данных")]
		public virtual Database Database {
			get => database;
			set => SetField(ref database, value, () => Database);
		}

		CloudUser user;

		[Display(Name = "Пользователь")]
		public virtual CloudUser User {
			get => user;
			set => SetField(ref user, value, () => User);
		}

		bool isAdmin;

		[Display(Name = "Администратор")]
		public virtual bool IsAdmin {
			get => isAdmin;
			set => SetField(ref isAdmin, value, () => IsAdmin);
		}

		bool isReadOnly;

		[Display(Name = "Только чтение")]
		public virtual bool IsReadOnly {
			get => isReadOnly;
			set => SetField(ref isReadOnly, value, () => IsReadOnly);
		}

		/// <summary>
		/// Uses null-conditional access, so an access missing its user or its database still has a
		/// title, with those parts empty.
		/// </summary>
		public virtual string Title => $"Доступ {User?.Login} к базе {Database?.Title}";
	}
}
