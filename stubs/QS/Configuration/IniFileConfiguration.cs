// Stand-in for the QS framework's settings-file configuration (no registry serves it).
using System.Collections.Generic;
using System.IO;

namespace QS.Configuration
{
	public interface IChangeableConfiguration
	{
		/// <summary>Key "Section:Name" for a line "Name=value" under "[Section]"; null when absent.</summary>
		string this[string key] { get; }
	}

	public class IniFileConfiguration : IChangeableConfiguration
	{
		readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public IniFileConfiguration(string path)
		{
			if(!File.Exists(path))
				return;
			string section = null;
			foreach(var raw in File.ReadAllLines(path)) {
				var line = raw.Trim();
				if(line.Length == 0 || line[0] == ';' || line[0] == '#')
					continue;
				if(line[0] == '[' && line.EndsWith("]")) {
					section = line.Substring(1, line.Length - 2).Trim();
					continue;
				}
				var eq = line.IndexOf('=');
				if(eq < 0)
					continue;
				var name = line.Substring(0, eq).Trim();
				values[section == null ? name : section + ":" + name] = line.Substring(eq + 1).Trim();
			}
		}

		public string this[string key] => values.TryGetValue(key, out var value) ? value : null;
	}
}
