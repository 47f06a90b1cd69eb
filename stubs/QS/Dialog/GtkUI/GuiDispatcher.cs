// Stand-in for the QS framework's GUI-thread dispatchers (no registry serves it).
using System;

namespace QS.Dialog
{
	public interface IGuiDispatcher
	{
		void RunInGuiThread(Action action);
	}

	public interface ITrackerActionInvoker
	{
	}
}

namespace QS.Dialog.GtkUI
{
	public class GtkGuiDispatcher : IGuiDispatcher
	{
		public void RunInGuiThread(Action action) => global::Gtk.Application.Invoke((s, e) => action());
	}

	public class GuiTrackerInvoker : ITrackerActionInvoker
	{
	}
}
