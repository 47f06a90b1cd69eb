/*
 * Lays out the sessions filter in a three-by-three yTable. Row 0 holds the account label, the
 * account EntityEntry and the show-closed check box in columns 0 to 2. Row 1 holds the database
 * label and the database EntityEntry in columns 0 and 1. Build only creates and places the
 * widgets; the SessionsFilterView constructor afterwards binds the check box and gives the two
 * entries their view models.
 */
namespace ClientManager.Journal.Filter.Views.Cloud
{
	public partial class SessionsFilterView
	{
		private global::Gamma.GtkWidgets.yTable ytable1;

		private global::Gamma.GtkWidgets.yCheckButton checkShowClosed;

		private global::QS.Views.Control.EntityEntry entryAccount;

		private global::QS.Views.Control.EntityEntry entryDatabase;

		private global::Gamma.GtkWidgets.yLabel ylabel1;

		private global::Gamma.GtkWidgets.yLabel ylabel2;

		protected virtual void Build()
		{
			global::Stetic.Gui.Initialize(this);
			global::Stetic.BinContainer.Attach(this);
			this.Name = "ClientManager.Journal.Filter.Views.Cloud.SessionsFilterView";
			this.ytable1 = new global::Gamma.GtkWidgets.yTable();
			this.ytable1.Name = "ytable1";
			this.ytable1.NRows = 3;
			this.ytable1.NColumns = 3;
			this.ytable1.RowSpacing = 6;
			this.ytable1.ColumnSpacing = 6;
			this.checkShowClosed = new global::Gamma.GtkWidgets.yCheckButton();
			this.checkShowClosed.CanFocus = true;
			this.checkShowClosed.Name = "checkShowClosed";
			this.checkShowClosed.Label = global::Mono.Unix.Catalog.GetString("Показывать завершенные");
			this.checkShowClosed.DrawIndicator = true;
			this.checkShowClosed.UseUnderline = true;
			this.ytable1.Add(this.checkShowClosed);
			// Column 2 of row 0, the table's last used column, to the right of the account entry.
			global::Gtk.Table.TableChild showClosedChild = ((global::Gtk.Table.TableChild)(this.ytable1[this.checkShowClosed]));
			showClosedChild.LeftAttach = 2;
			showClosedChild.RightAttach = 3;
			showClosedChild.XOptions = global::Gtk.AttachOptions.Fill;
			showClosedChild.YOptions = global::Gtk.AttachOptions.Fill;
			this.entryAccount = new global::QS.Views.Control.EntityEntry();
			this.entryAccount.Events = global::Gdk.EventMask.ButtonPressMask;
			this.entryAccount.Name = "entryAccount";
			this.ytable1.Add(this.entryAccount);
			global::Gtk.Table.TableChild accountChild = ((global::Gtk.Table.TableChild)(this.ytable1[this.entryAccount]));
			accountChild.LeftAttach = 1;
			accountChild.RightAttach = 2;
			// XOptions is left at the default so the entry can widen; the labels and the check box
			// are held to Fill.
			accountChild.YOptions = global::Gtk.AttachOptions.Fill;
			this.entryDatabase = new global::QS.Views.Control.EntityEntry();
			this.entryDatabase.Events = global::Gdk.EventMask.ButtonPressMask;
			this.entryDatabase.Name = "entryDatabase";
			this.ytable1.Add(this.entryDatabase);
			// Row 1, column 1, directly under entryAccount, so both entity entries share a column.
			global::Gtk.Table.TableChild databaseChild = ((global::Gtk.Table.TableChild)(this.ytable1[this.entryDatabase]));
			databaseChild.TopAttach = 1;
			databaseChild.BottomAttach = 2;
			databaseChild.LeftAttach = 1;
			databaseChild.RightAttach = 2;
			databaseChild.YOptions = global::Gtk.AttachOptions.Fill;
			this.ylabel1 = new global::Gamma.GtkWidgets.yLabel();
			this.ylabel1.Name = "ylabel1";
			this.ylabel1.LabelProp = global::Mono.Unix.Catalog.GetString("Учетная запись:");
			this.ytable1.Add(this.ylabel1);
			global::Gtk.Table.TableChild label1Child = ((global::Gtk.Table.TableChild)(this.ytable1[this.ylabel1]));
			label1Child.XOptions = global::Gtk.AttachOptions.Fill;
			label1Child.YOptions = global::Gtk.AttachOptions.Fill;
			this.ylabel2 = new global::Gamma.GtkWidgets.yLabel();
			this.ylabel2.Name = "ylabel2";
			// Only ylabel2 sets Xalign 1, which right-aligns its text; ylabel1 keeps the label's
			// default alignment.
			this.ylabel2.Xalign = 1F;
			this.ylabel2.LabelProp = global::Mono.Unix.Catalog.GetString("База данных:");
			this.ytable1.Add(this.ylabel2);
			global::Gtk.Table.TableChild label2Child = ((global::Gtk.Table.TableChild)(this.ytable1[this.ylabel2]));
			label2Child.TopAttach = 1;
			label2Child.BottomAttach = 2;
			label2Child.XOptions = global::Gtk.AttachOptions.Fill;
			label2Child.YOptions = global::Gtk.AttachOptions.Fill;
			this.Add(this.ytable1);
			if ((this.Child != null))
			{
				this.Child.ShowAll();
			}
			// The table's widgets are shown above, but the view itself stays hidden until its host
			// shows it.
			this.Hide();
		}
	}
}
