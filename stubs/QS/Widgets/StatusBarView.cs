// Stand-in for the QS framework's status bar widget (no registry serves it).
using System.ComponentModel;
using Gtk;
using QS.Dialog.ViewModels;

namespace QS.Widgets
{
	public class StatusBarView : HBox
	{
		readonly Label labelUser = new Label { Xalign = 0 };

		public StatusBarView()
		{
			BorderWidth = 2;
			PackStart(labelUser, true, true, 0);
			labelUser.Show();
		}

		StatusBarViewModel viewModel;
		public StatusBarViewModel ViewModel {
			get => viewModel;
			set {
				viewModel = value;
				viewModel.PropertyChanged += OnViewModelChanged;
				OnViewModelChanged(this, new PropertyChangedEventArgs(null));
			}
		}

		void OnViewModelChanged(object sender, PropertyChangedEventArgs e)
		{
			labelUser.Text = string.IsNullOrEmpty(viewModel.UserName) ? string.Empty : "Пользователь: " + viewModel.UserName;
		}
	}
}
