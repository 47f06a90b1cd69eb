/*
 * Maps CloudUser to cloud_users with its account and client references, storing Comment as a text
 * column.
 */
using FluentNHibernate.Mapping;
using BRAVEBEX.Inside.Domain.Cloud;

namespace BRAVEBEX.Inside.HibernateMapping.Cloud
{
	public class CloudUserMap : ClassMap<CloudUser>
	{
		public CloudUserMap()
		{
			Table("cloud_users");
			Id(x => x.Id).Column("id").GeneratedBy.Native();
			Map(x => x.Name).Column("name");
			Map(x => x.Login).Column("login");
			Map(x => x.PasswordHash).Column("password_hash");
			Map(x => x.Post).Column("post");
			Map(x => x.Phone).Column("phone");
			Map(x => x.Email).Column("email");
			Map(x => x.Comment).Column("comment").CustomSqlType("text");
			Map(x => x.IsAccountAdmin).Column("is_account_admin");
			Map(x => x.MultiIp).Column("multi_ip");
			Map(x => x.LastLogin).Column("last_login");
			References(x => x.Account).Column("account_id");
			References(x => x.Client).Column("client_id");
			// Inverse with delete-orphan cascade: saving or deleting a user cascades to its access
			// rows, and removing an access from the list deletes that row. DatabaseMap cascades
			// the same rows from the database side.
			HasMany(x => x.Accesses).KeyColumn("user_id").Inverse().Cascade.AllDeleteOrphan();
		}
	}
}
