/*
 * Decodes a hyphenated Base58 serial number with checksum back into its fields and renders them as
 * text. Setting Number runs Decode first and only then stores the value, so every read-only field
 * already matches the new value when it is stored. Decode accepts version 2 numbers of 10 bytes
 * and version 3 numbers of 16 bytes, each optionally followed by a two-byte expiry day. Anything
 * else marks the number invalid and zeroes every field. Dates are kept as day counts from dayZero.
 */
using System;
using QS.DomainModel.Entity;
using QS.Serial.Encoding;

namespace ClientManager.Tools.Serial
{
	/// <summary>
	/// Reads back every field that SerialV2Generator and SerialV3Generator put into a number.
	/// </summary>
	public class PrivateSNDecoder : PropertyChangedBase
	{
		static readonly DateTime dayZero = new DateTime(2008, 7, 28);

		string number;
		[PropertyChangedAlso(nameof(ComponentsText))]
		public virtual string Number {
			get { return number; }
			set {
				Decode(value);
				SetField(ref number, value, () => Number);
			}
		}

		public bool IsValid { get; private set; }
		public byte CodeVersion { get; private set; }
		public ushort ClientId { get; private set; }
		public byte Instance { get; private set; }
		public ushort Users { get; private set; }
		public ushort Employees { get; private set; }
		public DateTime RegisterDate { get; private set; }
		public byte ProductId { get; private set; }
		public byte EditionId { get; private set; }
		public uint PaidFeaturesFlags { get; private set; }
		public DateTime? ExpiryDate { get; private set; }

		public string ComponentsText {
			get {
				if(String.IsNullOrWhiteSpace(Number))
					return String.Empty;
				if(!IsValid)
					return "Номер не распознан";
				var text = $"Версия кода: {CodeVersion}\nКлиент: {ClientId}\nЭкземпляр: {Instance}\nПользователей: {Users}\n";
				if(CodeVersion == 3)
					text += $"Сотрудников: {Employees}\n";
				text += $"Дата регистрации: {RegisterDate:d}\nПродукт: {ProductId}\nРедакция: {EditionId}\n";
				if(CodeVersion == 3)
					text += $"Оплаченные функции: {PaidFeaturesFlags}\n";
				return text + "Действует до: " + (ExpiryDate?.ToString("d") ?? "бессрочно");
			}
		}

		void Decode(string text)
		{
			var bytes = ReadBytes(text);
			var v3 = bytes?[0] == 3;
			var length = v3 ? 16 : 10;
			// A valid number needs readable bytes, version 2 or 3 in the first byte, and the exact
			// length with or without expiry: a version 3 number of 16 or 18 bytes passes, while
			// one of 17 does not.
			IsValid = bytes != null && (v3 || bytes[0] == 2) && (bytes.Length == length || bytes.Length == length + 2);
			if(!IsValid)
				bytes = new byte[length];
			// Version 3 adds employees (2 bytes) after users and paid features (4) after the edition.
			var shift = v3 ? 2 : 0;
			CodeVersion = bytes[0];
			ClientId = BitConverter.ToUInt16(bytes, 1);
			Instance = bytes[3];
			Users = BitConverter.ToUInt16(bytes, 4);
			Employees = v3 ? BitConverter.ToUInt16(bytes, 6) : (ushort)0;
			// In version 3, employees take bytes 6-7, so the registration day moves to bytes 8-9,
			// the product to byte 10 and the edition to byte 11.
			RegisterDate = dayZero.AddDays(BitConverter.ToUInt16(bytes, 6 + shift));
			ProductId = bytes[8 + shift];
			EditionId = bytes[9 + shift];
			PaidFeaturesFlags = v3 ? BitConverter.ToUInt32(bytes, 12) : 0;
			// The expiry follows the fixed part: bytes 10-11 for version 2 and 16-17 for version
			// 3. A day of 0 means no expiry and shows as бессрочно.
			var expiryDay = bytes.Length > length ? BitConverter.ToUInt16(bytes, length) : 0;
			ExpiryDate = expiryDay > 0 ? dayZero.AddDays(expiryDay) : (DateTime?)null;
		}

		static byte[] ReadBytes(string text)
		{
			if(String.IsNullOrWhiteSpace(text))
				return null;
			// Hyphens are dropped before decoding, and a null or empty result counts as
			// unreadable.
			var data = Base58Encoding.DecodeWithCheckSum(SerialCommon.RemoveHyphens(text));
			return data?.Length > 0 ? data : null;
		}
	}
}
