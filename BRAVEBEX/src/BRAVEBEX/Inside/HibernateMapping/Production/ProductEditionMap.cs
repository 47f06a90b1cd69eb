/*
 * Maps ProductEdition to product_editions. Its product_id reference is the column that the inverse
 * Editions list in ProductMap relies on.
 */
using FluentNHibernate.Mapping;
using BRAVEBEX.Inside.Domain.Production;

namespace BRAVEBEX.Inside.HibernateMapping.Production
{
	public class ProductEditionMap : ClassMap<ProductEdition>
	{
		public ProductEditionMap()
		{
			Table("product_editions");
			Id(x => x.Id).Column("id").GeneratedBy.Native();
			References(x => x.Product).Column("product_id");
			Map(x => x.CodeNumber).Column("code_number");
			Map(x => x.Name).Column("name");
		}
	}
}
