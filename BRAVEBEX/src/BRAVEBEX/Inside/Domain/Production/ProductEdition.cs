/*
 * One named edition of a product, identified within it by a one-byte code number.
 * ProductEditionMap stores it in product_editions with a product_id reference back to its Product.
 */
using System.ComponentModel.DataAnnotations;
using QS.DomainModel.Entity;

namespace BRAVEBEX.Inside.Domain.Production
{
	[Appellative(
		Gender = GrammaticalGender.Feminine,
		NominativePlural = "редакции продукта",
		Nominative = "редакция продукта"
		)]
	public class ProductEdition : PropertyChangedBase, IDomainObject
	{
		public virtual int Id { get; set; }

		Product product;

		[Display(Name = "Продукт")]
		public virtual Product Product {
			get => product;
			set => SetField(ref product, value, () => Product);
		}

		/// <summary>
		/// Being a byte, the code ranges from 0 to 255.
		/// </summary>
		byte codeNumber;

		[Display(Name = "Код редакции")]
		public virtual byte CodeNumber {
			get => codeNumber;
			set => SetField(ref codeNumber, value, () => CodeNumber);
		}

		string name;

		[Display(Name = "Название")]
		public virtual string Name {
			get => name;
			set => SetField(ref name, value, () => Name);
		}

		public virtual string Title => Name;
	}
}
