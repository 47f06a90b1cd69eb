/*
 * One session of a cloud user under an account against a database, with a start time, an optional
 * end time and a closed flag. It is an entity that raises change notifications through SetField.
 */
using System;
using System.ComponentModel.DataAnnotations;
using QS.DomainModel.Entity;

namespace BRAVEBEX.Inside.Domain.Cloud
{
	[Appellative(
		Gender = GrammaticalGender.Feminine,
		NominativePlural = "сессии пользователей",
		Nominative = "сессия пользователя"
		)]
	public class CloudSession : PropertyChangedBase, IDomainObject
	{
		public virtual int Id { get; set; }

		Account account;

		[Display(Name = "Учетная запись")]
		public virtual Account Account {
			get => account;
			set => SetField(ref account, value, () => Account);
		}

		CloudUser user;

		[Display(Name = "Пользователь")]
		public virtual CloudUser User {
			get => user;
			set => SetField(ref user, value, () => User);
		}

		Database database;

		[Display(Name = "База данных")]
		public virtual Database Database {
			get => database;
			set => SetField(ref database, value, () => Database);
		}

		DateTime startTime;

		[Display(Name = "Начало")]
		public virtual DateTime StartTime {
			get => startTime;
			set => SetField(ref startTime, value, () => StartTime);
		}

		/// <summary>
		/// Nullable, while StartTime is not; a new session's StartTime stays DateTime.MinValue
		/// until it is set.
		/// </summary>
		DateTime? endTime;

		[Display(Name = "Окончание")]
		public virtual DateTime? EndTime {
			get => endTime;
			set => SetField(ref endTime, value, () => EndTime);
		}

		bool closed;

		[Display(Name = "Закрыта")]
		public virtual bool Closed {
			get => closed;
			set => SetField(ref closed, value, () => Closed);
		}

		/// <summary>
		/// Includes Id, which stays 0 until set, and tolerates a null User.
		/// </summary>
		public virtual string Title => $"Сессия №{Id} {User?.Login}";
	}
}
