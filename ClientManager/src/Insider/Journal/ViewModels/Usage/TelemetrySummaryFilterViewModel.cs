/*
 * Holds the telemetry summary's filter: a product picked from those present in Telemetry, a
 * last-update date range, and a version range typed as text. Setting Product reloads that
 * product's Versions. The journal applies the version range only while a product is set. Text that
 * ParseVersion rejects turns its field red and leaves that bound null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRAVEBEX.Inside.Domain.Usage;
using NHibernate.Criterion;
using QS.DomainModel.Entity;
using QS.DomainModel.UoW;
using QS.ViewModels;

namespace Insider.Journal.ViewModels.Usage
{
	public class TelemetrySummaryFilterViewModel : ViewModelBase
	{
		readonly IUnitOfWork uow;

		public TelemetrySummaryFilterViewModel(IUnitOfWork uow)
		{
			this.uow = uow;
			// The product list is read once here, so products that first appear later show up only
			// in a newly built filter.
			Products = uow.Session.QueryOver<Telemetry>()
				.Where(x => x.Product != null)
				.Select(Projections.Distinct(Projections.Property<Telemetry>(x => x.Product)))
				.OrderBy(x => x.Product).Asc
				.List<string>();
		}

		public IList<string> Products { get; }

		string product;
		[PropertyChangedAlso(nameof(SensitiveVersion))]
		public virtual string Product {
			get => product;
			set {
				// SetField returns false for an unchanged value, so picking the same product again
				// skips the version query.
				if(!SetField(ref product, value, () => Product))
					return;
				// Versions are sorted newest first by parsed value, then by text. Unparsable
				// strings parse to null, which falls after every real version in descending order,
				// giving for example 2.10, 2.9, beta.
				Versions = product == null ? new List<string>() : uow.Session.QueryOver<Telemetry>()
					.Where(x => x.Product == product)
					.Select(Projections.Distinct(Projections.Property<Telemetry>(x => x.Version)))
					.List<string>()
					.Where(v => v != null)
					.OrderByDescending(v => ParseVersion(v)).ThenBy(v => v)
					.ToList();
				// Versions raises no change notice of its own, so this call is what tells bound
				// views the list changed.
				OnPropertyChanged(nameof(Versions));
			}
		}

		public bool SensitiveVersion => Product != null;

		public IEnumerable<string> Versions { get; private set; } = new List<string>();

		DateTime? beginTime;
		public virtual DateTime? BeginTime {
			get => beginTime;
			set => SetField(ref beginTime, value, () => BeginTime);
		}

		DateTime? endTime;
		public virtual DateTime? EndTime {
			get => endTime;
			set => SetField(ref endTime, value, () => EndTime);
		}

		string versionStart;
		[PropertyChangedAlso(nameof(VersionStartColor))]
		public virtual string VersionStart {
			get => versionStart;
			set => SetField(ref versionStart, value, () => VersionStart);
		}

		string versionEnd;
		[PropertyChangedAlso(nameof(VersionEndColor))]
		public virtual string VersionEnd {
			get => versionEnd;
			set => SetField(ref versionEnd, value, () => VersionEnd);
		}

		public string VersionStartColor => IsWrongVersion(VersionStart) ? "red" : null;
		public string VersionEndColor => IsWrongVersion(VersionEnd) ? "red" : null;

		public Version StartVersion => ParseVersion(VersionStart);
		public Version EndVersion => ParseVersion(VersionEnd);

		static bool IsWrongVersion(string text) => !String.IsNullOrWhiteSpace(text) && ParseVersion(text) == null;

		/// <summary>Missing build and revision count as 0, so "2.8" and "2.8.0.0" are the same version.</summary>
		public static Version ParseVersion(string text)
		{
			if(!Version.TryParse(text?.Trim(), out var version))
				return null;
			// Version marks missing parts as -1, and Math.Max lifts them to 0: "2.8" parses as
			// 2.8.-1.-1 and is returned as 2.8.0.0.
			return new Version(version.Major, version.Minor, Math.Max(version.Build, 0), Math.Max(version.Revision, 0));
		}
	}
}
