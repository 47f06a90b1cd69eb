// Stand-in for the QS framework's version formatting helper (no registry serves it).
using System;

namespace QS.Utilities
{
	public static class VersionHelper
	{
		/// <summary>Drops trailing zero parts after Major.Minor: 2.1.0.0 gives "2.1", 2.1.3.0 gives "2.1.3".</summary>
		public static string VersionToShortString(Version version)
		{
			var fields = version.Revision > 0 ? 4 : version.Build > 0 ? 3 : 2;
			return version.ToString(fields);
		}
	}
}
