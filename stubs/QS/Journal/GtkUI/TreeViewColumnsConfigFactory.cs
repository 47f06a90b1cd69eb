// Stand-in for the QS framework's registry of journal column layouts (no registry serves it).
using System;
using System.Collections.Generic;
using Gamma.ColumnConfig;

namespace QS.Journal.GtkUI
{
	public static class TreeViewColumnsConfigFactory
	{
		static readonly Dictionary<Type, Func<IColumnsConfig>> configs = new Dictionary<Type, Func<IColumnsConfig>>();

		public static void Register<TJournalViewModel>(Func<IColumnsConfig> createConfig)
		{
			configs[typeof(TJournalViewModel)] = createConfig;
		}

		public static IColumnsConfig Resolve(Type journalType)
			=> configs.TryGetValue(journalType, out var createConfig) ? createConfig()
				: throw new InvalidOperationException($"Для журнала {journalType} не зарегистрированы колонки.");
	}
}
