/*
 * Builds the product version layout, then gives the product entry its view model and binds the
 * picker's nullable start and end dates to the view model's StartDate and EndDate.
 */
using Insider.Journal.ViewModels.Production;

namespace ClientManager.Journal.Filter.Views.Production
{
	public partial class ProductVersionFilterView : QS.Views.ViewBase<ProductVersionFilterViewModel>
	{
		public ProductVersionFilterView(ProductVersionFilterViewModel viewModel) : base(viewModel)
		{
			Build();
			entryProduct.ViewModel = ViewModel.ProductEntry;
			dateperiodVersion
				.Binding
					.AddSource(ViewModel)
					.AddBinding(v => v.StartDate, w => w.StartDateOrNull)
					.AddBinding(v => v.EndDate, w => w.EndDateOrNull)
				.InitializeFromSource();
		}
	}
}
