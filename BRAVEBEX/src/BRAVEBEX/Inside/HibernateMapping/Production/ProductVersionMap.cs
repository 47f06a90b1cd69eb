/*
 * Maps ProductVersion to product_versions, with a product_id reference and one column per version
 * part.
 */
using FluentNHibernate.Mapping;
using BRAVEBEX.Inside.Domain.Production;

namespace BRAVEBEX.Inside.HibernateMapping.Production
{
	public class ProductVersionMap : ClassMap<ProductVersion>
	{
		public ProductVersionMap()
		{
			Table("product_versions");
			Id(x => x.Id).Column("id").GeneratedBy.Native();
			References(x => x.Product).Column("product_id");
			Map(x => x.VersionMajor).Column("version_major");
			Map(x => x.VersionMinor).Column("version_minor");
			Map(x => x.VersionBuild).Column("version_build");
			Map(x => x.VersionRevision).Column("version_revision");
			// CustomType<int> stores the channel enum as its integer value, so renumbering
			// UpdateChannel members changes the meaning of stored rows.
			Map(x => x.Channel).Column("channel").CustomType<int>();
			Map(x => x.Modification).Column("modification");
			Map(x => x.ReleaseDate).Column("release_date");
			Map(x => x.Comment).Column("comment").CustomSqlType("text");
			Map(x => x.Disabled).Column("disabled");
		}
	}
}
