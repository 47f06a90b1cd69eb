/*
 * Lays out the cloud-user filter as one row of a 3×3 table with 6-pixel spacing, holding an
 * account label and an entity selector. Only the first row and the first two columns are used. The
 * selector has no view model until the constructor assigns one after Build.
 */
namespace Insider.Journal.Views.Cloud
{
	public partial class CloudUserFilterView
	{
		private global::Gamma.GtkWidgets.yTable ytable1;

		private global::QS.Views.Control.EntityEntry entryAccount;

		private global::Gamma.GtkWidgets.yLabel ylabel1;

		protected virtual void Build()
		{
			global::Stetic.Gui.Initialize(this);
			global::Stetic.BinContainer.Attach(this);
			this.Name = "Insider.Journal.Views.Cloud.CloudUserFilterView";
			this.ytable1 = new global::Gamma.GtkWidgets.yTable();
			this.ytable1.Name = "ytable1";
			this.ytable1.NRows = 3u;
			this.ytable1.NColumns = 3u;
			this.ytable1.RowSpacing = 6u;
			this.ytable1.ColumnSpacing = 6u;

			this.entryAccount = new global::QS.Views.Control.EntityEntry();
			this.entryAccount.Events = global::Gdk.EventMask.ButtonPressMask;
			this.entryAccount.Name = "entryAccount";
			// The selector spans columns 1–2 of row 0, with row attach left at the default; it can
			// grow horizontally, but Fill stops vertical growth.
			this.ytable1.Add(this.entryAccount);
			global::Gtk.Table.TableChild w1 = (global::Gtk.Table.TableChild)this.ytable1[this.entryAccount];
			w1.LeftAttach = 1u;
			w1.RightAttach = 2u;
			w1.YOptions = global::Gtk.AttachOptions.Fill;

			this.ylabel1 = new global::Gamma.GtkWidgets.yLabel();
			this.ylabel1.Name = "ylabel1";
			this.ylabel1.LabelProp = global::Mono.Unix.Catalog.GetString("Учетная запись:");
			this.ytable1.Add(this.ylabel1);
			// With no attach values set, the label takes cell (0,0) to the left of the selector.
			global::Gtk.Table.TableChild w2 = (global::Gtk.Table.TableChild)this.ytable1[this.ylabel1];
			w2.XOptions = global::Gtk.AttachOptions.Fill;
			w2.YOptions = global::Gtk.AttachOptions.Fill;

			this.Add(this.ytable1);
			if(this.Child != null) {
				this.Child.ShowAll();
			}
			// Children are shown, but the panel itself stays hidden until its container shows it.
			this.Hide();
		}
	}
}
