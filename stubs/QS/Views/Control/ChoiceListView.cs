// Stand-in for the QS framework's check-list widget (no registry serves it).
using QS.ViewModels.Control;

namespace QS.Views.Control
{
	public class ChoiceListView : Gtk.VBox
	{
		IChoiceListViewModel viewModel;
		public IChoiceListViewModel ViewModel {
			get => viewModel;
			set {
				viewModel = value;
				foreach(var item in viewModel.Items) {
					var check = new Gtk.CheckButton(item.Title) { Active = item.Selected };
					check.Toggled += (sender, e) => item.Selected = check.Active;
					PackStart(check, false, false, 0);
				}
				ShowAll();
			}
		}
	}
}
