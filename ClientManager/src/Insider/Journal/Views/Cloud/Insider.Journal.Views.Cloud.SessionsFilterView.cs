/*
 * Builds the sessions filter inside a 3×3 table with 6-pixel spacing. Row 0 holds the account
 * caption, the account selector and the show-closed check box in columns 0–2. Row 1 holds the
 * database caption and the database selector in columns 0–1. The widgets are only created here;
 * the constructor binds them to the view model after Build returns.
 */
namespace Insider.Journal.Views.Cloud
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
			this.Name = "Insider.Journal.Views.Cloud.SessionsFilterView";
			this.ytable1 = new global::Gamma.GtkWidgets.yTable();
			this.ytable1.Name = "ytable1";
			this.ytable1.NRows = 3u;
			this.ytable1.NColumns = 3u;
			this.ytable1.RowSpacing = 6u;
			this.ytable1.ColumnSpacing = 6u;

			// Placed in column 2 of row 0, beside the account selector; Fill on both axes keeps it
			// from stretching.
			this.checkShowClosed = new global::Gamma.GtkWidgets.yCheckButton();
			this.checkShowClosed.CanFocus = true;
			this.checkShowClosed.Name = "checkShowClosed";
			this.checkShowClosed.Label = global::Mono.Unix.Catalog.GetString("Показывать завершенные");
			this.checkShowClosed.DrawIndicator = true;
			// UseUnderline lets an underscore in the label mark a mnemonic key; the current text
			// contains none.
			this.checkShowClosed.UseUnderline = true;
			this.ytable1.Add(this.checkShowClosed);
			global::Gtk.Table.TableChild w1 = (global::Gtk.Table.TableChild)this.ytable1[this.checkShowClosed];
			w1.LeftAttach = 2u;
			w1.RightAttach = 3u;
			w1.XOptions = global::Gtk.AttachOptions.Fill;
			w1.YOptions = global::Gtk.AttachOptions.Fill;

			this.entryAccount = new global::QS.Views.Control.EntityEntry();
			this.entryAccount.Events = global::Gdk.EventMask.ButtonPressMask;
			this.entryAccount.Name = "entryAccount";
			this.ytable1.Add(this.entryAccount);
			global::Gtk.Table.TableChild w2 = (global::Gtk.Table.TableChild)this.ytable1[this.entryAccount];
			w2.LeftAttach = 1u;
			w2.RightAttach = 2u;
			w2.YOptions = global::Gtk.AttachOptions.Fill;

			// Row 1, column 1, directly below the account selector, so both selectors share one
			// column width.
			this.entryDatabase = new global::QS.Views.Control.EntityEntry();
			this.entryDatabase.Events = global::Gdk.EventMask.ButtonPressMask;
			this.entryDatabase.Name = "entryDatabase";
			this.ytable1.Add(this.entryDatabase);
			global::Gtk.Table.TableChild w3 = (global::Gtk.Table.TableChild)this.ytable1[this.entryDatabase];
			w3.TopAttach = 1u;
			w3.BottomAttach = 2u;
			w3.LeftAttach = 1u;
			w3.RightAttach = 2u;
			w3.YOptions = global::Gtk.AttachOptions.Fill;

			// With no attach values set, the account caption occupies cell (0,0).
			this.ylabel1 = new global::Gamma.GtkWidgets.yLabel();
			this.ylabel1.Name = "ylabel1";
			this.ylabel1.LabelProp = global::Mono.Unix.Catalog.GetString("Учетная запись:");
			this.ytable1.Add(this.ylabel1);
			global::Gtk.Table.TableChild w4 = (global::Gtk.Table.TableChild)this.ytable1[this.ylabel1];
			w4.XOptions = global::Gtk.AttachOptions.Fill;
			w4.YOptions = global::Gtk.AttachOptions.Fill;

			this.ylabel2 = new global::Gamma.GtkWidgets.yLabel();
			this.ylabel2.Name = "ylabel2";
			// Xalign 1 right-aligns the database caption, so it sits flush against the selector in
			// row 1.
			this.ylabel2.Xalign = 1F;
			this.ylabel2.LabelProp = global::Mono.Unix.Catalog.GetString("База данных:");
			this.ytable1.Add(this.ylabel2);
			global::Gtk.Table.TableChild w5 = (global::Gtk.Table.TableChild)this.ytable1[this.ylabel2];
			w5.TopAttach = 1u;
			w5.BottomAttach = 2u;
			w5.XOptions = global::Gtk.AttachOptions.Fill;
			w5.YOptions = global::Gtk.AttachOptions.Fill;

			this.Add(this.ytable1);
			if(this.Child != null) {
				this.Child.ShowAll();
			}
			// The panel starts hidden, and only its children are shown here.
			this.Hide();
		}
	}
}
