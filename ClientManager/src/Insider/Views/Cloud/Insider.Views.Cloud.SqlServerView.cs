/*
 * Lays out the SQL server dialog inside a vertical box. A button row holds Save, Cancel and a
 * separator packed from the end. Below it, a table pairs right-aligned labels with inputs for
 * server address, service user, service password and a scrolled comment. Build only creates and
 * arranges the widgets; SqlServerView's constructor calls it first, then binds these fields to the
 * entity and calls CommonButtonSubscription. Extra height flows to the table and then to the
 * comment area.
 */
namespace Insider.Views.Cloud
{
	public partial class SqlServerView
	{
		/// <summary>
		/// vbox1 is the bin's one child: the button row at position 0 sits over the field table at
		/// position 1.
		/// </summary>
		private global::Gtk.VBox vbox1;

		private global::Gtk.HBox hbox1;

		private global::Gtk.Button buttonSave;

		private global::Gtk.Button buttonCancel;

		private global::Gtk.VSeparator vseparator1;

		private global::Gtk.Table table1;

		/// <summary>
		/// Holds textComment so a long comment scrolls inside its cell rather than growing the
		/// dialog.
		/// </summary>
		private global::Gtk.ScrolledWindow GtkScrolledWindow;

		private global::Gamma.GtkWidgets.yTextView textComment;

		private global::Gamma.GtkWidgets.yEntry yentryAddress;

		private global::Gamma.GtkWidgets.yEntry yentryLogin;

		private global::Gamma.GtkWidgets.yEntry yentryPassword;

		private global::Gamma.GtkWidgets.yLabel ylabel1;

		private global::Gamma.GtkWidgets.yLabel ylabel2;

		private global::Gamma.GtkWidgets.yLabel ylabel3;

		private global::Gamma.GtkWidgets.yLabel ylabel4;

		protected virtual void Build()
		{
			global::Stetic.Gui.Initialize(this);
			// Widget Insider.Views.Cloud.SqlServerView
			global::Stetic.BinContainer.Attach(this);
			this.Name = "Insider.Views.Cloud.SqlServerView";
			// Container child vbox1
			this.vbox1 = new global::Gtk.VBox();
			this.vbox1.Name = "vbox1";
			this.vbox1.Spacing = 6;
			// Container child hbox1
			this.hbox1 = new global::Gtk.HBox();
			this.hbox1.Name = "hbox1";
			this.hbox1.Spacing = 6;
			this.buttonSave = new global::Gtk.Button();
			this.buttonSave.CanFocus = true;
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.UseUnderline = true;
			this.buttonSave.Label = global::Mono.Unix.Catalog.GetString("Сохранить");
			global::Gtk.Image saveImage = new global::Gtk.Image();
			saveImage.Pixbuf = global::Stetic.IconLoader.LoadIcon(this, "gtk-floppy", global::Gtk.IconSize.Menu);
			this.buttonSave.Image = saveImage;
			this.hbox1.Add(this.buttonSave);
			global::Gtk.Box.BoxChild buttonSaveChild = ((global::Gtk.Box.BoxChild)(this.hbox1[this.buttonSave]));
			// Position 0 with Expand and Fill off keeps Save at its natural size at the start of
			// the row.
			buttonSaveChild.Position = 0;
			buttonSaveChild.Expand = false;
			buttonSaveChild.Fill = false;
			this.buttonCancel = new global::Gtk.Button();
			this.buttonCancel.CanFocus = true;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseUnderline = true;
			this.buttonCancel.Label = global::Mono.Unix.Catalog.GetString("Отмена");
			global::Gtk.Image cancelImage = new global::Gtk.Image();
			cancelImage.Pixbuf = global::Stetic.IconLoader.LoadIcon(this, "gtk-revert-to-saved", global::Gtk.IconSize.Menu);
			this.buttonCancel.Image = cancelImage;
			this.hbox1.Add(this.buttonCancel);
			global::Gtk.Box.BoxChild buttonCancelChild = ((global::Gtk.Box.BoxChild)(this.hbox1[this.buttonCancel]));
			buttonCancelChild.Position = 1;
			// Fill keeps its default here, which has no visible effect while Expand is false.
			buttonCancelChild.Expand = false;
			this.vseparator1 = new global::Gtk.VSeparator();
			this.vseparator1.Name = "vseparator1";
			this.hbox1.Add(this.vseparator1);
			global::Gtk.Box.BoxChild vseparator1Child = ((global::Gtk.Box.BoxChild)(this.hbox1[this.vseparator1]));
			// PackType.End puts the separator at the far end of the row, away from the two buttons
			// packed from the start.
			vseparator1Child.PackType = global::Gtk.PackType.End;
			vseparator1Child.Position = 3;
			vseparator1Child.Expand = false;
			vseparator1Child.Fill = false;
			this.vbox1.Add(this.hbox1);
			global::Gtk.Box.BoxChild hbox1Child = ((global::Gtk.Box.BoxChild)(this.vbox1[this.hbox1]));
			hbox1Child.Position = 0;
			// Expand and Fill off keep the button row at its natural height, so extra window
			// height goes to the table below.
			hbox1Child.Expand = false;
			hbox1Child.Fill = false;
			// Container child table1
			this.table1 = new global::Gtk.Table(4u, 2u, false);
			this.table1.Name = "table1";
			this.table1.RowSpacing = 6u;
			this.table1.ColumnSpacing = 6u;
			this.GtkScrolledWindow = new global::Gtk.ScrolledWindow();
			this.GtkScrolledWindow.Name = "GtkScrolledWindow";
			this.GtkScrolledWindow.ShadowType = global::Gtk.ShadowType.In;
			this.textComment = new global::Gamma.GtkWidgets.yTextView();
			this.textComment.CanFocus = true;
			this.textComment.Name = "textComment";
			this.GtkScrolledWindow.Add(this.textComment);
			this.table1.Add(this.GtkScrolledWindow);
			global::Gtk.Table.TableChild scrolledWindowChild = ((global::Gtk.Table.TableChild)(this.table1[this.GtkScrolledWindow]));
			// Top 3 to bottom 4 and left 1 to right 2 is the bottom-right cell. YOptions is not
			// set, so its default Expand and Fill make this the only child of the table that grows
			// taller with the dialog.
			scrolledWindowChild.TopAttach = 3u;
			scrolledWindowChild.BottomAttach = 4u;
			scrolledWindowChild.LeftAttach = 1u;
			scrolledWindowChild.RightAttach = 2u;
			scrolledWindowChild.XOptions = global::Gtk.AttachOptions.Fill;
			this.yentryAddress = new global::Gamma.GtkWidgets.yEntry();
			this.yentryAddress.CanFocus = true;
			this.yentryAddress.Name = "yentryAddress";
			this.yentryAddress.IsEditable = true;
			this.yentryAddress.InvisibleChar = '●';
			this.table1.Add(this.yentryAddress);
			global::Gtk.Table.TableChild yentryAddressChild = ((global::Gtk.Table.TableChild)(this.table1[this.yentryAddress]));
			// No XOptions is set, so this entry expands horizontally and widens column 1 as the
			// dialog grows.
			yentryAddressChild.LeftAttach = 1u;
			yentryAddressChild.RightAttach = 2u;
			yentryAddressChild.YOptions = global::Gtk.AttachOptions.Fill;
			this.yentryLogin = new global::Gamma.GtkWidgets.yEntry();
			this.yentryLogin.CanFocus = true;
			this.yentryLogin.Name = "yentryLogin";
			this.yentryLogin.IsEditable = true;
			this.yentryLogin.InvisibleChar = '●';
			this.table1.Add(this.yentryLogin);
			global::Gtk.Table.TableChild yentryLoginChild = ((global::Gtk.Table.TableChild)(this.table1[this.yentryLogin]));
			yentryLoginChild.TopAttach = 1u;
			yentryLoginChild.BottomAttach = 2u;
			yentryLoginChild.LeftAttach = 1u;
			yentryLoginChild.RightAttach = 2u;
			yentryLoginChild.YOptions = global::Gtk.AttachOptions.Fill;
			this.yentryPassword = new global::Gamma.GtkWidgets.yEntry();
			this.yentryPassword.CanFocus = true;
			this.yentryPassword.Name = "yentryPassword";
			this.yentryPassword.IsEditable = true;
			this.yentryPassword.InvisibleChar = '●';
			this.table1.Add(this.yentryPassword);
			global::Gtk.Table.TableChild yentryPasswordChild = ((global::Gtk.Table.TableChild)(this.table1[this.yentryPassword]));
			yentryPasswordChild.TopAttach = 2u;
			yentryPasswordChild.BottomAttach = 3u;
			yentryPasswordChild.LeftAttach = 1u;
			yentryPasswordChild.RightAttach = 2u;
			// Fill without Expand: this entry does not widen column 1 itself, but it still fills
			// the width the other entries give that column.
			yentryPasswordChild.XOptions = global::Gtk.AttachOptions.Fill;
			yentryPasswordChild.YOptions = global::Gtk.AttachOptions.Fill;
			this.ylabel1 = new global::Gamma.GtkWidgets.yLabel();
			this.ylabel1.Name = "ylabel1";
			// Xalign 1 right-aligns the label text against the input in column 1.
			this.ylabel1.Xalign = 1F;
			this.ylabel1.LabelProp = global::Mono.Unix.Catalog.GetString("Адрес сервера:");
			this.table1.Add(this.ylabel1);
			global::Gtk.Table.TableChild ylabel1Child = ((global::Gtk.Table.TableChild)(this.table1[this.ylabel1]));
			// Default attach values of 0 and 1 place this label in the top-left cell, beside the
			// address entry.
			ylabel1Child.XOptions = global::Gtk.AttachOptions.Fill;
			ylabel1Child.YOptions = global::Gtk.AttachOptions.Fill;
			this.ylabel2 = new global::Gamma.GtkWidgets.yLabel();
			this.ylabel2.Name = "ylabel2";
			this.ylabel2.Xalign = 1F;
			this.ylabel2.LabelProp = global::Mono.Unix.Catalog.GetString("Пользователь сервиса:");
			this.table1.Add(this.ylabel2);
			global::Gtk.Table.TableChild ylabel2Child = ((global::Gtk.Table.TableChild)(this.table1[this.ylabel2]));
			ylabel2Child.TopAttach = 1u;
			ylabel2Child.BottomAttach = 2u;
			ylabel2Child.XOptions = global::Gtk.AttachOptions.Fill;
			ylabel2Child.YOptions = global::Gtk.AttachOptions.Fill;
			this.ylabel3 = new global::Gamma.GtkWidgets.yLabel();
			this.ylabel3.Name = "ylabel3";
			this.ylabel3.Xalign = 1F;
			this.ylabel3.LabelProp = global::Mono.Unix.Catalog.GetString("Пароль сервиса:");
			this.table1.Add(this.ylabel3);
			global::Gtk.Table.TableChild ylabel3Child = ((global::Gtk.Table.TableChild)(this.table1[this.ylabel3]));
			ylabel3Child.TopAttach = 2u;
			ylabel3Child.BottomAttach = 3u;
			ylabel3Child.XOptions = global::Gtk.AttachOptions.Fill;
			ylabel3Child.YOptions = global::Gtk.AttachOptions.Fill;
			this.ylabel4 = new global::Gamma.GtkWidgets.yLabel();
			this.ylabel4.Name = "ylabel4";
			this.ylabel4.Xalign = 1F;
			// Yalign 0 lifts the label to the top of its row, which is tall because the comment
			// area expands, so it lines up with the first line of text.
			this.ylabel4.Yalign = 0F;
			this.ylabel4.LabelProp = global::Mono.Unix.Catalog.GetString("Комментарий:");
			this.table1.Add(this.ylabel4);
			global::Gtk.Table.TableChild ylabel4Child = ((global::Gtk.Table.TableChild)(this.table1[this.ylabel4]));
			ylabel4Child.TopAttach = 3u;
			ylabel4Child.BottomAttach = 4u;
			ylabel4Child.XOptions = global::Gtk.AttachOptions.Fill;
			ylabel4Child.YOptions = global::Gtk.AttachOptions.Fill;
			this.vbox1.Add(this.table1);
			global::Gtk.Box.BoxChild table1Child = ((global::Gtk.Box.BoxChild)(this.vbox1[this.table1]));
			// Only Position is set, so the table keeps the Box default of expanding and takes the
			// height the button row leaves.
			table1Child.Position = 1;
			this.Add(this.vbox1);
			// ShowAll makes the whole widget tree visible, while Hide leaves the dialog itself
			// hidden until its host shows it.
			if ((this.Child != null))
			{
				this.Child.ShowAll();
			}
			this.Hide();
		}
	}
}
