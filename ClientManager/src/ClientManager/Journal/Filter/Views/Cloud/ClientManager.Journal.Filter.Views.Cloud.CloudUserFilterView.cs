/*
 * Creates the cloud user filter's layout: a three-by-three yTable with an account label at row 0,
 * column 0 and an account EntityEntry beside it in column 1. The CloudUserFilterView constructor
 * sets the entry's view model after Build. The view itself stays hidden while the table's widgets
 * are shown.
 */
namespace ClientManager.Journal.Filter.Views.Cloud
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
			this.Name = "ClientManager.Journal.Filter.Views.Cloud.CloudUserFilterView";
			this.ytable1 = new global::Gamma.GtkWidgets.yTable();
			this.ytable1.Name = "ytable1";
			this.ytable1.NRows = 3;
			this.ytable1.NColumns = 3;
			this.ytable1.RowSpacing = 6;
			this.ytable1.ColumnSpacing = 6;
			this.entryAccount = new global::QS.Views.Control.EntityEntry();
			// ButtonPressMask lets the entry receive mouse button presses.
			this.entryAccount.Events = global::Gdk.EventMask.ButtonPressMask;
			this.entryAccount.Name = "entryAccount";
			this.ytable1.Add(this.entryAccount);
			global::Gtk.Table.TableChild accountChild = ((global::Gtk.Table.TableChild)(this.ytable1[this.entryAccount]));
			accountChild.LeftAttach = 1;
			accountChild.RightAttach = 2;
			// Only YOptions is set, so the entry keeps the default horizontal options and can
			// widen, while the label is held to Fill.
			accountChild.YOptions = global::Gtk.AttachOptions.Fill;
			this.ylabel1 = new global::Gamma.GtkWidgets.yLabel();
			this.ylabel1.Name = "ylabel1";
			this.ylabel1.LabelProp = global::Mono.Unix.Catalog.GetString("Учетная запись:");
			this.ytable1.Add(this.ylabel1);
			global::Gtk.Table.TableChild label1Child = ((global::Gtk.Table.TableChild)(this.ytable1[this.ylabel1]));
			label1Child.XOptions = global::Gtk.AttachOptions.Fill;
			label1Child.YOptions = global::Gtk.AttachOptions.Fill;
			this.Add(this.ytable1);
			if ((this.Child != null))
			{
				this.Child.ShowAll();
			}
			this.Hide();
		}
	}
}
