/*
 * Lays out the product-version filter in a single row. A product caption and a product selector
 * sit in columns 0–1, and a period caption and a date-range picker sit in columns 2–3. The table
 * sets four columns and 6-pixel spacing, while its row count is left at the yTable default. All
 * values shown on creation are placeholders that the constructor's bindings replace.
 */
namespace Insider.Journal.Views.Production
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
			// Only the column count is set here; each child keeps the default top attach of row 0.
			this.ytable1.NColumns = 4u;
			this.ytable1.RowSpacing = 6u;
			this.ytable1.ColumnSpacing = 6u;

			this.dateperiodVersion = new global::QS.Widgets.GtkUI.DateRangePicker();
			this.dateperiodVersion.Events = global::Gdk.EventMask.ButtonPressMask;
			this.dateperiodVersion.Name = "dateperiodVersion";
			// new DateTime(0L) is tick zero, that is DateTime.MinValue; the constructor's
			// InitializeFromSource overwrites both dates with the view model's period.
			this.dateperiodVersion.StartDate = new global::System.DateTime(0L);
			this.dateperiodVersion.EndDate = new global::System.DateTime(0L);
			this.ytable1.Add(this.dateperiodVersion);
			global::Gtk.Table.TableChild w1 = (global::Gtk.Table.TableChild)this.ytable1[this.dateperiodVersion];
			// Columns 3–4, to the right of the period caption, so the layout reads product,
			// selector, period, picker.
			w1.LeftAttach = 3u;
			w1.RightAttach = 4u;
			w1.YOptions = global::Gtk.AttachOptions.Fill;

			this.entryProduct = new global::QS.Views.Control.EntityEntry();
			this.entryProduct.Events = global::Gdk.EventMask.ButtonPressMask;
			this.entryProduct.Name = "entryProduct";
			this.ytable1.Add(this.entryProduct);
			// Column 1 of row 0, beside the product caption in column 0.
			global::Gtk.Table.TableChild w2 = (global::Gtk.Table.TableChild)this.ytable1[this.entryProduct];
			w2.LeftAttach = 1u;
			w2.RightAttach = 2u;
			w2.YOptions = global::Gtk.AttachOptions.Fill;

			this.ylabel1 = new global::Gamma.GtkWidgets.yLabel();
			this.ylabel1.Name = "ylabel1";
			this.ylabel1.LabelProp = global::Mono.Unix.Catalog.GetString("Пордукт:");
			this.ytable1.Add(this.ylabel1);
			global::Gtk.Table.TableChild w3 = (global::Gtk.Table.TableChild)this.ytable1[this.ylabel1];
			w3.XOptions = global::Gtk.AttachOptions.Fill;
			w3.YOptions = global::Gtk.AttachOptions.Fill;

			this.ylabel2 = new global::Gamma.GtkWidgets.yLabel();
			this.ylabel2.Name = "ylabel2";
			this.ylabel2.LabelProp = global::Mono.Unix.Catalog.GetString("Период:");
			this.ytable1.Add(this.ylabel2);
			global::Gtk.Table.TableChild w4 = (global::Gtk.Table.TableChild)this.ytable1[this.ylabel2];
			// Column 2 places the period caption between the product selector and the date picker.
			w4.LeftAttach = 2u;
			w4.RightAttach = 3u;
			w4.XOptions = global::Gtk.AttachOptions.Fill;
			w4.YOptions = global::Gtk.AttachOptions.Fill;

			this.Add(this.ytable1);
			if(this.Child != null) {
				this.Child.ShowAll();
			}
			// The panel stays hidden and its children are shown, so the owner controls when it
			// appears.
			this.Hide();
		}
	}
}
