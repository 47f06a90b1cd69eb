/*
 * Product-version filter panel: it wires the product selector to its view model and binds the
 * period picker to StartDate and EndDate.
 */
using Insider.Journal.ViewModels.Production;
using QS.Views;

namespace Insider.Journal.Views.Production
{
	public partial class ProductVersionFilterView: QS.Views.ViewBase<ProductVersionFilterViewModel>
	{
		public ProductVersionFilterView(ProductVersionFilterViewModel viewModel) : base(viewModel)
		{
			this.Build();
			entryProduct.ViewModel = ViewModel.ProductEntry;
			// InitializeFromSource replaces the picker's zero-tick designer dates with the view
			// model's period.
			dateperiodVersion.Binding.AddSource(ViewModel)
				.AddBinding(v => v.StartDate, w => w.StartDateOrNull)
				.AddBinding(v => v.EndDate, w => w.EndDateOrNull)
				.InitializeFromSource();
		}
	}
}
