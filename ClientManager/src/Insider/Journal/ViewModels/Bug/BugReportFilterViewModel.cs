/*
 * Holds the bug report journal's filter values: status, product, one version of that product,
 * whether unsupported versions are shown, and a stack trace fragment. Products are loaded once,
 * sorted by name, in the constructor. Choosing a product clears the version and reloads the
 * version list from that product's ProductVersion rows, newest first, with duplicate texts
 * removed.
 */
using System.Collections.Generic;
using System.Linq;
using BRAVEBEX.Inside.Domain.Bug;
using BRAVEBEX.Inside.Domain.Production;
using QS.Bindings;
using QS.DomainModel.Entity;
using QS.DomainModel.UoW;
using QS.ViewModels;

namespace Insider.Journal.ViewModels.Bug
{
	public class BugReportFilterViewModel : ViewModelBase
	{
		readonly IUnitOfWork uow;

		public BugReportFilterViewModel(IUnitOfWork uow)
		{
			this.uow = uow;
			Products = uow.Session.QueryOver<Product>().OrderBy(x => x.Name).Asc.List();
			// The journal treats an empty stack trace as no filter, so clearing sets it to an
			// empty string.
			ClearStackTraceCommand = new DelegateCommand(() => StackTrace = string.Empty);
		}

		BugStatus? status;
		public virtual BugStatus? Status {
			get => status;
			set => SetField(ref status, value, () => Status);
		}

		public IList<Product> Products { get; }

		Product product;
		/// <summary>
		/// SensitiveVersion depends on Product, so a change of Product also raises a change for
		/// SensitiveVersion.
		/// </summary>
		[PropertyChangedAlso(nameof(SensitiveVersion))]
		public virtual Product Product {
			get => product;
			set {
				// When SetField reports no change, the version and the version list are kept as
				// they are.
				if(!SetField(ref product, value, () => Product))
					return;
				Version = null;
				// Versions are sorted as System.Version, so 1.10 comes before 1.9, unlike a text
				// sort. Several rows with the same text give one entry.
				Versions = product == null ? new List<string>() : uow.Session.QueryOver<ProductVersion>()
					.Where(x => x.Product.Id == product.Id).List()
					.OrderByDescending(x => System.Version.Parse(x.TextVersion))
					.Select(x => x.TextVersion).Distinct().ToList();
			}
		}

		public bool SensitiveVersion => Product != null;

		IList<string> versions = new List<string>();
		public virtual IList<string> Versions {
			get => versions;
			private set => SetField(ref versions, value, () => Versions);
		}

		string version;
		public virtual string Version {
			get => version;
			set => SetField(ref version, value, () => Version);
		}

		bool showNotSupport;
		public virtual bool ShowNotSupport {
			get => showNotSupport;
			set => SetField(ref showNotSupport, value, () => ShowNotSupport);
		}

		string stackTrace;
		public virtual string StackTrace {
			get => stackTrace;
			set => SetField(ref stackTrace, value, () => StackTrace);
		}

		public DelegateCommand ClearStackTraceCommand { get; }
	}
}
