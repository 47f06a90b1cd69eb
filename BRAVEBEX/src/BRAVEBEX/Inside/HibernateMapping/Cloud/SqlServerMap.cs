/*
 * Maps SqlServer to sql_servers with a native id, the address, the service user and password, and
 * a text comment column.
 */
using FluentNHibernate.Mapping;
using BRAVEBEX.Inside.Domain.Cloud;

namespace BRAVEBEX.Inside.HibernateMapping.Cloud
{
	public class SqlServerMap : ClassMap<SqlServer>
	{
		public SqlServerMap()
		{
			Table("sql_servers");
			Id(x => x.Id).Column("id").GeneratedBy.Native();
			Map(x => x.ServerAddress).Column("server_address");
			Map(x => x.ServiceUser).Column("service_user");
			Map(x => x.ServicePassword).Column("service_password");
			Map(x => x.Comment).Column("comment").CustomSqlType("text");
		}
	}
}
