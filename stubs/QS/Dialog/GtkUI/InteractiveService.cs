// Stand-in for the QS framework's GTK message and question dialogs (no registry serves it).
using System.Linq;

namespace QS.Dialog.GtkUI
{
	public class GtkMessageDialogsInteractive : IInteractiveMessage
	{
		public void ShowMessage(ImportanceLevel level, string message, string title = null)
		{
			var type = level == ImportanceLevel.Error ? global::Gtk.MessageType.Error
				: level == ImportanceLevel.Warning ? global::Gtk.MessageType.Warning : global::Gtk.MessageType.Info;
			RunDialog(type, global::Gtk.ButtonsType.Ok, message, title);
		}

		internal static global::Gtk.ResponseType RunDialog(global::Gtk.MessageType type, global::Gtk.ButtonsType buttons, string message, string title)
		{
			var dialog = new global::Gtk.MessageDialog(ActiveWindow(), global::Gtk.DialogFlags.Modal | global::Gtk.DialogFlags.DestroyWithParent, type, buttons, false, "{0}", message);
			if(title != null)
				dialog.Title = title;
			try {
				return (global::Gtk.ResponseType)dialog.Run();
			}
			finally {
				dialog.Destroy();
			}
		}

		internal static global::Gtk.Window ActiveWindow() => global::Gtk.Window.ListToplevels().FirstOrDefault(window => window.IsActive);
	}

	public class GtkQuestionDialogsInteractive : IInteractiveQuestion
	{
		public bool Question(string message, string title = null)
			=> GtkMessageDialogsInteractive.RunDialog(global::Gtk.MessageType.Question, global::Gtk.ButtonsType.YesNo, message, title) == global::Gtk.ResponseType.Yes;
	}

	public class InteractiveService : IInteractiveService
	{
		readonly GtkMessageDialogsInteractive messages = new GtkMessageDialogsInteractive();
		readonly GtkQuestionDialogsInteractive questions = new GtkQuestionDialogsInteractive();

		public void ShowMessage(ImportanceLevel level, string message, string title = null) => messages.ShowMessage(level, message, title);

		public bool Question(string message, string title = null) => questions.Question(message, title);
	}

	public class GtkClipboardService : IClipboardService
	{
	}
}
