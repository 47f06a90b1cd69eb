using System;
using System.Linq;
using QS.DomainModel.Entity;
using QS.DomainModel.UoW;
using QS.Navigation;
using BRAVEBEX.Project.Domain;
using QS.ViewModels.Control.EEVM;
using QS.ViewModels.Dialog;
using QS.Validation;
using Autofac;
using BRAVEBEX.Inside.Domain.Production;

namespace ClientManager.ViewModels.Production
{
	public class ProductVersionViewModel : EntityDialogViewModelBase<ProductVersion>
	{
		private string versionText;
		private bool versionIsCorrect;

		public EntityEntryViewModel<Product> ProductEntryViewModel;

		public ProductVersionViewModel(
			IEntityUoWBuilder uowBuilder, 
			IUnitOfWorkFactory unitOfWorkFactory,
			INavigationManager navigation,
			ILifetimeScope autofacScope,
			IValidator validator = null)
			: base(uowBuilder, unitOfWorkFactory, navigation, validator)
		{
			var entryBuilder = new CommonEEVMBuilderFactory<ProductVersion>(this, Entity, UoW, navigation){
				AutofacScope = autofacScope
			};

			ProductEntryViewModel = entryBuilder.ForProperty(x => x.Product)
				.MakeByType()
				.Finish();

			// This is set on the field, bypassing the VersionText setter, so that opening the
			// dialog does not parse text or write the version parts back.
			versionText = Entity.TextVersion;//это требуется, т.к. иначе путь инициализации свойства - через Entity.Product.
			//Это даёт ошибку в случае, когда Product == null, что обычно случается, когда Version добавляется через 
			//список продуктов. Потому, сразу присваиваем значение с обходом Entity.
			// The stored parts always form a valid version, so the text starts as correct.
			versionIsCorrect = true;
		}

		public void CopyProductVersionFrom(int versionId)
		{
			var productVersion = UoW.GetById<ProductVersion>(versionId);
			Entity.FillProductVersionFrom(productVersion);
			// Goes through the setter so the text is parsed again and VersionIsCorrect is
			// refreshed.
			VersionText = Entity.TextVersion;
		}

		#region Properties

		public virtual string VersionText {
			get { return versionText; }
			set {
				if (SetField(ref versionText, value, () => VersionText))
				{
					// Text that fails to parse leaves the stored version parts unchanged and only
					// clears VersionIsCorrect.
					if (System.Version.TryParse(value, out Version version))
					{
						VersionIsCorrect = true;
						Entity.VersionMajor = (uint)version.Major;
						Entity.VersionMinor = (uint)version.Minor;
						Entity.VersionBuild = (uint)Math.Max(version.Build, 0);
						Entity.VersionRevision = (uint)Math.Max(version.Revision, 0);
					} else
						VersionIsCorrect = false;

				}
			}
		}

		public virtual bool VersionIsCorrect {
			get { return versionIsCorrect; }
			set { SetField(ref versionIsCorrect, value, () => VersionIsCorrect); }
		}

		#endregion Properties
	}
}
