using System;
using QS.Serial.Encoding;

namespace ClientManager.Tools.Serial
{
	/// <summary>
	/// Builds a version 2 serial: the version 3 layout without employees and paid features.
	/// </summary>
	public class SerialV2Generator : SerialV3Generator
	{
		public override byte CodeVersion => 2;

		public override string Number {
			get {
				// Layout: version, client (2 bytes), instance, users (2), creation day (2), product,
				// edition, then an optional expiry day (2).
				var allBytes = new byte[ExpiryDate != null ? 12 : 10];
				allBytes[0] = CodeVersion;
				BitConverter.GetBytes(ClientId).CopyTo(allBytes, 1);
				allBytes[3] = Instance;
				BitConverter.GetBytes(Users).CopyTo(allBytes, 4);
				GetBinaryDate(CreateDate).CopyTo(allBytes, 6);
				allBytes[8] = ProductId;
				allBytes[9] = EditionId;
				if(ExpiryDate.HasValue)
					GetBinaryDate(ExpiryDate.Value).CopyTo(allBytes, 10);
				return SerialCommon.AddHyphens(Base58Encoding.EncodeWithCheckSum(allBytes));
			}
		}
	}
}
