/*
 * Builds the serial-number editing view as a GTK widget tree in code: a top row with save and
 * cancel buttons, then a left column of entry tables and a right column of comment and decoder
 * frames. Build initialises Stetic, then creates each widget, sets its properties, adds it to its
 * parent and tunes its packing child (box position, expand and fill, or table attach cells). All
 * visible text goes through Catalog.GetString for translation. Once the tree is complete it is
 * shown, tableSerialV2 is hidden again, and only then are the create checkbox and both version
 * radio buttons wired to their handlers.
 */
using System;
using Gtk;
using Mono.Unix;

namespace Insider.Views.CRM
{
	public partial class SerialNumberView
	{
		/// <summary>
		/// These fields are created in Build. The partial view reads them only after Build has run.
		/// </summary>
		private VBox vbox2;
		/// <summary>
		/// Top button row: buttonSave and buttonCancel packed from the start, vseparator1 packed
		/// from the end.
		/// </summary>
		private HBox hbox1;
		private Button buttonSave;
		private Button buttonCancel;
		private VSeparator vseparator1;
		private HBox hbox4;
		private VBox vbox4;
		/// <summary>
		/// Five-row, two-column grid. Column 0 holds right-aligned captions and column 1 holds the
		/// matching editors.
		/// </summary>
		private Table table1;
		private QS.Widgets.GtkUI.DatePicker dateActiveUntil;
		private QS.Views.Control.EntityEntry entityClient;
		private Label label1;
		private Label label2;
		private Label label3;
		private Gamma.GtkWidgets.yCheckButton ycheckRecall;
		private Gamma.GtkWidgets.yEntry yentryNumber;
		private Gamma.GtkWidgets.yHBox yhbox3;
		private Gamma.GtkWidgets.yCheckButton checkNotify;
		private Gamma.GtkWidgets.ySpinButton spinNotifyByDays;
		private Gamma.GtkWidgets.yLabel ylabel7;
		private HBox hbox6;
		private Gamma.GtkWidgets.yCheckButton ycheckCreateNumber;
		private Gamma.GtkWidgets.yButton ybuttonReplaceSN;
		/// <summary>
		/// Ten-row grid for the version, copy, dates, product, edition, counts, paid features and
		/// the new number. It is hidden at the end of Build.
		/// </summary>
		private Table tableSerialV2;
		private Gamma.Widgets.EnumCheckList checklistPaidFeatures;
		private Gamma.Widgets.yListComboBox comboEdition;
		private QS.Widgets.GtkUI.DatePicker dateCreate;
		private QS.Widgets.GtkUI.DatePicker dateEnd;
		private QS.Views.Control.EntityEntry entityProduct;
		private Label label10;
		private Label label5;
		private Label label6;
		private Label label7;
		private Label label8;
		private Label label9;
		private Gamma.GtkWidgets.yLabel labelEmployee;
		private Gamma.GtkWidgets.yLabel labelPaidFeatures;
		private Gamma.GtkWidgets.ySpinButton spinEmployees;
		private Gamma.GtkWidgets.yHBox yhbox2;
		private Gamma.GtkWidgets.yRadioButton radioV2;
		private Gamma.GtkWidgets.yRadioButton radioV3;
		private Gamma.GtkWidgets.yLabel ylabel2;
		private Gamma.GtkWidgets.yLabel ylabel4;
		private Gamma.GtkWidgets.yLabel ylabelGeneratedNumber;
		private Gamma.GtkWidgets.ySpinButton yspinInstance;
		private Gamma.GtkWidgets.ySpinButton yspinUsers;
		private VBox vbox3;
		private Frame frame3;
		private Alignment GtkAlignment16;
		/// <summary>
		/// Scroll container for textComment, so a long comment scrolls instead of growing the right
		/// column.
		/// </summary>
		private ScrolledWindow GtkScrolledWindow;
		private Gamma.GtkWidgets.yTextView textComment;
		private Label GtkLabel21;
		private Frame frame1;
		private Alignment GtkAlignment14;
		private Gamma.GtkWidgets.yLabel ylabelPrivateInfo;
		private Label GtkLabel19;
		private Frame frame2;
		private Alignment GtkAlignment15;
		private Gamma.GtkWidgets.yLabel ylabelOpenInfo;
		private Label GtkLabel20;

		/// <summary>
		/// Meant to run once per instance: each call creates a fresh set of widgets and overwrites
		/// every field above. The handlers it attaches at the end expect all these fields to be set
		/// already.
		/// </summary>
		protected virtual void Build()
		{
			// Stetic initialisation must precede creating any widget in this container.
			Stetic.Gui.Initialize(this);
			Stetic.BinContainer.Attach(this);
			// The container is named after its full type name. Every child below also gets a Name
			// equal to its field name, so widgets can be found or styled by name.
			this.Name = "Insider.Views.CRM.SerialNumberView";

			// Root vertical box. Position 0 is the button row and position 1 is hbox4, which holds
			// the two main columns.
			vbox2 = new VBox();
			vbox2.Name = "vbox2";
			vbox2.Spacing = 6;

			hbox1 = new HBox();
			hbox1.Name = "hbox1";
			hbox1.Spacing = 6;

			buttonSave = new Button();
			buttonSave.CanFocus = true;
			buttonSave.Name = "buttonSave";
			// UseUnderline makes an underscore in the label a keyboard mnemonic instead of literal
			// text. The same setting is used on every button, checkbox and radio button below.
			buttonSave.UseUnderline = true;
			buttonSave.Label = Catalog.GetString("Сохранить");
			Image saveImage = new Image();
			// The stock icon is loaded at menu size so it fits beside the label text without
			// enlarging the button.
			saveImage.Pixbuf = Stetic.IconLoader.LoadIcon(this, "gtk-floppy", IconSize.Menu);
			buttonSave.Image = saveImage;
			hbox1.Add(buttonSave);
			// Indexing a box with one of its children returns that child's packing record. The
			// cast to Box.BoxChild exposes Position, Expand and Fill, and the same pattern repeats
			// for every box child in this method.
			Box.BoxChild buttonSaveChild = (Box.BoxChild)hbox1[buttonSave];
			buttonSaveChild.Position = 0;
			// With Expand and Fill off, the button keeps its natural width instead of sharing the
			// row's spare space.
			buttonSaveChild.Expand = false;
			buttonSaveChild.Fill = false;

			buttonCancel = new Button();
			buttonCancel.CanFocus = true;
			buttonCancel.Name = "buttonCancel";
			buttonCancel.UseUnderline = true;
			buttonCancel.Label = Catalog.GetString("Отмена");
			Image cancelImage = new Image();
			cancelImage.Pixbuf = Stetic.IconLoader.LoadIcon(this, "gtk-revert-to-saved", IconSize.Menu);
			buttonCancel.Image = cancelImage;
			hbox1.Add(buttonCancel);
			Box.BoxChild buttonCancelChild = (Box.BoxChild)hbox1[buttonCancel];
			buttonCancelChild.Position = 1;
			buttonCancelChild.Expand = false;

			vseparator1 = new VSeparator();
			vseparator1.Name = "vseparator1";
			hbox1.Add(vseparator1);
			Box.BoxChild vseparator1Child = (Box.BoxChild)hbox1[vseparator1];
			// Packed from the end, the separator sits at the far right of the button row,
			// independent of the save and cancel positions.
			vseparator1Child.PackType = PackType.End;
			vseparator1Child.Position = 3;
			vseparator1Child.Expand = false;
			vseparator1Child.Fill = false;

			// The button row does not expand, so any extra window height goes to hbox4 below it.
			vbox2.Add(hbox1);
			Box.BoxChild hbox1Child = (Box.BoxChild)vbox2[hbox1];
			hbox1Child.Position = 0;
			hbox1Child.Expand = false;
			hbox1Child.Fill = false;

			// Left side is vbox4 with the entry tables; right side is vbox3 with the comment and
			// decoder frames.
			hbox4 = new HBox();
			hbox4.Name = "hbox4";
			hbox4.Spacing = 6;

			vbox4 = new VBox();
			vbox4.Name = "vbox4";
			vbox4.Spacing = 6;

			// Five rows for number, client, update date, notice days and revoked flag. The row
			// index for each widget is given by its TopAttach.
			table1 = new Table(5, 2, false);
			// Six pixels between rows and columns, the same spacing used by every box in this
			// view.
			table1.Name = "table1";
			table1.RowSpacing = 6;
			table1.ColumnSpacing = 6;

			dateActiveUntil = new QS.Widgets.GtkUI.DatePicker();
			// The picker is given the button-press event mask so clicks on it are delivered. The
			// same mask is set on the other pickers and both entity entries.
			dateActiveUntil.Events = Gdk.EventMask.ButtonPressMask;
			dateActiveUntil.Name = "dateActiveUntil";
			// Date only, with no time part. With HideButtonClearDate false the clear button is
			// shown, so the date can be emptied.
			dateActiveUntil.WithTime = false;
			dateActiveUntil.HideCalendarButton = false;
			// DateTime(0) is only the designer default; the binding in ConfigureDlg replaces it
			// with the entity value, which may be null.
			dateActiveUntil.Date = new DateTime(0);
			dateActiveUntil.IsEditable = true;
			dateActiveUntil.AutoSeparation = true;
			dateActiveUntil.HideButtonClearDate = false;
			table1.Add(dateActiveUntil);
			Table.TableChild dateActiveUntilChild = (Table.TableChild)table1[dateActiveUntil];
			// Attach values are cell edges, not indexes. Top 2 and bottom 3 with left 1 and right
			// 2 place the picker in row 2, column 1, beside label1.
			dateActiveUntilChild.TopAttach = 2;
			dateActiveUntilChild.BottomAttach = 3;
			dateActiveUntilChild.LeftAttach = 1;
			dateActiveUntilChild.RightAttach = 2;
			// Only YOptions is narrowed to Fill, so the row never grows taller. XOptions keeps the
			// Add default of expand and fill, so the editor column takes the table's extra width.
			dateActiveUntilChild.YOptions = AttachOptions.Fill;

			entityClient = new QS.Views.Control.EntityEntry();
			entityClient.Events = Gdk.EventMask.ButtonPressMask;
			entityClient.Name = "entityClient";
			table1.Add(entityClient);
			Table.TableChild entityClientChild = (Table.TableChild)table1[entityClient];
			// Row 1, column 1, beside the caption in label3.
			entityClientChild.TopAttach = 1;
			entityClientChild.BottomAttach = 2;
			entityClientChild.LeftAttach = 1;
			entityClientChild.RightAttach = 2;
			entityClientChild.YOptions = AttachOptions.Fill;

			label1 = new Label();
			label1.Name = "label1";
			// Xalign 1 right-aligns the caption, so it sits flush against its editor in column 1.
			label1.Xalign = 1F;
			label1.LabelProp = Catalog.GetString("Обновления до:");
			table1.Add(label1);
			Table.TableChild label1Child = (Table.TableChild)table1[label1];
			label1Child.TopAttach = 2;
			label1Child.BottomAttach = 3;
			// XOptions Fill without Expand keeps the caption column at the width of the widest
			// caption.
			label1Child.XOptions = AttachOptions.Fill;
			label1Child.YOptions = AttachOptions.Fill;

			label2 = new Label();
			label2.Name = "label2";
			label2.Xalign = 1F;
			label2.LabelProp = Catalog.GetString("Серийный номер:");
			table1.Add(label2);
			// No attach edges are set, so label2 keeps the cell Add gives it: row 0, column 0,
			// beside yentryNumber.
			Table.TableChild label2Child = (Table.TableChild)table1[label2];
			label2Child.XOptions = AttachOptions.Fill;
			label2Child.YOptions = AttachOptions.Fill;

			label3 = new Label();
			label3.Name = "label3";
			label3.Xalign = 1F;
			label3.LabelProp = Catalog.GetString("Клиент:");
			table1.Add(label3);
			Table.TableChild label3Child = (Table.TableChild)table1[label3];
			label3Child.TopAttach = 1;
			label3Child.BottomAttach = 2;
			label3Child.XOptions = AttachOptions.Fill;
			label3Child.YOptions = AttachOptions.Fill;

			ycheckRecall = new Gamma.GtkWidgets.yCheckButton();
			ycheckRecall.CanFocus = true;
			ycheckRecall.Name = "ycheckRecall";
			ycheckRecall.Label = Catalog.GetString("Отозван");
			ycheckRecall.DrawIndicator = true;
			ycheckRecall.UseUnderline = true;
			table1.Add(ycheckRecall);
			Table.TableChild ycheckRecallChild = (Table.TableChild)table1[ycheckRecall];
			// Row 4, column 1. XOptions is Fill only, so the checkbox does not push the editor
			// column wider.
			ycheckRecallChild.TopAttach = 4;
			ycheckRecallChild.BottomAttach = 5;
			ycheckRecallChild.LeftAttach = 1;
			ycheckRecallChild.RightAttach = 2;
			ycheckRecallChild.XOptions = AttachOptions.Fill;
			ycheckRecallChild.YOptions = AttachOptions.Fill;

			yentryNumber = new Gamma.GtkWidgets.yEntry();
			yentryNumber.CanFocus = true;
			yentryNumber.Name = "yentryNumber";
			// No top or bottom edges are set, so the entry stays in row 0, column 1, next to
			// label2.
			yentryNumber.IsEditable = true;
			// The invisible char only matters if Visibility is turned off; the number is shown in
			// clear text here.
			yentryNumber.InvisibleChar = '●';
			table1.Add(yentryNumber);
			Table.TableChild yentryNumberChild = (Table.TableChild)table1[yentryNumber];
			yentryNumberChild.LeftAttach = 1;
			yentryNumberChild.RightAttach = 2;
			yentryNumberChild.YOptions = AttachOptions.Fill;

			// Holds checkNotify and spinNotifyByDays in one table cell, row 3, column 1.
			yhbox3 = new Gamma.GtkWidgets.yHBox();
			yhbox3.Name = "yhbox3";
			yhbox3.Spacing = 6;

			checkNotify = new Gamma.GtkWidgets.yCheckButton();
			checkNotify.CanFocus = true;
			checkNotify.Name = "checkNotify";
			checkNotify.Label = Catalog.GetString("Вкл.");
			checkNotify.DrawIndicator = true;
			checkNotify.UseUnderline = true;
			yhbox3.Add(checkNotify);
			Box.BoxChild checkNotifyChild = (Box.BoxChild)yhbox3[checkNotify];
			checkNotifyChild.Position = 0;
			checkNotifyChild.Expand = false;
			checkNotifyChild.Fill = false;

			// The notice period is limited to 0 to 1000 days.
			spinNotifyByDays = new Gamma.GtkWidgets.ySpinButton(0, 1000, 1);
			spinNotifyByDays.CanFocus = true;
			spinNotifyByDays.Name = "spinNotifyByDays";
			// The constructor sets a step of 1, so the arrows change the value by 1 while Page Up
			// and Page Down change it by 10.
			spinNotifyByDays.Adjustment.PageIncrement = 10;
			spinNotifyByDays.ClimbRate = 1;
			// Numeric limits typed input to digits. The same setup is repeated for the other four
			// spin buttons.
			spinNotifyByDays.Numeric = true;
			// The decimal and int values both write the same adjustment; the last write, 0, is the
			// one that sticks.
			spinNotifyByDays.ValueAsDecimal = 0m;
			spinNotifyByDays.ValueAsInt = 0;
			yhbox3.Add(spinNotifyByDays);
			Box.BoxChild spinNotifyByDaysChild = (Box.BoxChild)yhbox3[spinNotifyByDays];
			// Expand and Fill keep their defaults, so the spin button takes the cell width left
			// after the checkbox.
			spinNotifyByDaysChild.Position = 1;

			table1.Add(yhbox3);
			Table.TableChild yhbox3Child = (Table.TableChild)table1[yhbox3];
			yhbox3Child.TopAttach = 3;
			yhbox3Child.BottomAttach = 4;
			yhbox3Child.LeftAttach = 1;
			yhbox3Child.RightAttach = 2;
			yhbox3Child.YOptions = AttachOptions.Fill;

			ylabel7 = new Gamma.GtkWidgets.yLabel();
			ylabel7.Name = "ylabel7";
			ylabel7.Xalign = 1F;
			ylabel7.LabelProp = Catalog.GetString("Уведомлять за (дней):");
			table1.Add(ylabel7);
			Table.TableChild ylabel7Child = (Table.TableChild)table1[ylabel7];
			ylabel7Child.TopAttach = 3;
			ylabel7Child.BottomAttach = 4;
			ylabel7Child.XOptions = AttachOptions.Fill;
			ylabel7Child.YOptions = AttachOptions.Fill;

			vbox4.Add(table1);
			Box.BoxChild table1Child = (Box.BoxChild)vbox4[table1];
			// The table keeps its natural height, and each vbox4 child after it starts directly
			// below.
			table1Child.Position = 0;
			table1Child.Expand = false;
			table1Child.Fill = false;

			// Holds the create checkbox and the replace button that sit between the two tables.
			hbox6 = new HBox();
			hbox6.Name = "hbox6";
			hbox6.Spacing = 6;

			ycheckCreateNumber = new Gamma.GtkWidgets.yCheckButton();
			ycheckCreateNumber.CanFocus = true;
			ycheckCreateNumber.Name = "ycheckCreateNumber";
			ycheckCreateNumber.Label = Catalog.GetString("Создание серийного номера");
			ycheckCreateNumber.DrawIndicator = true;
			ycheckCreateNumber.UseUnderline = true;
			hbox6.Add(ycheckCreateNumber);
			Box.BoxChild ycheckCreateNumberChild = (Box.BoxChild)hbox6[ycheckCreateNumber];
			ycheckCreateNumberChild.Position = 0;
			ycheckCreateNumberChild.Expand = false;
			ycheckCreateNumberChild.Fill = false;

			ybuttonReplaceSN = new Gamma.GtkWidgets.yButton();
			ybuttonReplaceSN.CanFocus = true;
			ybuttonReplaceSN.Name = "ybuttonReplaceSN";
			ybuttonReplaceSN.UseUnderline = true;
			ybuttonReplaceSN.Label = Catalog.GetString("Заменить серийный номер");
			hbox6.Add(ybuttonReplaceSN);
			Box.BoxChild ybuttonReplaceSNChild = (Box.BoxChild)hbox6[ybuttonReplaceSN];
			// hbox6 has only two children, so position 2 still places the button right after the
			// checkbox.
			ybuttonReplaceSNChild.Position = 2;
			ybuttonReplaceSNChild.Expand = false;
			ybuttonReplaceSNChild.Fill = false;

			vbox4.Add(hbox6);
			Box.BoxChild hbox6Child = (Box.BoxChild)vbox4[hbox6];
			hbox6Child.Position = 1;
			hbox6Child.Expand = false;
			hbox6Child.Fill = false;

			// Ten rows: version, copy number, create date, end date, product, edition, users,
			// employees, paid features and the generated number.
			tableSerialV2 = new Table(10, 2, false);
			tableSerialV2.Name = "tableSerialV2";
			tableSerialV2.RowSpacing = 6;
			tableSerialV2.ColumnSpacing = 6;

			checklistPaidFeatures = new Gamma.Widgets.EnumCheckList();
			checklistPaidFeatures.Name = "checklistPaidFeatures";
			tableSerialV2.Add(checklistPaidFeatures);
			Table.TableChild checklistPaidFeaturesChild = (Table.TableChild)tableSerialV2[checklistPaidFeatures];
			// Row 8, column 1, beside labelPaidFeatures. The check list gets one cell like the
			// other editors.
			checklistPaidFeaturesChild.TopAttach = 8;
			checklistPaidFeaturesChild.BottomAttach = 9;
			checklistPaidFeaturesChild.LeftAttach = 1;
			checklistPaidFeaturesChild.RightAttach = 2;
			checklistPaidFeaturesChild.XOptions = AttachOptions.Fill;
			checklistPaidFeaturesChild.YOptions = AttachOptions.Fill;

			comboEdition = new Gamma.Widgets.yListComboBox();
			comboEdition.Name = "comboEdition";
			comboEdition.AddIfNotExist = false;
			comboEdition.DefaultFirst = false;
			tableSerialV2.Add(comboEdition);
			Table.TableChild comboEditionChild = (Table.TableChild)tableSerialV2[comboEdition];
			// Row 5, column 1, beside label8.
			comboEditionChild.TopAttach = 5;
			comboEditionChild.BottomAttach = 6;
			comboEditionChild.LeftAttach = 1;
			comboEditionChild.RightAttach = 2;
			comboEditionChild.XOptions = AttachOptions.Fill;
			comboEditionChild.YOptions = AttachOptions.Fill;

			dateCreate = new QS.Widgets.GtkUI.DatePicker();
			dateCreate.Events = Gdk.EventMask.ButtonPressMask;
			dateCreate.Name = "dateCreate";
			dateCreate.WithTime = false;
			dateCreate.HideCalendarButton = false;
			// The create and end pickers start from the same zero-tick default as dateActiveUntil.
			dateCreate.Date = new DateTime(0);
			dateCreate.IsEditable = true;
			dateCreate.AutoSeparation = true;
			dateCreate.HideButtonClearDate = false;
			tableSerialV2.Add(dateCreate);
			Table.TableChild dateCreateChild = (Table.TableChild)tableSerialV2[dateCreate];
			// Row 2, column 1, beside label6. dateEnd below takes row 3, beside label10.
			dateCreateChild.TopAttach = 2;
			dateCreateChild.BottomAttach = 3;
			dateCreateChild.LeftAttach = 1;
			dateCreateChild.RightAttach = 2;
			dateCreateChild.XOptions = AttachOptions.Fill;
			dateCreateChild.YOptions = AttachOptions.Fill;

			dateEnd = new QS.Widgets.GtkUI.DatePicker();
			dateEnd.Events = Gdk.EventMask.ButtonPressMask;
			dateEnd.Name = "dateEnd";
			dateEnd.WithTime = false;
			dateEnd.HideCalendarButton = false;
			dateEnd.Date = new DateTime(0);
			dateEnd.IsEditable = true;
			dateEnd.AutoSeparation = true;
			dateEnd.HideButtonClearDate = false;
			tableSerialV2.Add(dateEnd);
			Table.TableChild dateEndChild = (Table.TableChild)tableSerialV2[dateEnd];
			dateEndChild.TopAttach = 3;
			dateEndChild.BottomAttach = 4;
			dateEndChild.LeftAttach = 1;
			dateEndChild.RightAttach = 2;
			dateEndChild.XOptions = AttachOptions.Fill;
			dateEndChild.YOptions = AttachOptions.Fill;

			entityProduct = new QS.Views.Control.EntityEntry();
			entityProduct.Events = Gdk.EventMask.ButtonPressMask;
			entityProduct.Name = "entityProduct";
			tableSerialV2.Add(entityProduct);
			Table.TableChild entityProductChild = (Table.TableChild)tableSerialV2[entityProduct];
			// Row 4, column 1, beside label7.
			entityProductChild.TopAttach = 4;
			entityProductChild.BottomAttach = 5;
			entityProductChild.LeftAttach = 1;
			entityProductChild.RightAttach = 2;
			entityProductChild.XOptions = AttachOptions.Fill;
			entityProductChild.YOptions = AttachOptions.Fill;

			// Captions in column 0 of tableSerialV2 pair with rows as follows: ylabel2 row 0,
			// label5 row 1, label6 row 2, label10 row 3, label7 row 4, label8 row 5, label9 row 6,
			// labelEmployee row 7, labelPaidFeatures row 8 and ylabel4 row 9.
			label10 = new Label();
			label10.Name = "label10";
			label10.Xalign = 1F;
			label10.LabelProp = Catalog.GetString("Дата окончания:");
			tableSerialV2.Add(label10);
			Table.TableChild label10Child = (Table.TableChild)tableSerialV2[label10];
			label10Child.TopAttach = 3;
			label10Child.BottomAttach = 4;
			label10Child.XOptions = AttachOptions.Fill;
			label10Child.YOptions = AttachOptions.Fill;

			label5 = new Label();
			label5.Name = "label5";
			label5.Xalign = 1F;
			label5.LabelProp = Catalog.GetString("Номер экзепляра:");
			tableSerialV2.Add(label5);
			Table.TableChild label5Child = (Table.TableChild)tableSerialV2[label5];
			label5Child.TopAttach = 1;
			label5Child.BottomAttach = 2;
			label5Child.XOptions = AttachOptions.Fill;
			label5Child.YOptions = AttachOptions.Fill;

			label6 = new Label();
			label6.Name = "label6";
			label6.Xalign = 1F;
			label6.LabelProp = Catalog.GetString("Дата создания:");
			tableSerialV2.Add(label6);
			Table.TableChild label6Child = (Table.TableChild)tableSerialV2[label6];
			label6Child.TopAttach = 2;
			label6Child.BottomAttach = 3;
			label6Child.XOptions = AttachOptions.Fill;
			label6Child.YOptions = AttachOptions.Fill;

			label7 = new Label();
			label7.Name = "label7";
			label7.Xalign = 1F;
			label7.LabelProp = Catalog.GetString("Продукт:");
			tableSerialV2.Add(label7);
			Table.TableChild label7Child = (Table.TableChild)tableSerialV2[label7];
			label7Child.TopAttach = 4;
			label7Child.BottomAttach = 5;
			label7Child.XOptions = AttachOptions.Fill;
			label7Child.YOptions = AttachOptions.Fill;

			label8 = new Label();
			label8.Name = "label8";
			label8.Xalign = 1F;
			label8.LabelProp = Catalog.GetString("Редакция:");
			tableSerialV2.Add(label8);
			Table.TableChild label8Child = (Table.TableChild)tableSerialV2[label8];
			label8Child.TopAttach = 5;
			label8Child.BottomAttach = 6;
			label8Child.XOptions = AttachOptions.Fill;
			label8Child.YOptions = AttachOptions.Fill;

			label9 = new Label();
			label9.Name = "label9";
			label9.Xalign = 1F;
			label9.LabelProp = Catalog.GetString("Количество пользователей:");
			tableSerialV2.Add(label9);
			Table.TableChild label9Child = (Table.TableChild)tableSerialV2[label9];
			label9Child.TopAttach = 6;
			label9Child.BottomAttach = 7;
			label9Child.XOptions = AttachOptions.Fill;
			label9Child.YOptions = AttachOptions.Fill;

			labelEmployee = new Gamma.GtkWidgets.yLabel();
			labelEmployee.Name = "labelEmployee";
			labelEmployee.Xalign = 1F;
			labelEmployee.LabelProp = Catalog.GetString("Количество сотрудников:");
			tableSerialV2.Add(labelEmployee);
			Table.TableChild labelEmployeeChild = (Table.TableChild)tableSerialV2[labelEmployee];
			labelEmployeeChild.TopAttach = 7;
			labelEmployeeChild.BottomAttach = 8;
			labelEmployeeChild.XOptions = AttachOptions.Fill;
			labelEmployeeChild.YOptions = AttachOptions.Fill;

			labelPaidFeatures = new Gamma.GtkWidgets.yLabel();
			labelPaidFeatures.Name = "labelPaidFeatures";
			labelPaidFeatures.Xalign = 1F;
			labelPaidFeatures.LabelProp = Catalog.GetString("Оплаченные функции:");
			tableSerialV2.Add(labelPaidFeatures);
			Table.TableChild labelPaidFeaturesChild = (Table.TableChild)tableSerialV2[labelPaidFeatures];
			labelPaidFeaturesChild.TopAttach = 8;
			labelPaidFeaturesChild.BottomAttach = 9;
			labelPaidFeaturesChild.XOptions = AttachOptions.Fill;
			labelPaidFeaturesChild.YOptions = AttachOptions.Fill;

			// The employee and user counts are capped at 65535, the range of an unsigned 16-bit
			// value.
			spinEmployees = new Gamma.GtkWidgets.ySpinButton(0, 65535, 1);
			spinEmployees.CanFocus = true;
			spinEmployees.Name = "spinEmployees";
			spinEmployees.Adjustment.PageIncrement = 10;
			spinEmployees.ClimbRate = 1;
			spinEmployees.Numeric = true;
			spinEmployees.ValueAsDecimal = 0m;
			spinEmployees.ValueAsInt = 0;
			tableSerialV2.Add(spinEmployees);
			Table.TableChild spinEmployeesChild = (Table.TableChild)tableSerialV2[spinEmployees];
			// Row 7, column 1, beside labelEmployee. yspinUsers takes row 6, beside label9.
			spinEmployeesChild.TopAttach = 7;
			spinEmployeesChild.BottomAttach = 8;
			spinEmployeesChild.LeftAttach = 1;
			spinEmployeesChild.RightAttach = 2;
			spinEmployeesChild.XOptions = AttachOptions.Fill;
			spinEmployeesChild.YOptions = AttachOptions.Fill;

			yhbox2 = new Gamma.GtkWidgets.yHBox();
			yhbox2.Name = "yhbox2";
			yhbox2.Spacing = 6;

			// The button is created with an empty label, and its real text is set through Label
			// just below.
			radioV2 = new Gamma.GtkWidgets.yRadioButton("");
			radioV2.CanFocus = true;
			radioV2.Name = "radioV2";
			radioV2.Label = Catalog.GetString("V2");
			radioV2.DrawIndicator = true;
			radioV2.UseUnderline = true;
			// Passing an empty list starts a new radio group; radioV3 then joins this group, so
			// only one version can be active at a time.
			radioV2.Group = new GLib.SList(IntPtr.Zero);
			yhbox2.Add(radioV2);
			Box.BoxChild radioV2Child = (Box.BoxChild)yhbox2[radioV2];
			radioV2Child.Position = 0;
			radioV2Child.Expand = false;
			radioV2Child.Fill = false;

			radioV3 = new Gamma.GtkWidgets.yRadioButton("");
			radioV3.CanFocus = true;
			radioV3.Name = "radioV3";
			radioV3.Label = Catalog.GetString("V3");
			radioV3.DrawIndicator = true;
			radioV3.UseUnderline = true;
			// Because radioV2 created the group and joined first, it is the button active after
			// Build, and radioV3 starts inactive.
			radioV3.Group = radioV2.Group;
			yhbox2.Add(radioV3);
			Box.BoxChild radioV3Child = (Box.BoxChild)yhbox2[radioV3];
			radioV3Child.Position = 1;
			radioV3Child.Expand = false;
			radioV3Child.Fill = false;

			tableSerialV2.Add(yhbox2);
			Table.TableChild yhbox2Child = (Table.TableChild)tableSerialV2[yhbox2];
			// No top or bottom edges are set, so the version buttons stay in row 0, column 1,
			// beside ylabel2.
			yhbox2Child.LeftAttach = 1;
			yhbox2Child.RightAttach = 2;
			yhbox2Child.XOptions = AttachOptions.Fill;
			yhbox2Child.YOptions = AttachOptions.Fill;

			ylabel2 = new Gamma.GtkWidgets.yLabel();
			ylabel2.Name = "ylabel2";
			ylabel2.Xalign = 1F;
			ylabel2.LabelProp = Catalog.GetString("Версия кодирования:");
			tableSerialV2.Add(ylabel2);
			Table.TableChild ylabel2Child = (Table.TableChild)tableSerialV2[ylabel2];
			ylabel2Child.XOptions = AttachOptions.Fill;
			ylabel2Child.YOptions = AttachOptions.Fill;

			ylabel4 = new Gamma.GtkWidgets.yLabel();
			ylabel4.Name = "ylabel4";
			ylabel4.Xalign = 1F;
			ylabel4.LabelProp = Catalog.GetString("Новый номер:");
			tableSerialV2.Add(ylabel4);
			Table.TableChild ylabel4Child = (Table.TableChild)tableSerialV2[ylabel4];
			ylabel4Child.TopAttach = 9;
			ylabel4Child.BottomAttach = 10;
			ylabel4Child.XOptions = AttachOptions.Fill;
			ylabel4Child.YOptions = AttachOptions.Fill;

			ylabelGeneratedNumber = new Gamma.GtkWidgets.yLabel();
			ylabelGeneratedNumber.Name = "ylabelGeneratedNumber";
			// The placeholder text is overwritten by the func binding. UseMarkup is needed for the
			// red highlighting of a bad number.
			ylabelGeneratedNumber.LabelProp = Catalog.GetString("ylabel5");
			ylabelGeneratedNumber.UseMarkup = true;
			// Selectable lets the user select and copy the displayed number from the label.
			ylabelGeneratedNumber.Selectable = true;
			tableSerialV2.Add(ylabelGeneratedNumber);
			Table.TableChild ylabelGeneratedNumberChild = (Table.TableChild)tableSerialV2[ylabelGeneratedNumber];
			ylabelGeneratedNumberChild.TopAttach = 9;
			ylabelGeneratedNumberChild.BottomAttach = 10;
			ylabelGeneratedNumberChild.LeftAttach = 1;
			ylabelGeneratedNumberChild.RightAttach = 2;
			ylabelGeneratedNumberChild.XOptions = AttachOptions.Fill;
			ylabelGeneratedNumberChild.YOptions = AttachOptions.Fill;

			// The copy number is limited to 0 to 255. The later value writes override the initial
			// 1, leaving 0 until the binding supplies the real value.
			yspinInstance = new Gamma.GtkWidgets.ySpinButton(0, 255, 1);
			yspinInstance.CanFocus = true;
			yspinInstance.Name = "yspinInstance";
			yspinInstance.Adjustment.PageIncrement = 10;
			yspinInstance.ClimbRate = 1;
			yspinInstance.Numeric = true;
			yspinInstance.Value = 1;
			yspinInstance.ValueAsDecimal = 0m;
			yspinInstance.ValueAsInt = 0;
			tableSerialV2.Add(yspinInstance);
			Table.TableChild yspinInstanceChild = (Table.TableChild)tableSerialV2[yspinInstance];
			// Row 1, column 1, beside label5.
			yspinInstanceChild.TopAttach = 1;
			yspinInstanceChild.BottomAttach = 2;
			yspinInstanceChild.LeftAttach = 1;
			yspinInstanceChild.RightAttach = 2;
			yspinInstanceChild.XOptions = AttachOptions.Fill;
			yspinInstanceChild.YOptions = AttachOptions.Fill;

			yspinUsers = new Gamma.GtkWidgets.ySpinButton(0, 65535, 1);
			yspinUsers.CanFocus = true;
			yspinUsers.Name = "yspinUsers";
			yspinUsers.Adjustment.PageIncrement = 10;
			yspinUsers.ClimbRate = 1;
			yspinUsers.Numeric = true;
			yspinUsers.ValueAsDecimal = 0m;
			yspinUsers.ValueAsInt = 0;
			tableSerialV2.Add(yspinUsers);
			Table.TableChild yspinUsersChild = (Table.TableChild)tableSerialV2[yspinUsers];
			// Row 6, column 1, beside label9.
			yspinUsersChild.TopAttach = 6;
			yspinUsersChild.BottomAttach = 7;
			yspinUsersChild.LeftAttach = 1;
			yspinUsersChild.RightAttach = 2;
			yspinUsersChild.XOptions = AttachOptions.Fill;
			yspinUsersChild.YOptions = AttachOptions.Fill;

			vbox4.Add(tableSerialV2);
			Box.BoxChild tableSerialV2Child = (Box.BoxChild)vbox4[tableSerialV2];
			// Position 3 leaves a gap after hbox6 at position 1. GTK compacts positions, so the
			// table simply comes last.
			tableSerialV2Child.Position = 3;
			tableSerialV2Child.Expand = false;
			tableSerialV2Child.Fill = false;

			hbox4.Add(vbox4);
			Box.BoxChild vbox4Child = (Box.BoxChild)hbox4[vbox4];
			// vbox4 keeps the default expand and fill, so it shares hbox4's spare width with
			// vbox3.
			vbox4Child.Position = 0;

			// Stacks three titled frames: the comment at position 0, then frame1 and frame2.
			vbox3 = new VBox();
			vbox3.Name = "vbox3";
			vbox3.Spacing = 6;

			frame3 = new Frame();
			frame3.Name = "frame3";
			// With no shadow, each frame shows only its bold title, and its content is indented by
			// the alignment inside it.
			frame3.ShadowType = ShadowType.None;

			// Scale factors of 1 let the child fill the alignment. The 12-pixel left padding
			// indents it under the frame title.
			GtkAlignment16 = new Alignment(0F, 0F, 1F, 1F);
			GtkAlignment16.Name = "GtkAlignment16";
			GtkAlignment16.LeftPadding = 12;

			GtkScrolledWindow = new ScrolledWindow();
			GtkScrolledWindow.Name = "GtkScrolledWindow";
			// The comment view never scrolls horizontally and relies on word/char wrapping
			// instead.
			GtkScrolledWindow.HscrollbarPolicy = PolicyType.Never;
			// An inset shadow outlines the text area, since the frame around it draws no border.
			GtkScrolledWindow.ShadowType = ShadowType.In;

			textComment = new Gamma.GtkWidgets.yTextView();
			textComment.CanFocus = true;
			textComment.Name = "textComment";
			textComment.WrapMode = WrapMode.WordChar;
			GtkScrolledWindow.Add(textComment);
			GtkAlignment16.Add(GtkScrolledWindow);
			frame3.Add(GtkAlignment16);

			GtkLabel21 = new Label();
			GtkLabel21.Name = "GtkLabel21";
			// UseMarkup makes the <b> tags render as bold. Without it they would appear as literal
			// text. The same applies to both decoder frame titles.
			GtkLabel21.LabelProp = Catalog.GetString("<b>Комментарий</b>");
			GtkLabel21.UseMarkup = true;
			frame3.LabelWidget = GtkLabel21;

			vbox3.Add(frame3);
			Box.BoxChild frame3Child = (Box.BoxChild)vbox3[frame3];
			// The comment frame keeps the default expand and fill, so it takes vbox3's spare
			// height. The two decoder frames are packed without expand and fill.
			frame3Child.Position = 0;

			frame1 = new Frame();
			frame1.Name = "frame1";
			frame1.ShadowType = ShadowType.None;

			GtkAlignment14 = new Alignment(0F, 0F, 1F, 1F);
			GtkAlignment14.Name = "GtkAlignment14";
			GtkAlignment14.LeftPadding = 12;

			ylabelPrivateInfo = new Gamma.GtkWidgets.yLabel();
			ylabelPrivateInfo.Name = "ylabelPrivateInfo";
			// The placeholder is replaced by the decoder's ComponentsText binding.
			ylabelPrivateInfo.LabelProp = Catalog.GetString("ylabel2");
			// The label is wrapped in an alignment with 12 pixels of left padding, like the
			// comment area.
			GtkAlignment14.Add(ylabelPrivateInfo);
			frame1.Add(GtkAlignment14);

			GtkLabel19 = new Label();
			GtkLabel19.Name = "GtkLabel19";
			GtkLabel19.LabelProp = Catalog.GetString("<b>Приватный декодер</b>");
			GtkLabel19.UseMarkup = true;
			frame1.LabelWidget = GtkLabel19;

			vbox3.Add(frame1);
			Box.BoxChild frame1Child = (Box.BoxChild)vbox3[frame1];
			frame1Child.Position = 1;
			frame1Child.Expand = false;
			frame1Child.Fill = false;

			frame2 = new Frame();
			frame2.Name = "frame2";
			frame2.ShadowType = ShadowType.None;

			GtkAlignment15 = new Alignment(0F, 0F, 1F, 1F);
			GtkAlignment15.Name = "GtkAlignment15";
			GtkAlignment15.LeftPadding = 12;

			ylabelOpenInfo = new Gamma.GtkWidgets.yLabel();
			ylabelOpenInfo.Name = "ylabelOpenInfo";
			// This placeholder stays visible until something else sets the label text.
			ylabelOpenInfo.LabelProp = Catalog.GetString("ylabel3");
			GtkAlignment15.Add(ylabelOpenInfo);
			frame2.Add(GtkAlignment15);

			GtkLabel20 = new Label();
			GtkLabel20.Name = "GtkLabel20";
			GtkLabel20.LabelProp = Catalog.GetString("<b>Открытый декодер</b>");
			GtkLabel20.UseMarkup = true;
			frame2.LabelWidget = GtkLabel20;

			vbox3.Add(frame2);
			Box.BoxChild frame2Child = (Box.BoxChild)vbox3[frame2];
			frame2Child.Position = 2;
			frame2Child.Expand = false;
			frame2Child.Fill = false;

			hbox4.Add(vbox3);
			Box.BoxChild vbox3Child = (Box.BoxChild)hbox4[vbox3];
			vbox3Child.Position = 1;

			vbox2.Add(hbox4);
			Box.BoxChild hbox4Child = (Box.BoxChild)vbox2[hbox4];
			// hbox4 keeps the default expand and fill, so the two columns take all height below
			// the button row.
			hbox4Child.Position = 1;

			// vbox2 becomes the single child of this bin container. Every widget above is reached
			// through it.
			this.Add(vbox2);
			// ShowAll makes every widget visible. The generation table is then hidden again so it
			// starts collapsed until the create checkbox is clicked.
			if (this.Child != null)
				this.Child.ShowAll();
			tableSerialV2.Hide();
			// The container itself stays hidden until the hosting dialog shows it.
			this.Hide();

			// Handlers are attached last, so the designer setup above does not trigger them; in
			// particular, making radioV2 active in the group does not call back into the view
			// model.
			ycheckCreateNumber.Clicked += OnYcheckCreateNumberClicked;
			// Switching versions toggles both radio buttons, the one turned on and the one turned
			// off, so each handler runs on every switch and must check Active itself.
			radioV2.Toggled += OnRadioV2Toggled;
			radioV3.Toggled += OnRadioV3Toggled;
		}
	}
}
