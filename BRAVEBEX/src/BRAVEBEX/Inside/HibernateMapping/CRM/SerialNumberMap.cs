/*
 * Maps SerialNumber to serial_numbers. Its Client reference writes the client_id column that the
 * inverse collection in ClientMap reads, and Comment is stored as a text column.
 */
using FluentNHibernate.Mapping;
using BRAVEBEX.Inside.Domain.CRM;

namespace BRAVEBEX.Inside.HibernateMapping.CRM
{
	public class SerialNumberMap : ClassMap<SerialNumber>
	{
		public SerialNumberMap()
		{
			Table("serial_numbers");
			Id(x => x.Id).Column("id").GeneratedBy.Native();
			Map(x => x.Number).Column("number");
			References(x => x.Client).Column("client_id");
			Map(x => x.Instance).Column("instance");
			Map(x => x.ActiveUntil).Column("active_until");
			Map(x => x.Recall).Column("recall");
			Map(x => x.Comment).Column("comment").CustomSqlType("text");
			Map(x => x.IsNotify).Column("notify");
			Map(x => x.NotifyByDays).Column("notify_by_days");
		}
	}
}
