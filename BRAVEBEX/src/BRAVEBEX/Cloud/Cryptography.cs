/*
 * Returns the SHA-256 of the UTF-8 text as 64 lowercase hex characters, with BitConverter's dashes
 * removed.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace BRAVEBEX.Cloud
{
	public static class Cryptography
	{
		public static string ComputeHash(string text)
		{
			using(var sha = SHA256.Create())
				return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "").ToLowerInvariant();
		}
	}
}
