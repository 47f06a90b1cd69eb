// Stand-in for the QS framework's status bar view model (no registry serves it).
using QS.ViewModels;

namespace QS.Dialog.ViewModels
{
	public class StatusBarViewModel : ViewModelBase
	{
		string userName;
		public string UserName {
			get => userName;
			set => SetField(ref userName, value, () => UserName);
		}
	}
}
