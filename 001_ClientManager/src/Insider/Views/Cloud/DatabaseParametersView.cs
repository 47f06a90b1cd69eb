using Gamma.GtkWidgets;
using Gtk;
using Insider.ViewModels.Cloud;
using QS.Views;

namespace Insider.Views.Cloud
{
	public class DatabaseParametersView : ViewBase<DatabaseParametersViewModel>
	{
		private ScrolledWindow scrolledParameters;
		private yTreeView treeviewParameters;

		public DatabaseParametersView(DatabaseParametersViewModel viewModel) : base(viewModel)
		{
			Build();
			treeviewParameters.CreateFluentColumnsConfig<DatabaseParameter>()
				.AddColumn("Имя").AddTextRenderer(x => x.Name)
				.AddColumn("Значение").AddTextRenderer(x => x.Value)
				.Finish();
			treeviewParameters.Binding.AddBinding(ViewModel, v => v.Parameters, w => w.ItemsDataSource).InitializeFromSource();
		}

		protected virtual void Build()
		{
			Stetic.Gui.Initialize(this);
			Stetic.BinContainer.Attach(this);
			Name = "Insider.Views.Cloud.DatabaseParametersView";
			scrolledParameters = new ScrolledWindow();
			scrolledParameters.Name = "scrolledParameters";
			scrolledParameters.ShadowType = ShadowType.In;
			treeviewParameters = new yTreeView();
			treeviewParameters.CanFocus = true;
			treeviewParameters.Name = "treeviewParameters";
			scrolledParameters.Add(treeviewParameters);
			Add(scrolledParameters);
			if(Child != null)
				Child.ShowAll();
			Hide();
		}
	}
}
