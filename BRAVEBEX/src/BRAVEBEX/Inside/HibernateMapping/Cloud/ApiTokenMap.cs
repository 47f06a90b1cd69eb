/*
 * Maps ApiToken to api_tokens with natively generated ids and stores the Database link as base_id.
 * Title is computed and not mapped.
 */
using FluentNHibernate.Mapping;
using BRAVEBEX.Inside.Domain.Cloud;

namespace BRAVEBEX.Inside.HibernateMapping.Cloud {
	public class ApiTokenMap : ClassMap<ApiToken>
	{
		public ApiTokenMap() {
			Table("api_tokens");
			Id(x => x.Id).Column("id").GeneratedBy.Native();
			Map(x => x.Token).Column("token");
			References(x => x.Database).Column("base_id");
		}
	}
}
