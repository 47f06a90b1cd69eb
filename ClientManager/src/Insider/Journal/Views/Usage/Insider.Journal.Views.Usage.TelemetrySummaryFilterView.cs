/*
 * Builds the telemetry summary filter as one non-homogeneous row of eight cells with 6-pixel
 * spacing. From left to right the row holds the period caption and date range, the product caption
 * and combo, the start-version caption and entry, and the end-version caption and entry, in
 * columns 0–7. The widgets here have no data; the constructor binds the product list, the dates
 * and the version texts and colours after Build. Every child uses Fill vertically, and the caption
 * and version-entry cells also use Fill horizontally. Only the date range and the product combo
 * can grow in width.
 */
namespace Insider.Journal.Views.Usage
{
	public partial class TelemetrySummaryFilterView
	{
		private global::Gtk.Table table1;

		private global::QS.Widgets.GtkUI.SpecialListComboBox comboProduct;

		private global::QS.Widgets.GtkUI.DateRangePicker daterange;

		private global::Gamma.GtkWidgets.yEntry entryVersionEnd;

		private global::Gamma.GtkWidgets.yEntry entryVersionStart;

		private global::Gtk.Label label1;

		private global::Gtk.Label label2;

		private global::Gtk.Label label3;

		private global::Gamma.GtkWidgets.yLabel ylabel1;

		protected virtual void Build()
		{
			global::Stetic.Gui.Initialize(this);
			global::Stetic.BinContainer.Attach(this);
			this.Name = "ClientManager.Journal.Filter.Views.Usage.TelemetrySummaryFilterView";
			// Arguments are 1 row, 8 columns and homogeneous = false, so each column takes the
			// width of its widest child.
			this.table1 = new global::Gtk.Table(1u, 8u, false);
			this.table1.Name = "table1";
			this.table1.RowSpacing = 6u;
			this.table1.ColumnSpacing = 6u;

			this.comboProduct = new global::QS.Widgets.GtkUI.SpecialListComboBox();
			this.comboProduct.Name = "comboProduct";
			// With AddIfNotExist and DefaultFirst off and ShowSpecialStateAll on, the combo offers
			// an "all" choice and does not pick the first item by itself.
			this.comboProduct.AddIfNotExist = false;
			this.comboProduct.DefaultFirst = false;
			this.comboProduct.ShowSpecialStateAll = true;
			this.comboProduct.ShowSpecialStateNot = false;
			this.table1.Add(this.comboProduct);
			global::Gtk.Table.TableChild w1 = (global::Gtk.Table.TableChild)this.table1[this.comboProduct];
			// Column 3, right of the product caption in column 2.
			w1.LeftAttach = 3u;
			w1.RightAttach = 4u;
			w1.YOptions = global::Gtk.AttachOptions.Fill;

			this.daterange = new global::QS.Widgets.GtkUI.DateRangePicker();
			this.daterange.Events = global::Gdk.EventMask.ButtonPressMask;
			this.daterange.Name = "daterange";
			// Zero ticks, that is DateTime.MinValue; the constructor's BeginTime and EndTime
			// binding replaces both dates.
			this.daterange.StartDate = new global::System.DateTime(0L);
			this.daterange.EndDate = new global::System.DateTime(0L);
			this.table1.Add(this.daterange);
			global::Gtk.Table.TableChild w2 = (global::Gtk.Table.TableChild)this.table1[this.daterange];
			// Column 1, immediately right of the period caption.
			w2.LeftAttach = 1u;
			w2.RightAttach = 2u;
			w2.YOptions = global::Gtk.AttachOptions.Fill;

			this.entryVersionEnd = new global::Gamma.GtkWidgets.yEntry();
			this.entryVersionEnd.CanFocus = true;
			this.entryVersionEnd.Name = "entryVersionEnd";
			this.entryVersionEnd.IsEditable = true;
			// Gtk only draws InvisibleChar when an entry's Visibility is off, so it has no effect
			// on plain version text.
			this.entryVersionEnd.InvisibleChar = '●';
			this.table1.Add(this.entryVersionEnd);
			global::Gtk.Table.TableChild w3 = (global::Gtk.Table.TableChild)this.table1[this.entryVersionEnd];
			// Column 7 is the last cell, after the "До версии:" caption in column 6; Fill
			// horizontally stops this entry from taking spare width.
			w3.LeftAttach = 7u;
			w3.RightAttach = 8u;
			w3.XOptions = global::Gtk.AttachOptions.Fill;
			w3.YOptions = global::Gtk.AttachOptions.Fill;

			this.entryVersionStart = new global::Gamma.GtkWidgets.yEntry();
			this.entryVersionStart.CanFocus = true;
			this.entryVersionStart.Name = "entryVersionStart";
			this.entryVersionStart.IsEditable = true;
			this.entryVersionStart.InvisibleChar = '●';
			this.table1.Add(this.entryVersionStart);
			global::Gtk.Table.TableChild w4 = (global::Gtk.Table.TableChild)this.table1[this.entryVersionStart];
			// Column 5, between the start-version caption in column 4 and the end-version caption.
			w4.LeftAttach = 5u;
			w4.RightAttach = 6u;
			w4.XOptions = global::Gtk.AttachOptions.Fill;
			w4.YOptions = global::Gtk.AttachOptions.Fill;

			this.label1 = new global::Gtk.Label();
			this.label1.Name = "label1";
			// Right-aligned in cell (0,0) so it hugs the date range.
			this.label1.Xalign = 1F;
			this.label1.LabelProp = global::Mono.Unix.Catalog.GetString("Период:");
			this.table1.Add(this.label1);
			global::Gtk.Table.TableChild w5 = (global::Gtk.Table.TableChild)this.table1[this.label1];
			w5.XOptions = global::Gtk.AttachOptions.Fill;
			w5.YOptions = global::Gtk.AttachOptions.Fill;

			this.label2 = new global::Gtk.Label();
			this.label2.Name = "label2";
			this.label2.LabelProp = global::Mono.Unix.Catalog.GetString("Продукт:");
			this.table1.Add(this.label2);
			global::Gtk.Table.TableChild w6 = (global::Gtk.Table.TableChild)this.table1[this.label2];
			// Column 2 puts the product caption between the date range and the combo.
			w6.LeftAttach = 2u;
			w6.RightAttach = 3u;
			w6.XOptions = global::Gtk.AttachOptions.Fill;
			w6.YOptions = global::Gtk.AttachOptions.Fill;

			this.label3 = new global::Gtk.Label();
			this.label3.Name = "label3";
			this.label3.LabelProp = global::Mono.Unix.Catalog.GetString("Начиная с версии:");
			this.table1.Add(this.label3);
			global::Gtk.Table.TableChild w7 = (global::Gtk.Table.TableChild)this.table1[this.label3];
			// Column 4 places the start-version caption before its entry in column 5.
			w7.LeftAttach = 4u;
			w7.RightAttach = 5u;
			w7.XOptions = global::Gtk.AttachOptions.Fill;
			w7.YOptions = global::Gtk.AttachOptions.Fill;

			this.ylabel1 = new global::Gamma.GtkWidgets.yLabel();
			this.ylabel1.Name = "ylabel1";
			this.ylabel1.LabelProp = global::Mono.Unix.Catalog.GetString("До версии:");
			this.table1.Add(this.ylabel1);
			global::Gtk.Table.TableChild w8 = (global::Gtk.Table.TableChild)this.table1[this.ylabel1];
			// Column 6 places the end-version caption before the last entry.
			w8.LeftAttach = 6u;
			w8.RightAttach = 7u;
			w8.XOptions = global::Gtk.AttachOptions.Fill;
			w8.YOptions = global::Gtk.AttachOptions.Fill;

			this.Add(this.table1);
			if(this.Child != null) {
				this.Child.ShowAll();
			}
			// The panel is created hidden; its owner must show it.
			this.Hide();
		}
	}
}
