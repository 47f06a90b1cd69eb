// Stand-in for the QS framework's modal progress window (no registry serves it).
using QS.Widgets;

namespace QS.Dialog
{
	public class ModalProgressCreator : IProgressBarDisplayable
	{
		global::Gtk.Window window;
		ProgressWidget progress;

		public void Start(double maxValue = 1, double minValue = 0, string text = null)
		{
			if(window == null) {
				window = new global::Gtk.Window(global::Gtk.WindowType.Toplevel) {
					Title = "Выполнение",
					Modal = true,
					Deletable = false,
					BorderWidth = 12,
					WindowPosition = global::Gtk.WindowPosition.CenterOnParent,
					DefaultWidth = 400,
					TransientFor = GtkUI.GtkMessageDialogsInteractive.ActiveWindow(),
				};
				progress = new ProgressWidget();
				window.Add(progress);
				window.ShowAll();
			}
			progress.Start(maxValue, minValue, text);
		}

		public void Add(double addValue = 1, string text = null) => progress?.Add(addValue, text);

		public void Update(string text) => progress?.Update(text);

		public void Close()
		{
			if(window == null)
				return;
			progress.Close();
			window.Destroy();
			window = null;
			progress = null;
		}
	}
}
