/*
 * Maps Account to the accounts table, with a client_id reference to its Client plus the login,
 * name, email, paid-until date and disabled flag.
 */
using FluentNHibernate.Mapping;
using BRAVEBEX.Inside.Domain.Cloud;

namespace BRAVEBEX.Inside.HibernateMapping.Cloud
{
	public class AccountMap : ClassMap<Account>
	{
		public AccountMap()
		{
			Table("accounts");
			Id(x => x.Id).Column("id").GeneratedBy.Native();
			Map(x => x.Login).Column("login");
			Map(x => x.Name).Column("name");
			Map(x => x.Email).Column("email");
			References(x => x.Client).Column("client_id");
			Map(x => x.PaidUntil).Column("paid_until");
			Map(x => x.Disabled).Column("disabled");
		}
	}
}
