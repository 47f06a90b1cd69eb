/*
 * Holds the fields of a version 3 serial number and rebuilds its text on every read of Number. The
 * PropertyChangedAlso marks make each field change also announce Number, so a bound view sees the
 * new serial at once. Number packs the fields into a fixed byte layout and hands the block to
 * Base58Encoding.EncodeWithCheckSum and then SerialCommon.AddHyphens. IsGood tells whether the
 * fields are complete enough for a usable number.
 */
using QS.DomainModel.Entity;
using BRAVEBEX.Inside.Domain.Production;
using QS.Serial.Encoding;
using System;
using System.Linq;

namespace ClientManager.Tools.Serial
{
	public class SerialV3Generator: PropertyChangedBase
	{		
		/// <summary>
		/// Always 3; written as byte 0 of every number.
		/// </summary>
		readonly byte codeVersion = 3;
		byte instance = 1;
		DateTime createDate = DateTime.Today;

		[PropertyChangedAlso(nameof(Number))]
		public virtual byte CodeVersion { get { return codeVersion; } }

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

		ushort clientId;
		DateTime? expiryDate;

		/// <remarks>
		/// Дата в бинарном варианте, в котором поле расчетано на 4 байта, хранится
		/// в 2х байтах в количестве прошедших суток с определённой начальной даты. Потому
		/// значения свыше 65535 суток в бинарном формате хранятся не могут. В случае когда 
		/// устанавливается дата которую невозможно выразить 2 байтами, то дата устанавливается
		/// равной значению 0 что при преобразовании даёт null.
		/// </remarks>
		[PropertyChangedAlso(nameof(Number))]
		public virtual DateTime? ExpiryDate {
			get { return expiryDate; }
			set {
				// A null value also ends up null, since a lifted comparison with null is false; an
				// expiry before the create date becomes null, which drops the two expiry bytes
				// from Number.
				if(value < CreateDate)
					SetField(ref expiryDate, null, () => ExpiryDate);
				else
					SetField(ref expiryDate, value, () => ExpiryDate);
			}
		}

		/// <summary>
		/// Narrowed to one byte for byte 10 of Number; a missing product gives 0, which makes
		/// IsGood false.
		/// </summary>
		public virtual byte ProductId => (byte)(Product?.Id ?? 0);

		public virtual byte EditionId => (byte)(ProductEdition?.CodeNumber ?? 0);

		ushort users = 0;
		[PropertyChangedAlso(nameof(Number))]
		public ushort Users { 
			get { return users;} 
			set { SetField (ref users, value, () => Users); }
		}

		ushort employees = 0;
		[PropertyChangedAlso(nameof(Number))]
		public ushort Employees { 
			get { return employees; } 
			set { SetField (ref employees, value, () => Employees); }
		}

		uint paidFeatures;
		[PropertyChangedAlso(nameof(Number))]
		public uint PaidFeatures {
			get { return paidFeatures;}
			set { SetField (ref paidFeatures, value, () => PaidFeatures); }
		}

		Product product;
		[PropertyChangedAlso(nameof(ProductId))]
		[PropertyChangedAlso(nameof(Number))]
		public virtual Product Product
		{
			get { return product; }
			set { SetField(ref product, value, () => Product); }
		}

		ProductEdition productEdition;
		[PropertyChangedAlso(nameof(EditionId))]
		[PropertyChangedAlso(nameof(Number))]
		public virtual ProductEdition ProductEdition
		{
			get { return productEdition; }
			set { SetField(ref productEdition, value, () => ProductEdition); }
		}

		public bool IsGood {
			get {
				// A product with no editions passes without an edition; the create date must be
				// strictly after the base date that GetBinaryDate counts from.
				return ClientId > 0
					 && ProductId > 0
					 && (EditionId > 0 || (Product != null && !Product.Editions.Any()))
					 && Instance > 0
					 && CreateDate > new DateTime(2008, 7, 28);
			}
		}
			
		public virtual string Number {
			get {
				// Layout: byte 0 version, 1-2 client id, 3 instance, 4-5 users, 6-7 employees, 8-9
				// create date, 10 product, 11 edition, 12-15 paid feature flags, and 16-17 expiry
				// date only when one is set, hence 18 rather than 16 bytes.
				var allBytes = new byte[ExpiryDate != null ? 18 : 16];

				allBytes[0] = codeVersion;

				BitConverter.GetBytes(ClientId).CopyTo(allBytes, 1);

				allBytes[3] = Instance;

				BitConverter.GetBytes(users).CopyTo(allBytes, 4);
				BitConverter.GetBytes(employees).CopyTo(allBytes, 6);

				GetBinaryDate(createDate).CopyTo(allBytes, 8);

				allBytes[10] = ProductId;
				allBytes[11] = EditionId;

				BitConverter.GetBytes(paidFeatures).CopyTo(allBytes, 12);

				if (ExpiryDate.HasValue)
					GetBinaryDate(ExpiryDate.Value).CopyTo(allBytes, 16);

				return SerialCommon.AddHyphens(Base58Encoding.EncodeWithCheckSum(allBytes));
			}
		}

		protected byte[] GetBinaryDate(DateTime date)
		{
			// Counts days from the fixed base date, so a date ten days after it gives 10 in two
			// bytes; dates before it or beyond 65535 days fall back to 0, and Convert.ToUInt16
			// rounds a fractional count.
			var res = date.Subtract(new DateTime(2008, 7, 28));
			ushort converted = 0;
			if (res.TotalDays >= 0 && res.TotalDays <= ushort.MaxValue)
				converted = Convert.ToUInt16(res.TotalDays);
			return BitConverter.GetBytes(converted);
		}
	}
}
