using QS.DomainModel.Entity;
using BRAVEBEX.Inside.Domain.Production;
using QS.Serial.Encoding;
using System;
using System.Linq;

namespace ClientManager.Tools.Serial
{
	/// <summary>
	/// Builds a version 2 serial: the version 3 layout without employees and paid features.
	/// </summary>
	public class SerialV2Generator: PropertyChangedBase
	{
		readonly byte codeVersion = 2;
		byte instance = 1;
		DateTime createDate = DateTime.Today;
		ushort clientId;
		DateTime? expiryDate;

		[PropertyChangedAlso(nameof(Number))]
		public virtual ushort ClientId {
			get { return clientId; }
			set { SetField(ref clientId, value, () => ClientId); }
		}

		[PropertyChangedAlso(nameof(Number))]
		public virtual byte Instance {
			get { return instance; }
			set { SetField(ref instance, value, () => Instance); }
		}

		[PropertyChangedAlso(nameof(Number))]
		public virtual DateTime CreateDate {
			get { return createDate; }
			set { SetField(ref createDate, value, () => CreateDate); }
		}

		[PropertyChangedAlso(nameof(Number))]
		public virtual DateTime? ExpiryDate {
			get { return expiryDate; }
			set {
				if(value < CreateDate)
					SetField(ref expiryDate, null, () => ExpiryDate);
				else
					SetField(ref expiryDate, value, () => ExpiryDate);
			}
		}

		public virtual byte ProductId => (byte)(Product?.Id ?? 0);

		public virtual byte EditionId => (byte)(ProductEdition?.CodeNumber ?? 0);

		ushort users = 0;
		[PropertyChangedAlso(nameof(Number))]
		public ushort Users {
			get { return users; }
			set { SetField(ref users, value, () => Users); }
		}

		Product product;
		[PropertyChangedAlso(nameof(ProductId))]
		[PropertyChangedAlso(nameof(Number))]
		public virtual Product Product {
			get { return product; }
			set { SetField(ref product, value, () => Product); }
		}

		ProductEdition productEdition;
		[PropertyChangedAlso(nameof(EditionId))]
		[PropertyChangedAlso(nameof(Number))]
		public virtual ProductEdition ProductEdition {
			get { return productEdition; }
			set { SetField(ref productEdition, value, () => ProductEdition); }
		}

		public bool IsGood {
			get {
				return ClientId > 0
					 && ProductId > 0
					 && (EditionId > 0 || (Product != null && !Product.Editions.Any()))
					 && Instance > 0
					 && CreateDate > new DateTime(2008, 7, 28);
			}
		}

		public virtual string Number {
			get {
				// Layout: version, client (2 bytes), instance, users (2), creation day (2), product,
				// edition, then an optional expiry day (2).
				var allBytes = new byte[ExpiryDate != null ? 12 : 10];

				allBytes[0] = codeVersion;
				BitConverter.GetBytes(ClientId).CopyTo(allBytes, 1);
				allBytes[3] = Instance;
				BitConverter.GetBytes(users).CopyTo(allBytes, 4);
				GetBinaryDate(createDate).CopyTo(allBytes, 6);
				allBytes[8] = ProductId;
				allBytes[9] = EditionId;

				if(ExpiryDate.HasValue)
					GetBinaryDate(ExpiryDate.Value).CopyTo(allBytes, 10);

				return SerialCommon.AddHyphens(Base58Encoding.EncodeWithCheckSum(allBytes));
			}
		}

		private byte[] GetBinaryDate(DateTime date)
		{
			var res = date.Subtract(new DateTime(2008, 7, 28));
			ushort converted = 0;
			if(res.TotalDays >= 0 && res.TotalDays <= ushort.MaxValue)
				converted = Convert.ToUInt16(res.TotalDays);
			return BitConverter.GetBytes(converted);
		}
	}
}
