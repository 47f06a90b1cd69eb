/*
 * Stores an API access token string bound to one Database. ApiTokenMap saves it to api_tokens, and
 * deleting its Database deletes it.
 */
using System.ComponentModel.DataAnnotations;
using QS.DomainModel.Entity;

namespace BRAVEBEX.Inside.Domain.Cloud
{
	[Appellative(
		Gender = GrammaticalGender.Masculine,
		NominativePlural = "токены доступа к api",
		Nominative = "токен доступа к api"
		)]
	public class ApiToken : PropertyChangedBase, IDomainObject
	{
		public virtual int Id { get; set; }

		Database database;

		[Display(Name = "База данных")]
		public virtual Database Database {
			get => database;
			set => SetField(ref database, value, () => Database);
		}

		string token;

		[Display(Name = "Токен")]
		public virtual string Token {
			get => token;
			set => SetField(ref token, value, () => Token);
		}

		/// <summary>
		/// Shows the whole token text, so anywhere Title is displayed or logged exposes the token.
		/// </summary>
		public virtual string Title => $"Токен API:{Token}";
	}
}
