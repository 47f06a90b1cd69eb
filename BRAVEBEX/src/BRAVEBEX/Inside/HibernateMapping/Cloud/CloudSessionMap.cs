/*
 * Maps CloudSession to sessions, referencing the session's account, user and database through
 * account_id, user_id and base_id, along with start and end times and a closed flag.
 */
using FluentNHibernate.Mapping;
using BRAVEBEX.Inside.Domain.Cloud;

namespace BRAVEBEX.Inside.HibernateMapping.Cloud
{
	public class CloudSessionMap : ClassMap<CloudSession>
	{
		public CloudSessionMap()
		{
			Table("sessions");
			Id(x => x.Id).Column("id").GeneratedBy.Native();
			References(x => x.Account).Column("account_id");
			References(x => x.User).Column("user_id");
			References(x => x.Database).Column("base_id");
			Map(x => x.StartTime).Column("start_time");
			Map(x => x.EndTime).Column("end_time");
			Map(x => x.Closed).Column("closed");
		}
	}
}
