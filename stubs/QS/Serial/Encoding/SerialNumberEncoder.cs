// Stand-in for the QS framework's open serial number decoder (no registry serves it).
using System;
using QS.DomainModel.Entity;

namespace QS.Serial.Encoding
{
	/// <summary>
	/// Reads only what the format itself tells: the checksum, the code version (first byte) and the data length.
	/// </summary>
	public class SerialNumberEncoder : PropertyChangedBase
	{
		string number;
		[PropertyChangedAlso(nameof(ComponentsText))]
		public virtual string Number {
			get => number;
			set => SetField(ref number, value, () => Number);
		}

		public string ComponentsText {
			get {
				if(String.IsNullOrWhiteSpace(Number))
					return String.Empty;
				var data = Base58Encoding.DecodeWithCheckSum(SerialCommon.RemoveHyphens(Number));
				if(data == null || data.Length == 0)
					return "Номер не распознан: неверные символы или контрольная сумма";
				return $"Контрольная сумма верна\nВерсия кода: {data[0]}\nДлина данных: {data.Length} байт";
			}
		}
	}
}
