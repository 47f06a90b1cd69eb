/*
 * Maps BugReportMessage onto bug_reports_messages and links each row to its report.
 */
using FluentNHibernate.Mapping;
using ClientManager.Domain.Bug;

namespace ClientManager.HMap
{
	public class BugReportMessageMap : ClassMap<BugReportMessage>
	{
		public BugReportMessageMap ()
		{
			Table("bug_reports_messages");
			Id(x => x.Id).Column("id").GeneratedBy.Native();
			Map(x => x.Created).Column("created");
			Map(x => x.Email).Column("email");
			Map(x => x.UserName).Column("user_name");
			Map(x => x.Description).Column("messages");
			Map(x => x.DataBase).Column("db_name");
			// The log is fetched only when LogContent is read, so loading message lists does not
			// pull in log contents.
			Map(x => x.LogContent).Column("log_file").LazyLoad();
			// Uses the same bug_reports_id column as the collection key in BugReportMap, and this
			// side is the one that writes it.
			References(x => x.RootReport).Column("bug_reports_id");
		}
	}
}
