using QS.Configuration;

namespace BRAVEBEX.Project.DB
{
	/// <summary>The connection from the [Database] section of the settings file: Server, Port, Name, User, Password.</summary>
	public class DatabaseConnectionSettings : IDatabaseConnectionSettings
	{
		public DatabaseConnectionSettings(IChangeableConfiguration configuration)
		{
			ServerName = configuration["Database:Server"];
			Port = uint.TryParse(configuration["Database:Port"], out var port) ? port : 3306;
			DatabaseName = configuration["Database:Name"];
			UserName = configuration["Database:User"];
			Password = configuration["Database:Password"];
		}

		public string ServerName { get; }
		public uint Port { get; }
		public string DatabaseName { get; }
		public string UserName { get; }
		public string Password { get; }
	}
}
