// Stand-in for the QS framework's "new version available" window (no registry serves it).
using Gtk;
using QS.Utilities;

namespace QS.Updater.App.Views
{
	public class NewVersionView : Gtk.Dialog
	{
		public NewVersionView(IApplicationInfo application, UpdateInfo update)
		{
			Title = "Доступна новая версия";
			Modal = true;
			SetDefaultSize(500, 350);
			var header = new Label { Xalign = 0 };
			header.Markup = $"<b>{GLib.Markup.EscapeText(application.ProductTitle)} {GLib.Markup.EscapeText(update.Version)}</b>"
				+ (update.Date.HasValue ? $" от {update.Date:d}" : "")
				+ $"\nУстановлена версия {VersionHelper.VersionToShortString(application.Version)}.";
			VBox.PackStart(header, false, false, 6);
			var comment = new TextView { Editable = false, WrapMode = WrapMode.Word };
			comment.Buffer.Text = update.Comment ?? "";
			var scrolled = new ScrolledWindow { ShadowType = ShadowType.In };
			scrolled.Add(comment);
			VBox.PackStart(scrolled, true, true, 6);
			AddButton("Закрыть", ResponseType.Close);
			ShowAll();
		}
	}
}
