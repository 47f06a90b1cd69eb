/*
 * Maps UpdateRequest to update_statistics. Several columns are named differently from their
 * properties (Time to date, Modification to edition, Serial to serial_number), and Product is
 * stored as product_id.
 */
using FluentNHibernate.Mapping;
using BRAVEBEX.Inside.Domain.Production;

namespace ClientManager.HibernateMapping
{
	public class UpdateRequestMap : ClassMap<UpdateRequest>
	{
		public UpdateRequestMap ()
		{
			Table ("update_statistics");
			Id (x => x.Id).Column ("id").GeneratedBy.Native ();
			Map (x => x.Time).Column ("date");
			Map (x => x.Modification).Column ("edition");
			Map (x => x.Serial).Column ("serial_number");
			Map (x => x.ClientVersion).Column ("client_version");
			Map (x => x.ClientIp).Column ("client_ip");
			Map (x => x.NewVersion).Column ("new_version");
			References (x => x.Product).Column ("product_id");
		}
	}
}
