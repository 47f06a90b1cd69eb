/*
 * Lays out the database filter: ytableAll, a three-by-three yTable, with an account label at row
 * 0, column 0 and an account EntityEntry in column 1 of the same row. The entry gets its view
 * model later, in the DatabaseFilterView constructor after Build. The view is left hidden for its
 * host to show.
 */
namespace ClientManager.Journal.Filter.Views.Cloud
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
			this.Name = "ClientManager.Journal.Filter.Views.Cloud.DatabaseFilterView";
			this.ytableAll = new global::Gamma.GtkWidgets.yTable();
			this.ytableAll.Name = "ytableAll";
			this.ytableAll.NRows = 3;
			this.ytableAll.NColumns = 3;
			this.ytableAll.RowSpacing = 6;
			this.ytableAll.ColumnSpacing = 6;
			this.entryAccount = new global::QS.Views.Control.EntityEntry();
			this.entryAccount.Events = global::Gdk.EventMask.ButtonPressMask;
			this.entryAccount.Name = "entryAccount";
			this.ytableAll.Add(this.entryAccount);
			// Column 1 of row 0. XOptions is left at the default so the entry can take the spare
			// width, unlike the label, which is held to Fill.
			global::Gtk.Table.TableChild accountChild = ((global::Gtk.Table.TableChild)(this.ytableAll[this.entryAccount]));
			accountChild.LeftAttach = 1;
			accountChild.RightAttach = 2;
			accountChild.YOptions = global::Gtk.AttachOptions.Fill;
			this.ylabel1 = new global::Gamma.GtkWidgets.yLabel();
			this.ylabel1.Name = "ylabel1";
			this.ylabel1.LabelProp = global::Mono.Unix.Catalog.GetString("Учетная запись:");
			this.ytableAll.Add(this.ylabel1);
			global::Gtk.Table.TableChild label1Child = ((global::Gtk.Table.TableChild)(this.ytableAll[this.ylabel1]));
			label1Child.XOptions = global::Gtk.AttachOptions.Fill;
			label1Child.YOptions = global::Gtk.AttachOptions.Fill;
			this.Add(this.ytableAll);
			if ((this.Child != null))
			{
				this.Child.ShowAll();
			}
			this.Hide();
		}
	}
}
