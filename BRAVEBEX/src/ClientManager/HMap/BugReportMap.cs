/*
 * Maps BugReport and BugReportMessage to bug_reports and bug_reports_messages, linked by the
 * bug_reports_id column. Some column names differ from the property names.
 */
using System;
namespace ClientManager.HMap
{
	using FluentNHibernate.Mapping;
	using BRAVEBEX.Inside.Domain.Bug;

	public class BugReportMap : ClassMap<BugReport>
	{
		public BugReportMap()
		{
			Table("bug_reports");
			Id(x => x.Id).Column("id").GeneratedBy.Native();
			Map(x => x.Created).Column("created");
			Map(x => x.LastUpdate).Column("last_update");
			Map(x => x.Edition).Column("edition");
			Map(x => x.VersionString).Column("version");
			Map(x => x.StackTrace).Column("stack_trace");
			Map(x => x.Description).Column("description");
			// The ReportersEmails string is stored in a column named email.
			Map(x => x.ReportersEmails).Column("email");
			Map(x => x.Count).Column("count");
			Map(x => x.Status).Column("status");
			Map(x => x.Comments).Column("comments");
			Map(x => x.FixedInVersion).Column("fixed_in_version");
			// Inverse leaves bug_reports_id to the message side, so each message needs RootReport
			// set. AllDeleteOrphan saves and deletes messages with the report and deletes any
			// message removed from the list. The collection loads on first access.
			HasMany(x => x.Messages)
				.KeyColumn("bug_reports_id")
				.Cascade.AllDeleteOrphan()
				.Inverse()
				.LazyLoad();
			References(x => x.Product).Column("product_id");
		}
	}

	public class BugReportMessageMap : ClassMap<BugReportMessage>
	{
		public BugReportMessageMap()
		{
			Table("bug_reports_messages");
			Id(x => x.Id).Column("id").GeneratedBy.Native();
			Map(x => x.Created).Column("created");
			Map(x => x.Email).Column("email");
			Map(x => x.UserName).Column("user_name");
			// Description is kept in the column named messages.
			Map(x => x.Description).Column("messages");
			Map(x => x.DataBase).Column("db_name");
			Map(x => x.LogContent).Column("log_file").LazyLoad();
			References(x => x.RootReport).Column("bug_reports_id");
		}
	}
}
