/*
 * Maps BaseAccess to base_access. Each row links a database through base_id and a user through
 * user_id, the columns that the inverse lists in DatabaseMap and CloudUserMap read.
 */
using FluentNHibernate.Mapping;
using BRAVEBEX.Inside.Domain.Cloud;

namespace BRAVEBEX.Inside.HibernateMapping.Cloud
{
	public class BaseAccessMap : ClassMap<BaseAccess>
	{
		public BaseAccessMap()
		{
			Table("base_access");
			Id(x => x.Id).Column("id").GeneratedBy.Native();
			References(x => x.Database).Column("base_id");
			References(x => x.User).Column("user_id");
			Map(x => x.IsAdmin).Column("is_admin");
			Map(x => x.IsReadOnly).Column("is_read_only");
		}
	}
}
