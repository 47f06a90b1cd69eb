using System.Linq;
using System.Numerics;

namespace ClientManager.Tools.Serial
{
	/// <summary>
	/// Converts bytes to and from a number in the base given by the digit string; the leading zero
	/// rule assumes the dictionary's zero digit is '1'.
	/// </summary>
	public static class BaseXEncoding
	{
		public static string Encode(byte[] data, string digitsDictionary)
		{
			// Decode byte[] to BigInteger
			BigInteger intData = 0;
			for(var i = 0; i < data.Length; i++)
			{
				intData = intData * 256 + data[i];
			}

			// Encode BigInteger to string
			var result = "";
			// Zero bytes add nothing to the number, so a leading zero byte is only kept through
			// the '1' prefixes added below.
			while(intData > 0)
			{
				int remainder = (int)(intData % digitsDictionary.Length);
				intData /= digitsDictionary.Length;
				result = digitsDictionary[remainder] + result;
			}

			// Append `1` for each leading 0 byte
			for(int i = 0; i < data.Length && data[i] == 0; i++)
			{
				result = '1' + result;
			}

			return result;
		}

		public static byte[] Decode(string s, string digitsDictionary)
		{
			// Decode BigInteger from string
			BigInteger decoded = 0;
			for(int i = 0; i < s.Length; i++)
			{
				int d = digitsDictionary.IndexOf(s[i]);
				if(d < 0)
					throw new System.FormatException(string.Format("Invalid BaseX character `{0}` at position {1}", s[i], i));

				decoded = decoded * digitsDictionary.Length + d;
			}

			// Encode BigInteger to byte[]
			// Leading zero bytes get encoded as leading `1` characters
			int leadingZeroCount = s.TakeWhile(c => c == '1').Count();
			var leadingZeros = Enumerable.Repeat((byte)0, leadingZeroCount);
			var bytesWithoutLeadingZeros =
				decoded.ToByteArray()
				.Reverse()// to big endian
				.SkipWhile(b => b == 0);//strip sign byte
			return leadingZeros.Concat(bytesWithoutLeadingZeros).ToArray();
		}
	}
}
