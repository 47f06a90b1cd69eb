// Stand-in for the QS framework's enum title helpers (no registry serves it).
using System;
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace QS.Utilities.Enums
{
	public static class EnumTitles
	{
		public static string GetEnumShortTitle(this Enum value)
		{
			var display = value.GetType().GetField(value.ToString())?.GetCustomAttribute<DisplayAttribute>();
			return display?.GetShortName() ?? value.ToString();
		}
	}
}
