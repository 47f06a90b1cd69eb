// Stand-in for the Gamma combo box additions: special entries and enum titles.
using System;
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace Gamma.Widgets.Additions
{
	public enum SpecialComboState
	{
		All
	}

	public static class EnumTitle
	{
		public static string Get(Enum value, bool shortTitle)
		{
			if(value == null)
				return "";
			var display = value.GetType().GetField(value.ToString())?.GetCustomAttribute<DisplayAttribute>();
			return (shortTitle ? display?.GetShortName() : display?.GetName()) ?? value.ToString();
		}
	}
}
