/*
 * Holds the filter values the product version journal applies: a product and a release-date range,
 * each left null for no limit. The journal compares both dates by whole day, and EndDate includes
 * its whole day. ProductEntry is an entity picker for Product, built over the journal's dialog,
 * unit of work and navigation.
 */
using System;
using BRAVEBEX.Inside.Domain.Production;
using QS.DomainModel.UoW;
using QS.Navigation;
using QS.ViewModels;
using QS.ViewModels.Control.EEVM;
using QS.ViewModels.Dialog;

namespace Insider.Journal.ViewModels.Production
{
	public class ProductVersionFilterViewModel : ViewModelBase
	{
		public ProductVersionFilterViewModel(DialogViewModelBase journal, IUnitOfWork uow, INavigationManager navigation)
		{
			ProductEntry = new CommonEEVMBuilderFactory<ProductVersionFilterViewModel>(journal, this, uow, navigation)
				.ForProperty(x => x.Product).MakeByType().Finish();
		}

		public EntityEntryViewModel<Product> ProductEntry { get; }

		Product product;
		public virtual Product Product {
			get => product;
			set => SetField(ref product, value, () => Product);
		}

		DateTime? startDate;
		public virtual DateTime? StartDate {
			get => startDate;
			set => SetField(ref startDate, value, () => StartDate);
		}

		DateTime? endDate;
		public virtual DateTime? EndDate {
			get => endDate;
			set => SetField(ref endDate, value, () => EndDate);
		}
	}
}
