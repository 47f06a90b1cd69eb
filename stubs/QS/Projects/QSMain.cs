// Stand-in for the QS framework's project helpers (no registry serves it).
using System;

namespace QSProjectsLib
{
	public static class QSMain
	{
		public static void ErrorMessage(Gtk.Window parent, Exception ex)
		{
			var dialog = new Gtk.MessageDialog(parent, Gtk.DialogFlags.Modal | Gtk.DialogFlags.DestroyWithParent,
				Gtk.MessageType.Error, Gtk.ButtonsType.Close, false, "{0}", "Произошла ошибка: " + ex.Message) {
				Title = "Ошибка",
			};
			dialog.Run();
			dialog.Destroy();
		}
	}
}
