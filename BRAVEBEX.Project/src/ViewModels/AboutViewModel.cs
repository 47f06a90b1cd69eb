/*
 * Copies the product title, the description and the version, shortened by VersionHelper, from the
 * application info once at construction, for the about dialog.
 */
using QS.Updater;
using QS.Utilities;
using QS.ViewModels;

namespace BRAVEBEX.Project.ViewModels
{
	public class AboutViewModel : ViewModelBase
	{
		public AboutViewModel(IApplicationInfo applicationInfo)
		{
			ProductTitle = applicationInfo.ProductTitle;
			Version = VersionHelper.VersionToShortString(applicationInfo.Version);
			Description = applicationInfo.Description;
		}

		public string ProductTitle { get; }
		public string Version { get; }
		public string Description { get; }
	}
}
