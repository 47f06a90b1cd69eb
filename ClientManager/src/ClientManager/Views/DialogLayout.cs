/*
 * Both helpers translate their captions through Catalog.GetString. SaveCancelButtons returns the
 * row and hands back the two buttons through out parameters, so the caller can keep them in its
 * own fields, as AccountView does.
 */
using Gtk;
using Mono.Unix;

namespace ClientManager.Views
{
	/// <summary>Parts of the hand-built entity dialogs: the Save and Cancel row and the captioned rows of a table.</summary>
	static class DialogLayout
	{
		public static HBox SaveCancelButtons(Widget owner, out Button buttonSave, out Button buttonCancel)
		{
			var hbox = new HBox { Name = "hbox1", Spacing = 6 };
			buttonSave = new Button { CanFocus = true, Name = "buttonSave", UseUnderline = true, Label = Catalog.GetString("Сохранить") };
			// Stock icons are loaded through the owner widget, at menu size, to sit beside the
			// underlined label.
			buttonSave.Image = new Image(Stetic.IconLoader.LoadIcon(owner, "gtk-floppy", IconSize.Menu));
			hbox.PackStart(buttonSave, false, false, 0);
			buttonCancel = new Button { CanFocus = true, Name = "buttonCancel", UseUnderline = true, Label = Catalog.GetString("Отмена") };
			buttonCancel.Image = new Image(Stetic.IconLoader.LoadIcon(owner, "gtk-revert-to-saved", IconSize.Menu));
			hbox.PackStart(buttonCancel, false, false, 0);
			return hbox;
		}

		public static void AddRow(this Table table, uint row, string caption, Widget widget)
		{
			// The caption goes right-aligned into column 0 and the widget into column 1, which
			// alone expands horizontally; each covers only the given row.
			table.Attach(new Label(Catalog.GetString(caption)) { Xalign = 1F }, 0, 1, row, row + 1, AttachOptions.Fill, AttachOptions.Fill, 0, 0);
			table.Attach(widget, 1, 2, row, row + 1, AttachOptions.Expand | AttachOptions.Fill, AttachOptions.Fill, 0, 0);
		}
	}
}
