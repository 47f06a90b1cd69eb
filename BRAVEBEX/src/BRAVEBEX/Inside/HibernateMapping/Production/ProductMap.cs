/*
 * Maps Product to products. Editions are inverse with delete-orphan cascade, so saving a product
 * saves its editions and removing one from the list deletes it.
 */
using FluentNHibernate.Mapping;
using BRAVEBEX.Inside.Domain.Production;

namespace BRAVEBEX.Inside.HibernateMapping.Production
{
	public class ProductMap : ClassMap<Product>
	{
		public ProductMap()
		{
			Table("products");
			Id(x => x.Id).Column("id").GeneratedBy.Native();
			Map(x => x.Name).Column("name");
			Map(x => x.InternalName).Column("internal_name");
			Map(x => x.TelegramForNotify).Column("telegram_for_notify");
			HasMany(x => x.Editions).KeyColumn("product_id").Inverse().Cascade.AllDeleteOrphan();
		}
	}
}
