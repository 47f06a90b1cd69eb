using BRAVEBEX.Project.ViewModels;

namespace BRAVEBEX.Project.Views
{
	public class AboutView : Gtk.AboutDialog
	{
		public AboutView(AboutViewModel viewModel)
		{
			Title = "О программе";
			ProgramName = viewModel.ProductTitle;
			Version = viewModel.Version;
			Comments = viewModel.Description;
		}
	}
}
