/*
 * Creates the bug report filter's widgets and lays them out in a two-row, eight-column Gtk table.
 * The first row holds the status, product and version filters with their labels and the
 * unsupported-items check box; the second holds the stack trace entry and its clear button. Each
 * widget is created, named, configured and added to the table, then placed through its TableChild
 * attach properties. Only structure and fixed settings are set here; values and item lists come
 * from the bindings the BugReportFilterView constructor adds after calling Build.
 */
namespace ClientManager.Journal.Filter.Views.Bug
{
	public partial class BugReportFilterView
	{
		/// <summary>
		/// Root container; every other widget below is a cell of this table.
		/// </summary>
		private global::Gtk.Table table1;

		private global::Gtk.Button buttonStackTextClean;

		private global::Gamma.GtkWidgets.yCheckButton checkShowNotSupport;

		private global::QS.Widgets.GtkUI.SpecialListComboBox comboProduct;

		private global::QS.Widgets.GtkUI.SpecialListComboBox comboVersion;

		private global::Gamma.GtkWidgets.yEntry entryStackTrace;

		private global::Gamma.Widgets.yEnumComboBox enumcomboStatus;

		private global::Gtk.Label label1;

		private global::Gtk.Label label2;

		private global::Gtk.Label label3;

		private global::Gtk.Label label5;

		protected virtual void Build()
		{
			global::Stetic.Gui.Initialize(this);
			global::Stetic.BinContainer.Attach(this);
			this.Name = "ClientManager.Journal.Filter.Views.Bug.BugReportFilterView";
			// Two rows by eight columns, not homogeneous. Cells are addressed by attach ranges,
			// e.g. LeftAttach 1 and RightAttach 7 on row 1 span columns 1 to 6.
			this.table1 = new global::Gtk.Table(2, 8, false);
			this.table1.Name = "table1";
			this.table1.RowSpacing = 6;
			this.table1.ColumnSpacing = 6;
			this.buttonStackTextClean = new global::Gtk.Button();
			this.buttonStackTextClean.CanFocus = true;
			this.buttonStackTextClean.Name = "buttonStackTextClean";
			this.buttonStackTextClean.UseUnderline = true;
			global::Gtk.Image clearImage = new global::Gtk.Image();
			clearImage.Pixbuf = global::Stetic.IconLoader.LoadIcon(this, "gtk-clear", global::Gtk.IconSize.Menu);
			this.buttonStackTextClean.Image = clearImage;
			this.table1.Add(this.buttonStackTextClean);
			// Row 1, column 7, the last column, after the stack trace entry. XOptions 0 keeps the
			// button at its natural width instead of stretching it.
			global::Gtk.Table.TableChild cleanChild = ((global::Gtk.Table.TableChild)(this.table1[this.buttonStackTextClean]));
			cleanChild.TopAttach = 1;
			cleanChild.BottomAttach = 2;
			cleanChild.LeftAttach = 7;
			cleanChild.RightAttach = 8;
			cleanChild.XOptions = 0;
			cleanChild.YOptions = global::Gtk.AttachOptions.Fill;
			// Row 0, column 6, right after the version combo.
			this.checkShowNotSupport = new global::Gamma.GtkWidgets.yCheckButton();
			this.checkShowNotSupport.CanFocus = true;
			this.checkShowNotSupport.Name = "checkShowNotSupport";
			this.checkShowNotSupport.Label = global::Mono.Unix.Catalog.GetString("Показывать не поддерживаемые");
			this.checkShowNotSupport.DrawIndicator = true;
			this.checkShowNotSupport.UseUnderline = true;
			this.table1.Add(this.checkShowNotSupport);
			global::Gtk.Table.TableChild notSupportChild = ((global::Gtk.Table.TableChild)(this.table1[this.checkShowNotSupport]));
			notSupportChild.LeftAttach = 6;
			notSupportChild.RightAttach = 7;
			notSupportChild.XOptions = global::Gtk.AttachOptions.Fill;
			notSupportChild.YOptions = global::Gtk.AttachOptions.Fill;
			// Same settings as comboVersion: ShowSpecialStateAll is on and ShowSpecialStateNot is
			// off, as they are for enumcomboStatus.
			this.comboProduct = new global::QS.Widgets.GtkUI.SpecialListComboBox();
			this.comboProduct.Name = "comboProduct";
			this.comboProduct.AddIfNotExist = false;
			this.comboProduct.DefaultFirst = false;
			this.comboProduct.ShowSpecialStateAll = true;
			this.comboProduct.ShowSpecialStateNot = false;
			this.table1.Add(this.comboProduct);
			global::Gtk.Table.TableChild productChild = ((global::Gtk.Table.TableChild)(this.table1[this.comboProduct]));
			productChild.LeftAttach = 3;
			productChild.RightAttach = 4;
			productChild.XOptions = global::Gtk.AttachOptions.Fill;
			productChild.YOptions = global::Gtk.AttachOptions.Fill;
			this.comboVersion = new global::QS.Widgets.GtkUI.SpecialListComboBox();
			this.comboVersion.Name = "comboVersion";
			this.comboVersion.AddIfNotExist = false;
			this.comboVersion.DefaultFirst = false;
			this.comboVersion.ShowSpecialStateAll = true;
			this.comboVersion.ShowSpecialStateNot = false;
			this.table1.Add(this.comboVersion);
			global::Gtk.Table.TableChild versionChild = ((global::Gtk.Table.TableChild)(this.table1[this.comboVersion]));
			versionChild.LeftAttach = 5;
			versionChild.RightAttach = 6;
			versionChild.XOptions = global::Gtk.AttachOptions.Fill;
			versionChild.YOptions = global::Gtk.AttachOptions.Fill;
			this.entryStackTrace = new global::Gamma.GtkWidgets.yEntry();
			this.entryStackTrace.CanFocus = true;
			this.entryStackTrace.Name = "entryStackTrace";
			this.entryStackTrace.IsEditable = true;
			this.entryStackTrace.InvisibleChar = '●';
			this.table1.Add(this.entryStackTrace);
			// Spans columns 1 to 6 of row 1 and ends where the clear button's column begins.
			// XOptions is left unset, unlike the other cells, so the entry keeps the table's
			// default horizontal options.
			global::Gtk.Table.TableChild stackTraceChild = ((global::Gtk.Table.TableChild)(this.table1[this.entryStackTrace]));
			stackTraceChild.TopAttach = 1;
			stackTraceChild.BottomAttach = 2;
			stackTraceChild.LeftAttach = 1;
			stackTraceChild.RightAttach = 7;
			stackTraceChild.YOptions = global::Gtk.AttachOptions.Fill;
			this.enumcomboStatus = new global::Gamma.Widgets.yEnumComboBox();
			this.enumcomboStatus.Name = "enumcomboStatus";
			this.enumcomboStatus.ShowSpecialStateAll = true;
			this.enumcomboStatus.ShowSpecialStateNot = false;
			this.enumcomboStatus.UseShortTitle = false;
			this.enumcomboStatus.DefaultFirst = false;
			this.table1.Add(this.enumcomboStatus);
			global::Gtk.Table.TableChild statusChild = ((global::Gtk.Table.TableChild)(this.table1[this.enumcomboStatus]));
			statusChild.LeftAttach = 1;
			statusChild.RightAttach = 2;
			statusChild.XOptions = global::Gtk.AttachOptions.Fill;
			statusChild.YOptions = global::Gtk.AttachOptions.Fill;
			// label1 sets no attach values, so it takes the table's first cell, row 0 column 0, to
			// the left of the status combo.
			this.label1 = new global::Gtk.Label();
			this.label1.Name = "label1";
			// Xalign 1 right-aligns the text against the widget in the next column; the other
			// labels here do the same.
			this.label1.Xalign = 1F;
			this.label1.LabelProp = global::Mono.Unix.Catalog.GetString("Статус отчета:");
			this.table1.Add(this.label1);
			global::Gtk.Table.TableChild label1Child = ((global::Gtk.Table.TableChild)(this.table1[this.label1]));
			label1Child.XOptions = global::Gtk.AttachOptions.Fill;
			label1Child.YOptions = global::Gtk.AttachOptions.Fill;
			this.label2 = new global::Gtk.Label();
			this.label2.Name = "label2";
			this.label2.Xalign = 1F;
			this.label2.LabelProp = global::Mono.Unix.Catalog.GetString("Продукт:");
			this.table1.Add(this.label2);
			global::Gtk.Table.TableChild label2Child = ((global::Gtk.Table.TableChild)(this.table1[this.label2]));
			label2Child.LeftAttach = 2;
			label2Child.RightAttach = 3;
			label2Child.XOptions = global::Gtk.AttachOptions.Fill;
			label2Child.YOptions = global::Gtk.AttachOptions.Fill;
			this.label3 = new global::Gtk.Label();
			this.label3.Name = "label3";
			this.label3.Xalign = 1F;
			this.label3.LabelProp = global::Mono.Unix.Catalog.GetString("Версия:");
			this.table1.Add(this.label3);
			global::Gtk.Table.TableChild label3Child = ((global::Gtk.Table.TableChild)(this.table1[this.label3]));
			label3Child.LeftAttach = 4;
			label3Child.RightAttach = 5;
			label3Child.XOptions = global::Gtk.AttachOptions.Fill;
			label3Child.YOptions = global::Gtk.AttachOptions.Fill;
			this.label5 = new global::Gtk.Label();
			this.label5.Name = "label5";
			this.label5.Xalign = 1F;
			this.label5.LabelProp = global::Mono.Unix.Catalog.GetString("StackTrace содержит:");
			this.table1.Add(this.label5);
			// Row 1, column 0: the label for the stack trace entry, which starts in column 1.
			global::Gtk.Table.TableChild label5Child = ((global::Gtk.Table.TableChild)(this.table1[this.label5]));
			label5Child.TopAttach = 1;
			label5Child.BottomAttach = 2;
			label5Child.XOptions = global::Gtk.AttachOptions.Fill;
			label5Child.YOptions = global::Gtk.AttachOptions.Fill;
			this.Add(this.table1);
			// Shows the table and all its widgets, while Hide below leaves the view itself hidden
			// until its host shows it.
			if ((this.Child != null))
			{
				this.Child.ShowAll();
			}
			this.Hide();
			// Wires the clear button to OnButtonStackTextCleanClicked. This is done last, after
			// every widget exists.
			this.buttonStackTextClean.Clicked += new global::System.EventHandler(this.OnButtonStackTextCleanClicked);
		}
	}
}
