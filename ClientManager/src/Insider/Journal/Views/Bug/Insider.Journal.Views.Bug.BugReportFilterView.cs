/*
 * Lays out the bug report filter as one Gtk.Table with 2 rows and 8 columns. The top row
 * alternates right-aligned labels with the status, product and version combos and ends with the
 * unsupported-items checkbox. The bottom row holds a label, the stack-trace entry across columns 1
 * to 7 and the clear button in the last column. BugReportFilterView's constructor calls Build and
 * then binds these fields to the view model.
 */
namespace Insider.Journal.Views.Bug
{
	public partial class BugReportFilterView
	{
		/// <summary>
		/// table1 is the bin's one child, and every other field here sits in one of its cells; the
		/// constructor binds these fields by name.
		/// </summary>
		private global::Gtk.Table table1;

		private global::Gamma.GtkWidgets.yButton buttonStackTextClean;

		private global::Gamma.GtkWidgets.yCheckButton checkShowNotSupport;

		private global::QS.Widgets.GtkUI.SpecialListComboBox comboProduct;

		private global::QS.Widgets.GtkUI.SpecialListComboBox comboVersion;

		private global::Gamma.GtkWidgets.yEntry entryStackTrace;

		private global::Gamma.Widgets.yEnumComboBox enumcomboStatus;

		private global::Gtk.Label label1;

		private global::Gtk.Label label2;

		private global::Gtk.Label label3;

		private global::Gtk.Label label5;

		/// <summary>
		/// Only creates and arranges widgets and sets no values from the view model, so the
		/// constructor must call it before adding any binding.
		/// </summary>
		protected virtual void Build()
		{
			global::Stetic.Gui.Initialize(this);
			// Widget Insider.Journal.Views.Bug.BugReportFilterView
			global::Stetic.BinContainer.Attach(this);
			this.Name = "ClientManager.Journal.Filter.Views.Bug.BugReportFilterView";
			// Container child table1
			this.table1 = new global::Gtk.Table(2u, 8u, false);
			this.table1.Name = "table1";
			this.table1.RowSpacing = 6u;
			this.table1.ColumnSpacing = 6u;
			this.buttonStackTextClean = new global::Gamma.GtkWidgets.yButton();
			this.buttonStackTextClean.CanFocus = true;
			this.buttonStackTextClean.Name = "buttonStackTextClean";
			this.buttonStackTextClean.UseUnderline = true;
			global::Gtk.Image clearImage = new global::Gtk.Image();
			clearImage.Pixbuf = global::Stetic.IconLoader.LoadIcon(this, "gtk-clear", global::Gtk.IconSize.Menu);
			this.buttonStackTextClean.Image = clearImage;
			this.table1.Add(this.buttonStackTextClean);
			global::Gtk.Table.TableChild buttonStackTextCleanChild = ((global::Gtk.Table.TableChild)(this.table1[this.buttonStackTextClean]));
			// Attach values are cell edges: top 1 and bottom 2 select the second row, and left 7
			// and right 8 the last column, so the button sits at the end of the stack-trace row.
			buttonStackTextCleanChild.TopAttach = 1u;
			buttonStackTextCleanChild.BottomAttach = 2u;
			buttonStackTextCleanChild.LeftAttach = 7u;
			buttonStackTextCleanChild.RightAttach = 8u;
			// XOptions 0 gives neither Expand nor Fill, so the button keeps its natural width and
			// leaves extra width to the entry beside it.
			buttonStackTextCleanChild.XOptions = 0;
			buttonStackTextCleanChild.YOptions = global::Gtk.AttachOptions.Fill;
			this.checkShowNotSupport = new global::Gamma.GtkWidgets.yCheckButton();
			this.checkShowNotSupport.CanFocus = true;
			this.checkShowNotSupport.Name = "checkShowNotSupport";
			this.checkShowNotSupport.Label = global::Mono.Unix.Catalog.GetString("Показывать не поддерживаемые");
			this.checkShowNotSupport.DrawIndicator = true;
			this.checkShowNotSupport.UseUnderline = true;
			this.table1.Add(this.checkShowNotSupport);
			global::Gtk.Table.TableChild checkShowNotSupportChild = ((global::Gtk.Table.TableChild)(this.table1[this.checkShowNotSupport]));
			// Columns 6 to 7 of the top row put the checkbox after the version combo; column 7 of
			// that row stays empty.
			checkShowNotSupportChild.LeftAttach = 6u;
			checkShowNotSupportChild.RightAttach = 7u;
			checkShowNotSupportChild.XOptions = global::Gtk.AttachOptions.Fill;
			checkShowNotSupportChild.YOptions = global::Gtk.AttachOptions.Fill;
			this.comboProduct = new global::QS.Widgets.GtkUI.SpecialListComboBox();
			this.comboProduct.Name = "comboProduct";
			// The product and version combos carry the same options, and the status combo below
			// repeats all of them except AddIfNotExist; keep them matched if one changes.
			this.comboProduct.AddIfNotExist = false;
			this.comboProduct.DefaultFirst = false;
			this.comboProduct.ShowSpecialStateAll = true;
			this.comboProduct.ShowSpecialStateNot = false;
			this.table1.Add(this.comboProduct);
			global::Gtk.Table.TableChild comboProductChild = ((global::Gtk.Table.TableChild)(this.table1[this.comboProduct]));
			comboProductChild.LeftAttach = 3u;
			comboProductChild.RightAttach = 4u;
			comboProductChild.XOptions = global::Gtk.AttachOptions.Fill;
			comboProductChild.YOptions = global::Gtk.AttachOptions.Fill;
			this.comboVersion = new global::QS.Widgets.GtkUI.SpecialListComboBox();
			this.comboVersion.Name = "comboVersion";
			this.comboVersion.AddIfNotExist = false;
			this.comboVersion.DefaultFirst = false;
			this.comboVersion.ShowSpecialStateAll = true;
			this.comboVersion.ShowSpecialStateNot = false;
			this.table1.Add(this.comboVersion);
			global::Gtk.Table.TableChild comboVersionChild = ((global::Gtk.Table.TableChild)(this.table1[this.comboVersion]));
			comboVersionChild.LeftAttach = 5u;
			comboVersionChild.RightAttach = 6u;
			comboVersionChild.XOptions = global::Gtk.AttachOptions.Fill;
			comboVersionChild.YOptions = global::Gtk.AttachOptions.Fill;
			this.entryStackTrace = new global::Gamma.GtkWidgets.yEntry();
			this.entryStackTrace.CanFocus = true;
			this.entryStackTrace.Name = "entryStackTrace";
			this.entryStackTrace.IsEditable = true;
			this.entryStackTrace.InvisibleChar = '●';
			this.table1.Add(this.entryStackTrace);
			global::Gtk.Table.TableChild entryStackTraceChild = ((global::Gtk.Table.TableChild)(this.table1[this.entryStackTrace]));
			entryStackTraceChild.TopAttach = 1u;
			entryStackTraceChild.BottomAttach = 2u;
			// Left 1 to right 7 spans six columns, under the status, product and version combos
			// and the checkbox. No XOptions is set, so the default Expand and Fill let this entry
			// absorb extra width.
			entryStackTraceChild.LeftAttach = 1u;
			entryStackTraceChild.RightAttach = 7u;
			entryStackTraceChild.YOptions = global::Gtk.AttachOptions.Fill;
			this.enumcomboStatus = new global::Gamma.Widgets.yEnumComboBox();
			this.enumcomboStatus.Name = "enumcomboStatus";
			this.enumcomboStatus.ShowSpecialStateAll = true;
			this.enumcomboStatus.ShowSpecialStateNot = false;
			this.enumcomboStatus.UseShortTitle = false;
			this.enumcomboStatus.DefaultFirst = false;
			this.table1.Add(this.enumcomboStatus);
			global::Gtk.Table.TableChild enumcomboStatusChild = ((global::Gtk.Table.TableChild)(this.table1[this.enumcomboStatus]));
			enumcomboStatusChild.LeftAttach = 1u;
			enumcomboStatusChild.RightAttach = 2u;
			enumcomboStatusChild.XOptions = global::Gtk.AttachOptions.Fill;
			enumcomboStatusChild.YOptions = global::Gtk.AttachOptions.Fill;
			this.label1 = new global::Gtk.Label();
			this.label1.Name = "label1";
			// Xalign 1 right-aligns each label's text so it sits against the widget in the next
			// column.
			this.label1.Xalign = 1F;
			this.label1.LabelProp = global::Mono.Unix.Catalog.GetString("Статус отчета:");
			this.table1.Add(this.label1);
			global::Gtk.Table.TableChild label1Child = ((global::Gtk.Table.TableChild)(this.table1[this.label1]));
			// No attach values are set, so the defaults of 0 and 1 place this label in the
			// top-left cell.
			label1Child.XOptions = global::Gtk.AttachOptions.Fill;
			label1Child.YOptions = global::Gtk.AttachOptions.Fill;
			this.label2 = new global::Gtk.Label();
			this.label2.Name = "label2";
			this.label2.Xalign = 1F;
			this.label2.LabelProp = global::Mono.Unix.Catalog.GetString("Продукт:");
			this.table1.Add(this.label2);
			global::Gtk.Table.TableChild label2Child = ((global::Gtk.Table.TableChild)(this.table1[this.label2]));
			label2Child.LeftAttach = 2u;
			label2Child.RightAttach = 3u;
			label2Child.XOptions = global::Gtk.AttachOptions.Fill;
			label2Child.YOptions = global::Gtk.AttachOptions.Fill;
			this.label3 = new global::Gtk.Label();
			this.label3.Name = "label3";
			this.label3.Xalign = 1F;
			this.label3.LabelProp = global::Mono.Unix.Catalog.GetString("Версия:");
			this.table1.Add(this.label3);
			global::Gtk.Table.TableChild label3Child = ((global::Gtk.Table.TableChild)(this.table1[this.label3]));
			label3Child.LeftAttach = 4u;
			label3Child.RightAttach = 5u;
			label3Child.XOptions = global::Gtk.AttachOptions.Fill;
			label3Child.YOptions = global::Gtk.AttachOptions.Fill;
			this.label5 = new global::Gtk.Label();
			this.label5.Name = "label5";
			this.label5.Xalign = 1F;
			this.label5.LabelProp = global::Mono.Unix.Catalog.GetString("StackTrace содержит:");
			this.table1.Add(this.label5);
			global::Gtk.Table.TableChild label5Child = ((global::Gtk.Table.TableChild)(this.table1[this.label5]));
			label5Child.TopAttach = 1u;
			label5Child.BottomAttach = 2u;
			label5Child.XOptions = global::Gtk.AttachOptions.Fill;
			label5Child.YOptions = global::Gtk.AttachOptions.Fill;
			this.Add(this.table1);
			// ShowAll marks the table and its children visible, then Hide keeps this panel itself
			// hidden until its container shows it.
			if ((this.Child != null))
			{
				this.Child.ShowAll();
			}
			this.Hide();
		}
	}
}
