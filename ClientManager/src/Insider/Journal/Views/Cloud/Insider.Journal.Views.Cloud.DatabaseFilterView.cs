/*
 * Builds the database filter's widget tree as a 3×3 table with 6-pixel gaps, holding a caption and
 * an entity selector in its top row. The constructor fills the selector with a view model only
 * after this layout exists. The remaining rows and the last column stay empty.
 */
namespace Insider.Journal.Views.Cloud
{
	public partial class DatabaseFilterView
	{
		private global::Gamma.GtkWidgets.yTable ytableAll;

		private global::QS.Views.Control.EntityEntry entryAccount;

		private global::Gamma.GtkWidgets.yLabel ylabel1;

		protected virtual void Build()
		{
			global::Stetic.Gui.Initialize(this);
			global::Stetic.BinContainer.Attach(this);
			this.Name = "Insider.Journal.Views.Cloud.DatabaseFilterView";
			this.ytableAll = new global::Gamma.GtkWidgets.yTable();
			this.ytableAll.Name = "ytableAll";
			this.ytableAll.NRows = 3u;
			this.ytableAll.NColumns = 3u;
			this.ytableAll.RowSpacing = 6u;
			this.ytableAll.ColumnSpacing = 6u;

			this.entryAccount = new global::QS.Views.Control.EntityEntry();
			this.entryAccount.Events = global::Gdk.EventMask.ButtonPressMask;
			this.entryAccount.Name = "entryAccount";
			// Column 1 of row 0, to the right of the caption; only vertical growth is limited to
			// Fill.
			this.ytableAll.Add(this.entryAccount);
			global::Gtk.Table.TableChild w1 = (global::Gtk.Table.TableChild)this.ytableAll[this.entryAccount];
			w1.LeftAttach = 1u;
			w1.RightAttach = 2u;
			w1.YOptions = global::Gtk.AttachOptions.Fill;

			this.ylabel1 = new global::Gamma.GtkWidgets.yLabel();
			this.ylabel1.Name = "ylabel1";
			this.ylabel1.LabelProp = global::Mono.Unix.Catalog.GetString("Учетная запись:");
			// The default attach values put the caption in cell (0,0); Fill on both axes keeps it
			// at its natural size.
			this.ytableAll.Add(this.ylabel1);
			global::Gtk.Table.TableChild w2 = (global::Gtk.Table.TableChild)this.ytableAll[this.ylabel1];
			w2.XOptions = global::Gtk.AttachOptions.Fill;
			w2.YOptions = global::Gtk.AttachOptions.Fill;

			this.Add(this.ytableAll);
			if(this.Child != null) {
				this.Child.ShowAll();
			}
			// Hidden by default, so the hosting journal decides when the filter becomes visible.
			this.Hide();
		}
	}
}
