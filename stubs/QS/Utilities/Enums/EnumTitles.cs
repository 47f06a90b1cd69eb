// Stand-in for the QS framework's enum title helpers (no registry serves it).
using System;
using Gamma.Widgets.Additions;

namespace QS.Utilities.Enums
{
	public static class EnumTitles
	{
		public static string GetEnumShortTitle(this Enum value) => EnumTitle.Get(value, true);
	}
}
