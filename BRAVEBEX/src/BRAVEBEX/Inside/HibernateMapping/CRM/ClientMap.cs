/*
 * Maps Client to the clients table. The serial number list is inverse and has no cascade, so
 * serial numbers are saved separately and their client_id comes from SerialNumber.Client.
 */
using FluentNHibernate.Mapping;
using BRAVEBEX.Inside.Domain.CRM;

namespace BRAVEBEX.Inside.HibernateMapping.CRM
{
	public class ClientMap : ClassMap<Client>
	{
		public ClientMap()
		{
			Table("clients");
			Id(x => x.Id).Column("id").GeneratedBy.Native();
			Map(x => x.Name).Column("name");
			Map(x => x.City).Column("city");
			Map(x => x.Email).Column("email");
			Map(x => x.EmailNotification).Column("email_notification");
			Map(x => x.Comments).Column("comments").CustomSqlType("text");
			HasMany(x => x.SerialNumbers).KeyColumn("client_id").Inverse();
		}
	}
}
