using System.Security.Cryptography;
using System.Text;

namespace BRAVEBEX.Cloud
{
	public static class Cryptography
	{
		/// <summary>
		/// The SHA-256 of the UTF-8 text as lowercase hex, with no salt: the same password always
		/// gives the same hash.
		/// </summary>
		public static string ComputeHash(string text)
		{
			using(var sha = SHA256.Create()) {
				var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(text));
				var result = new StringBuilder(hash.Length * 2);
				foreach(var b in hash)
					result.Append(b.ToString("x2"));
				return result.ToString();
			}
		}
	}
}
