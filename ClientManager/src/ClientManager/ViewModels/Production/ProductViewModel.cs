/*
 * Edits one product and its editions, giving each new edition the next free code number.
 */
using System.Linq;
using QS.DomainModel.UoW;
using QS.Navigation;
using BRAVEBEX.Project.Domain;
using QS.ViewModels.Dialog;
using QS.Validation;
using BRAVEBEX.Inside.Domain.Production;

namespace ClientManager.ViewModels.Production
{
	public class ProductViewModel : EntityDialogViewModelBase<Product>
	{
		public ProductViewModel(
			IEntityUoWBuilder uowBuilder, 
			IUnitOfWorkFactory unitOfWorkFactory,
			INavigationManager navigation,
			IValidator validator = null)
			: base(uowBuilder, unitOfWorkFactory, navigation, validator)
		{
		}

		public void AddEdition()
		{
			var newEdition = new ProductEdition {
				Product = Entity,
				CodeNumber = (byte)(Entity.Editions.Any() ? Entity.Editions.Max(x => x.CodeNumber) + 1 : 1),
			};
			Entity.Editions.Add(newEdition);
		}

		public void DeleteEdition(ProductEdition edition)
		{
			Entity.Editions.Remove(edition);
		}
	}
}
