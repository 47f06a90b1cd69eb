/*
 * Maps UserBase onto the users table, one column per property, with the id generated natively by
 * the database.
 */
using FluentNHibernate.Mapping;
using BRAVEBEX.Project.Domain;

namespace BRAVEBEX.Project.HibernateMapping
{
	public class UserBaseMap : ClassMap<UserBase>
	{
		public UserBaseMap()
		{
			Table("users");
			Id(x => x.Id).Column("id").GeneratedBy.Native();
			Map(x => x.Name).Column("name");
			Map(x => x.Login).Column("login");
			Map(x => x.IsAdmin).Column("admin");
			Map(x => x.Deactivated).Column("deactivated");
		}
	}
}
