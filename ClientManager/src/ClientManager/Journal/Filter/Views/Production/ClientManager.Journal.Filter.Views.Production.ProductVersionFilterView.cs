/*
 * Lays out the product version filter in one row of a four-column yTable: product label, product
 * EntityEntry, period label and a DateRangePicker, in columns 0 to 3. Build only places and
 * configures the widgets. The ProductVersionFilterView constructor then sets the entry's view
 * model and binds the date range. The view is left hidden for its host to show.
 */
namespace ClientManager.Journal.Filter.Views.Production
{
	public partial class ProductVersionFilterView
	{
		private global::Gamma.GtkWidgets.yTable ytable1;

		private global::QS.Widgets.GtkUI.DateRangePicker dateperiodVersion;

		private global::QS.Views.Control.EntityEntry entryProduct;

		private global::Gamma.GtkWidgets.yLabel ylabel1;

		private global::Gamma.GtkWidgets.yLabel ylabel2;

		protected virtual void Build()
		{
			global::Stetic.Gui.Initialize(this);
			global::Stetic.BinContainer.Attach(this);
			this.Name = "ClientManager.Journal.Filter.Views.Production.ProductVersionFilterView";
			this.ytable1 = new global::Gamma.GtkWidgets.yTable();
			this.ytable1.Name = "ytable1";
			// NRows is not set; every widget here uses row 0.
			this.ytable1.NColumns = 4;
			this.ytable1.RowSpacing = 6;
			this.ytable1.ColumnSpacing = 6;
			this.dateperiodVersion = new global::QS.Widgets.GtkUI.DateRangePicker();
			this.dateperiodVersion.Events = global::Gdk.EventMask.ButtonPressMask;
			this.dateperiodVersion.Name = "dateperiodVersion";
			// Both dates are set to DateTime(0), zero ticks, which is DateTime.MinValue. The
			// constructor's binding then pushes the view model's StartDate and EndDate over them.
			this.dateperiodVersion.StartDate = new global::System.DateTime(0);
			this.dateperiodVersion.EndDate = new global::System.DateTime(0);
			this.ytable1.Add(this.dateperiodVersion);
			global::Gtk.Table.TableChild dateperiodChild = ((global::Gtk.Table.TableChild)(this.ytable1[this.dateperiodVersion]));
			dateperiodChild.LeftAttach = 3;
			dateperiodChild.RightAttach = 4;
			// Column 3 of row 0. XOptions is left at the default so the picker can widen, as the
			// product entry can in column 1.
			dateperiodChild.YOptions = global::Gtk.AttachOptions.Fill;
			this.entryProduct = new global::QS.Views.Control.EntityEntry();
			this.entryProduct.Events = global::Gdk.EventMask.ButtonPressMask;
			this.entryProduct.Name = "entryProduct";
			this.ytable1.Add(this.entryProduct);
			global::Gtk.Table.TableChild productChild = ((global::Gtk.Table.TableChild)(this.ytable1[this.entryProduct]));
			productChild.LeftAttach = 1;
			productChild.RightAttach = 2;
			productChild.YOptions = global::Gtk.AttachOptions.Fill;
			this.ylabel1 = new global::Gamma.GtkWidgets.yLabel();
			this.ylabel1.Name = "ylabel1";
			this.ylabel1.LabelProp = global::Mono.Unix.Catalog.GetString("Пордукт:");
			this.ytable1.Add(this.ylabel1);
			global::Gtk.Table.TableChild label1Child = ((global::Gtk.Table.TableChild)(this.ytable1[this.ylabel1]));
			label1Child.XOptions = global::Gtk.AttachOptions.Fill;
			label1Child.YOptions = global::Gtk.AttachOptions.Fill;
			this.ylabel2 = new global::Gamma.GtkWidgets.yLabel();
			this.ylabel2.Name = "ylabel2";
			this.ylabel2.LabelProp = global::Mono.Unix.Catalog.GetString("Период:");
			this.ytable1.Add(this.ylabel2);
			global::Gtk.Table.TableChild label2Child = ((global::Gtk.Table.TableChild)(this.ytable1[this.ylabel2]));
			// Column 2, between the product entry and the date picker.
			label2Child.LeftAttach = 2;
			label2Child.RightAttach = 3;
			label2Child.XOptions = global::Gtk.AttachOptions.Fill;
			label2Child.YOptions = global::Gtk.AttachOptions.Fill;
			this.Add(this.ytable1);
			if ((this.Child != null))
			{
				this.Child.ShowAll();
			}
			this.Hide();
		}
	}
}
