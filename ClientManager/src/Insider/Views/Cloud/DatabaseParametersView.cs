/*
 * Gtk view that shows the view model's Parameters as a name and value list. Build creates the
 * scrolled tree view in code and must run before the columns and binding are set up, since both
 * use treeviewParameters.
 */
using Gamma.GtkWidgets;
using Gtk;
using Insider.ViewModels.Cloud;
using QS.Views;

namespace Insider.Views.Cloud
{
	public class DatabaseParametersView : ViewBase<DatabaseParametersViewModel>
	{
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
			Name = "Insider.Views.Cloud.DatabaseParametersView";
			var scrolledParameters = new ScrolledWindow { Name = "scrolledParameters", ShadowType = ShadowType.In };
			treeviewParameters = new yTreeView { Name = "treeviewParameters", CanFocus = true };
			scrolledParameters.Add(treeviewParameters);
			Add(scrolledParameters);
			if(Child != null)
				Child.ShowAll();
			// The child tree is shown, but the view itself stays hidden until its container shows
			// it.
			Hide();
		}
	}
}
