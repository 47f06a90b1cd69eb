/*
 * A program user as an entity: name, login, an admin flag and a deactivated flag. Each property
 * raises change notifications through SetField so bound views update, and members are virtual so
 * NHibernate can proxy them. Title shows the name.
 */
using System.ComponentModel.DataAnnotations;
using QS.DomainModel.Entity;

namespace BRAVEBEX.Project.Domain
{
	[Appellative(
		Gender = GrammaticalGender.Masculine,
		NominativePlural = "пользователи",
		Nominative = "пользователь"
		)]
	public class UserBase : PropertyChangedBase, IDomainObject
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

		bool isAdmin;

		[Display(Name = "Администратор")]
		public virtual bool IsAdmin {
			get => isAdmin;
			set => SetField(ref isAdmin, value, () => IsAdmin);
		}

		bool deactivated;

		[Display(Name = "Отключен")]
		public virtual bool Deactivated {
			get => deactivated;
			set => SetField(ref deactivated, value, () => Deactivated);
		}

		public virtual string Title => Name;
	}
}
