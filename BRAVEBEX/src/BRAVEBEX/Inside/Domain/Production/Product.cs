/*
 * A product with its display name, internal name, a Telegram target for notifications and its
 * editions. ProductMap stores it in products and cascades saves and orphan deletes to the
 * editions.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using QS.DomainModel.Entity;

namespace BRAVEBEX.Inside.Domain.Production
{
	[Appellative(
		Gender = GrammaticalGender.Masculine,
		NominativePlural = "продукты",
		Nominative = "продукт"
		)]
	public class Product : PropertyChangedBase, IDomainObject
	{
		public virtual int Id { get; set; }

		string name;

		[Display(Name = "Название")]
		public virtual string Name {
			get => name;
			set => SetField(ref name, value, () => Name);
		}

		string internalName;

		[Display(Name = "Внутреннее имя")]
		public virtual string InternalName {
			get => internalName;
			set => SetField(ref internalName, value, () => InternalName);
		}

		string telegramForNotify;

		[Display(Name = "Telegram для уведомлений")]
		public virtual string TelegramForNotify {
			get => telegramForNotify;
			set => SetField(ref telegramForNotify, value, () => TelegramForNotify);
		}

		/// <summary>
		/// Starts empty, so a new product has no null collection. Each edition must also have its
		/// Product set, because the mapping makes the edition's product_id the side that gets
		/// written.
		/// </summary>
		IList<ProductEdition> editions = new List<ProductEdition>();

		[Display(Name = "Редакции")]
		public virtual IList<ProductEdition> Editions {
			get => editions;
			set => SetField(ref editions, value, () => Editions);
		}

		public virtual string Title => Name;
	}
}
