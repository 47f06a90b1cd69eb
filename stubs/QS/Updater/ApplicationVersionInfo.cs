// Stand-in for the QS framework's application information (no registry serves it).
using System;
using System.Linq;
using System.Reflection;

namespace QS.Updater
{
	public interface IApplicationInfo
	{
		/// <summary>The product's internal name, as in the products table.</summary>
		string ProductName { get; }
		string ProductTitle { get; }
		string Description { get; }
		Version Version { get; }
	}

	/// <summary>Reads the entry assembly (under a test runner, the loaded program built on this library): AssemblyProduct is the internal name, AssemblyTitle the title (both fall back to the assembly name), AssemblyDescription the description.</summary>
	public class ApplicationVersionInfo : IApplicationInfo
	{
		public ApplicationVersionInfo()
		{
			var assembly = Assembly.GetEntryAssembly() ?? AppDomain.CurrentDomain.GetAssemblies()
				.First(a => a.EntryPoint != null && a.GetReferencedAssemblies().Any(r => r.Name == typeof(ApplicationVersionInfo).Assembly.GetName().Name));
			var name = assembly.GetName();
			ProductName = assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? name.Name;
			ProductTitle = assembly.GetCustomAttribute<AssemblyTitleAttribute>()?.Title ?? name.Name;
			Description = assembly.GetCustomAttribute<AssemblyDescriptionAttribute>()?.Description;
			Version = name.Version;
		}

		public string ProductName { get; }
		public string ProductTitle { get; }
		public string Description { get; }
		public Version Version { get; }
	}
}
