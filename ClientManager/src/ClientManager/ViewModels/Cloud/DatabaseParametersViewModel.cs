/*
 * When LoadCommand runs, reads the name and string value of every row of base_parameters straight
 * from a cloud database's own schema, over its service connection string.
 */
using System.Collections.Generic;
using System.Linq;
using BRAVEBEX.Inside.Domain.Cloud;
using Dapper;
using MySqlConnector;
using QS.Bindings;
using QS.ViewModels;

namespace Insider.ViewModels.Cloud
{
	public class DatabaseParametersViewModel : ViewModelBase
	{
		readonly Database database;

		public DatabaseParametersViewModel(Database database)
		{
			this.database = database;
			LoadCommand = new DelegateCommand(Load);
		}

		public DelegateCommand LoadCommand { get; }

		IList<DatabaseParameter> parameters = new List<DatabaseParameter>();
		public IList<DatabaseParameter> Parameters {
			get => parameters;
			private set => SetField(ref parameters, value, () => Parameters);
		}

		void Load()
		{
			// Opens a new connection for each load and disposes it afterwards. The whole list is
			// replaced, so the Parameters setter reports one change; an empty table gives an empty
			// list.
			using(var conn = new MySqlConnection(database.ServiceConnectionStringBuilder.ConnectionString))
				Parameters = conn.Query<DatabaseParameter>("SELECT name AS Name, str_value AS Value FROM base_parameters ORDER BY name").ToList();
		}
	}

	public class DatabaseParameter
	{
		public string Name { get; set; }
		public string Value { get; set; }
	}
}
