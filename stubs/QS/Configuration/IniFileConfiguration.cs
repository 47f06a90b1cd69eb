// Stand-in for the QS framework's settings-file configuration (no registry serves it).
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace QS.Configuration
{
	public interface IChangeableConfiguration
	{
		/// <summary>Key "Section:Name" for a line "Name=value" under "[Section]"; null when absent. Setting writes the file.</summary>
		string this[string key] { get; set; }
	}

	public class IniFileConfiguration : IChangeableConfiguration
	{
		readonly string path;
		readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public IniFileConfiguration(string path)
		{
			this.path = path;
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

		public string this[string key] {
			get => values.TryGetValue(key, out var value) ? value : null;
			set {
				if(value == null)
					values.Remove(key);
				else
					values[key] = value;
				Save();
			}
		}

		void Save()
		{
			var lines = new List<string>();
			foreach(var section in values.GroupBy(p => p.Key.Contains(':') ? p.Key.Substring(0, p.Key.IndexOf(':')) : null).OrderBy(g => g.Key != null)) {
				if(section.Key != null)
					lines.Add($"[{section.Key}]");
				lines.AddRange(section.Select(p => $"{p.Key.Substring(p.Key.IndexOf(':') + 1)}={p.Value}"));
				lines.Add("");
			}
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
			File.WriteAllLines(path, lines);
		}
	}
}
