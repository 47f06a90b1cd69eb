// Stand-in for the QS framework's Base58 encoding of serial numbers (no registry serves it).
using System;
using System.Linq;
using System.Numerics;
using System.Security.Cryptography;

namespace QS.Serial.Encoding
{
	public static class Base58Encoding
	{
		public const string Digits = "123456789ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnopqrstuvwxyz";
		const int CheckSumSize = 4;

		public static byte[] GetCheckSum(byte[] data)
		{
			using(var sha = SHA256.Create())
				return sha.ComputeHash(sha.ComputeHash(data)).Take(CheckSumSize).ToArray();
		}

		public static string EncodeWithCheckSum(byte[] data)
		{
			var bytes = data.Concat(GetCheckSum(data)).ToArray();
			var value = bytes.Aggregate(BigInteger.Zero, (v, b) => v * 256 + b);
			var result = "";
			while(value > 0) {
				result = Digits[(int)(value % Digits.Length)] + result;
				value /= Digits.Length;
			}
			return new string(Digits[0], bytes.TakeWhile(b => b == 0).Count()) + result;
		}

		/// <returns>The data without the checksum, or null when the text has a foreign character or a wrong checksum.</returns>
		public static byte[] DecodeWithCheckSum(string text)
		{
			if(text.Any(c => Digits.IndexOf(c) < 0))
				return null;
			var value = text.Aggregate(BigInteger.Zero, (v, c) => v * Digits.Length + Digits.IndexOf(c));
			var bytes = Enumerable.Repeat((byte)0, text.TakeWhile(c => c == Digits[0]).Count())
				.Concat(Enumerable.Reverse(value.ToByteArray()).SkipWhile(b => b == 0)).ToArray();
			if(bytes.Length < CheckSumSize)
				return null;
			var data = bytes.Take(bytes.Length - CheckSumSize).ToArray();
			return GetCheckSum(data).SequenceEqual(bytes.Skip(data.Length)) ? data : null;
		}
	}
}
