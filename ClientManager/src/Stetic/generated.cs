/*
 * GTK helpers for designer-built widgets: a one-time initialisation flag, an icon loader with
 * fallbacks, and action-group lookup by type or name.
 */
namespace Stetic
{
	internal class Gui
	{
		private static bool initialized;

		internal static void Initialize(Gtk.Widget iconRenderer)
		{
			if(!initialized) {
				initialized = true;
			}
		}
	}

	internal class IconLoader
	{
		public static Gdk.Pixbuf LoadIcon(Gtk.Widget widget, string name, Gtk.IconSize size)
		{
			// First tries the stock icon that the widget can render. The theme is used only when
			// this returns null.
			Gdk.Pixbuf pixbuf = widget.RenderIcon(name, size, null);
			if(pixbuf != null)
				return pixbuf;

			int width, height;
			// Converts the IconSize enum to pixels. Only the width is used afterwards, so the
			// drawn fallback is square.
			Gtk.Icon.SizeLookup(size, out width, out height);
			try {
				return Gtk.IconTheme.Default.LoadIcon(name, width, 0);
			}
			catch(System.Exception) {
				// Retries once with the missing-image icon. The recursion ends because that call
				// already has the fallback name.
				if(name != "gtk-missing-image")
					return LoadIcon(widget, "gtk-missing-image", size);

				// Draws a white square with a black border and a red cross. For example, with
				// width 16 the lines run from (4,4) to (11,11) and from (11,4) to (4,11).
				Gdk.Pixmap pixmap = new Gdk.Pixmap(Gdk.Screen.Default.RootWindow, width, width);
				Gdk.GC gc = new Gdk.GC(pixmap);
				gc.RgbFgColor = new Gdk.Color(255, 255, 255);
				pixmap.DrawRectangle(gc, true, 0, 0, width, width);
				gc.RgbFgColor = new Gdk.Color(0, 0, 0);
				pixmap.DrawRectangle(gc, false, 0, 0, width - 1, width - 1);
				gc.SetLineAttributes(3, Gdk.LineStyle.Solid, Gdk.CapStyle.Round, Gdk.JoinStyle.Round);
				gc.RgbFgColor = new Gdk.Color(255, 0, 0);
				pixmap.DrawLine(gc, width / 4, width / 4, width - 1 - width / 4, width - 1 - width / 4);
				pixmap.DrawLine(gc, width - 1 - width / 4, width / 4, width / 4, width - 1 - width / 4);
				return Gdk.Pixbuf.FromDrawable(pixmap, pixmap.Colormap, 0, 0, 0, 0, width, width);
			}
		}
	}

	internal class ActionGroups
	{
		public static Gtk.ActionGroup GetActionGroup(System.Type type)
		{
			return GetActionGroup(type.FullName);
		}

		/// <summary>
		/// Returns null for every name, so the Type overload returns null too.
		/// </summary>
		public static Gtk.ActionGroup GetActionGroup(string name)
		{
			return null;
		}
	}
}
