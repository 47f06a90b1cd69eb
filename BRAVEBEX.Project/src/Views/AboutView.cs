/*
 * A GTK about dialog filled from AboutViewModel's title, version and description.
 */
using BRAVEBEX.Project.ViewModels;

namespace BRAVEBEX.Project.Views
{
	public class AboutView : Gtk.AboutDialog
	{
		public AboutView(AboutViewModel viewModel)
		{
			ProgramName = viewModel.ProductTitle;
			Title = "О программе";
			Version = viewModel.Version;
			Comments = viewModel.Description;
		}
	}
}
