/*
 * Maps BugReport onto the bug_reports table, one column per property, with its messages as a
 * one-to-many collection keyed by bug_reports_id.
 */
using System;
using ClientManager.Domain.Bug;
using FluentNHibernate;
using FluentNHibernate.Mapping;

namespace ClientManager.HMap
{
	public class BugReportMap : ClassMap<BugReport>
	{
		public BugReportMap()
		{
			Table("bug_reports");
			// Reports are not proxied, so references to them load the real object.
			Not.LazyLoad();
			Id(x => x.Id).Column("id").GeneratedBy.Native();
			Map(x => x.Created).Column("created");
			Map(x => x.LastUpdate).Column("last_update");
			Map(x => x.Product).Column("product");
			Map(x => x.Edition).Column("edition");
			Map(x => x.VersionString).Column("version");
			Map(x => x.StackTrace).Column("stack_trace");
			Map(x => x.Description).Column("description");
			Map(x => x.ReportersEmails).Column("email");
			Map(x => x.Count).Column("count");
            Map(x => x.Status).Column("status");
			Map(x => x.Comments).Column("comments");
			// Inverse leaves writing the foreign key to the message side. AllDeleteOrphan deletes
			// messages along with the report, or when they are removed from the list.
			HasMany(x => x.Messages)
				.Inverse().KeyColumn ("bug_reports_id")
				.LazyLoad()
				.Cascade.AllDeleteOrphan();
		}
	}
}
