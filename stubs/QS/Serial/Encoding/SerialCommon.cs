// Stand-in for the QS framework's serial number text helpers (no registry serves it).
using System.Text.RegularExpressions;

namespace QS.Serial.Encoding
{
	public static class SerialCommon
	{
		const int GroupSize = 5;

		public static string AddHyphens(string text)
		{
			return Regex.Replace(text, $"(.{{{GroupSize}}})(?!$)", "$1-");
		}

		public static string RemoveHyphens(string text)
		{
			return text.Replace("-", "").Trim();
		}
	}
}
