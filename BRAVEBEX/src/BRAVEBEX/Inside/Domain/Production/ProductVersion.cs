/*
 * Records one released build of a product: four version numbers, an update channel, an optional
 * modification label, a release date, a comment and a disabled flag. ProductVersionMap stores it
 * in product_versions. Two derived strings render it for display, and FillProductVersionFrom
 * copies the identifying part of another version into this one.
 */
using System;
using System.ComponentModel.DataAnnotations;
using QS.DomainModel.Entity;

namespace BRAVEBEX.Inside.Domain.Production
{
	[Appellative(
		Gender = GrammaticalGender.Feminine,
		NominativePlural = "версии продукта",
		Nominative = "версия продукта"
		)]
	public class ProductVersion : PropertyChangedBase, IDomainObject
	{
		public virtual int Id { get; set; }

		Product product;

		[Display(Name = "Продукт")]
		public virtual Product Product {
			get => product;
			set => SetField(ref product, value, () => Product);
		}

		uint versionMajor;

		[Display(Name = "Мажорная версия")]
		public virtual uint VersionMajor {
			get => versionMajor;
			set => SetField(ref versionMajor, value, () => VersionMajor);
		}

		uint versionMinor;

		[Display(Name = "Минорная версия")]
		public virtual uint VersionMinor {
			get => versionMinor;
			set => SetField(ref versionMinor, value, () => VersionMinor);
		}

		uint versionBuild;

		[Display(Name = "Сборка")]
		public virtual uint VersionBuild {
			get => versionBuild;
			set => SetField(ref versionBuild, value, () => VersionBuild);
		}

		uint versionRevision;

		[Display(Name = "Ревизия")]
		public virtual uint VersionRevision {
			get => versionRevision;
			set => SetField(ref versionRevision, value, () => VersionRevision);
		}

		UpdateChannel channel;

		[Display(Name = "Канал обновлений")]
		public virtual UpdateChannel Channel {
			get => channel;
			set => SetField(ref channel, value, () => Channel);
		}

		string modification;

		[Display(Name = "Модификация")]
		public virtual string Modification {
			get => modification;
			set => SetField(ref modification, value, () => Modification);
		}

		DateTime releaseDate;

		[Display(Name = "Дата выпуска")]
		public virtual DateTime ReleaseDate {
			get => releaseDate;
			set => SetField(ref releaseDate, value, () => ReleaseDate);
		}

		string comment;

		[Display(Name = "Комментарий")]
		public virtual string Comment {
			get => comment;
			set => SetField(ref comment, value, () => Comment);
		}

		bool disabled;

		[Display(Name = "Отключена")]
		public virtual bool Disabled {
			get => disabled;
			set => SetField(ref disabled, value, () => Disabled);
		}

		public virtual string TextVersion => $"{VersionMajor}.{VersionMinor}.{VersionBuild}.{VersionRevision}";

		public virtual string Title => $"{Product?.Name} {Modification} {TextVersion}";

		/// <summary>
		/// Copies the product, the four version numbers, the channel and the modification. Id,
		/// ReleaseDate, Comment and Disabled stay as they are. other must not be null.
		/// </summary>
		public virtual void FillProductVersionFrom(ProductVersion other)
		{
			Product = other.Product;
			VersionMajor = other.VersionMajor;
			VersionMinor = other.VersionMinor;
			VersionBuild = other.VersionBuild;
			VersionRevision = other.VersionRevision;
			Channel = other.Channel;
			Modification = other.Modification;
		}
	}
}
