/*
 * Connection parameters that the dependency registration turns into a MySQL connection string.
 */
namespace BRAVEBEX.Project.DB
{
	public interface IDatabaseConnectionSettings
	{
		string ServerName { get; }
		uint Port { get; }
		string DatabaseName { get; }
		string UserName { get; }
		string Password { get; }
	}
}
