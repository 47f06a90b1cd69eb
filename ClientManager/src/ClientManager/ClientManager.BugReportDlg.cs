/*
 * Builds the dialog's widget tree and stores each widget in a field for the other part of
 * BugReportDlg. A vertical box holds a toolbar row on top and a three-page notebook below. Page 0
 * is a 5-row, 6-column table of report details, page 1 is the read-only stack trace view, and page
 * 2 is the message list beside the read-only log view. The toolbar packs Save and Cancel from the
 * left and three indicator-less radio buttons from the right. Handlers for the radio buttons and
 * the send-mail button are attached last, after every widget exists.
 */
namespace ClientManager
{
	public partial class BugReportDlg
	{
		private global::Gtk.VBox vbox1;
		private global::Gtk.HBox hbox1;
		private global::Gtk.Button buttonSave;
		private global::Gtk.Button buttonCancel;
		private global::Gtk.RadioButton radiobuttonLog;
		private global::Gtk.RadioButton radiobuttonStack;
		private global::Gtk.RadioButton radiobuttonMain;
		private global::Gtk.VSeparator vseparator1;
		private global::Gtk.Notebook notebook1;
		private global::Gtk.Table datatableMain;
		private global::Gtk.Button buttonSendMail;
		/// <summary>
		/// Status picker; ConfigureDlg fills it from the BugStatus enum and binds its selection to
		/// Status.
		/// </summary>
		private global::Gamma.Widgets.yEnumComboBox comboStatus;
		/// <summary>
		/// The GtkScrolledWindow fields each wrap one view: this one the e-mails, 1 the
		/// description, 4 the comments, 2 the stack trace, 5 the message list and 3 the log.
		/// </summary>
		private global::Gtk.ScrolledWindow GtkScrolledWindow;
		private global::Gamma.GtkWidgets.yTextView ytextviewEmails;
		private global::Gtk.ScrolledWindow GtkScrolledWindow1;
		private global::Gamma.GtkWidgets.yTextView ytextviewDescription;
		private global::Gtk.ScrolledWindow GtkScrolledWindow4;
		private global::Gamma.GtkWidgets.yTextView ytextviewComments;
		/// <summary>
		/// label4 through label11 are fixed captions in the details table; label1, label2 and
		/// label3 name the notebook pages.
		/// </summary>
		private global::Gtk.Label label10;
		private global::Gtk.Label label11;
		private global::Gtk.Label label4;
		private global::Gtk.Label label5;
		private global::Gtk.Label label6;
		private global::Gtk.Label label7;
		private global::Gtk.Label label8;
		private global::Gtk.Label label9;
		private global::Gamma.GtkWidgets.yLabel labelNumber;
		private global::Gamma.GtkWidgets.yLabel ylabelCreated;
		private global::Gamma.GtkWidgets.yLabel ylabelLastUpdate;
		private global::Gamma.GtkWidgets.yLabel ylabelProduct;
		private global::Gtk.Label label1;
		private global::Gtk.ScrolledWindow GtkScrolledWindow2;
		/// <summary>
		/// Stack trace view; SetFormattedStackTrace replaces its buffer once, during ConfigureDlg.
		/// </summary>
		private global::Gamma.GtkWidgets.yTextView ytextviewStackTrace;
		private global::Gtk.Label label2;
		private global::Gtk.HBox hbox2;
		private global::Gtk.ScrolledWindow GtkScrolledWindow5;
		/// <summary>
		/// Message list; ConfigureDlg gives it four columns and binds it to the report's Messages.
		/// </summary>
		private global::Gamma.GtkWidgets.yTreeView ytreeviewMessages;
		private global::Gtk.ScrolledWindow GtkScrolledWindow3;
		/// <summary>
		/// Log view; its buffer is replaced on every change of the message selection.
		/// </summary>
		private global::Gamma.GtkWidgets.yTextView ytextviewLog;
		private global::Gtk.Label label3;

		/// <summary>
		/// ConfigureDlg reads these fields, so the constructor calls this method before it.
		/// </summary>
		protected virtual void Build ()
		{
			global::Stetic.Gui.Initialize (this);
			global::Stetic.BinContainer.Attach (this);
			this.Name = "ClientManager.BugReportDlg";
			this.vbox1 = new global::Gtk.VBox ();
			this.vbox1.Name = "vbox1";
			this.vbox1.Spacing = 6;
			this.hbox1 = new global::Gtk.HBox ();
			this.hbox1.Name = "hbox1";
			this.hbox1.Spacing = 6;
			this.buttonSave = new global::Gtk.Button ();
			this.buttonSave.CanFocus = true;
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.UseUnderline = true;
			// Catalog.GetString looks the caption up in the gettext catalog, so a translation can
			// replace the Russian text.
			this.buttonSave.Label = global::Mono.Unix.Catalog.GetString ("Сохранить");
			global::Gtk.Image saveImage = new global::Gtk.Image ();
			saveImage.Pixbuf = global::Stetic.IconLoader.LoadIcon (this, "gtk-floppy", global::Gtk.IconSize.Menu);
			this.buttonSave.Image = saveImage;
			this.hbox1.Add (this.buttonSave);
			// The BoxChild gives access to packing properties after Add; Expand and Fill false
			// keep Save at its natural size.
			global::Gtk.Box.BoxChild saveChild = ((global::Gtk.Box.BoxChild)(this.hbox1 [this.buttonSave]));
			saveChild.Position = 0;
			saveChild.Expand = false;
			saveChild.Fill = false;
			this.buttonCancel = new global::Gtk.Button ();
			this.buttonCancel.CanFocus = true;
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseUnderline = true;
			this.buttonCancel.Label = global::Mono.Unix.Catalog.GetString ("Отмена");
			global::Gtk.Image cancelImage = new global::Gtk.Image ();
			cancelImage.Pixbuf = global::Stetic.IconLoader.LoadIcon (this, "gtk-revert-to-saved", global::Gtk.IconSize.Menu);
			this.buttonCancel.Image = cancelImage;
			this.hbox1.Add (this.buttonCancel);
			global::Gtk.Box.BoxChild cancelChild = ((global::Gtk.Box.BoxChild)(this.hbox1 [this.buttonCancel]));
			// Expand false keeps Cancel at its natural width next to Save.
			cancelChild.Position = 1;
			cancelChild.Expand = false;
			this.radiobuttonLog = new global::Gtk.RadioButton (global::Mono.Unix.Catalog.GetString ("Лог файлы"));
			this.radiobuttonLog.CanFocus = true;
			this.radiobuttonLog.Name = "radiobuttonLog";
			// DrawIndicator false draws each radio button as a toggle button, so the three act as
			// a tab bar in place of the hidden notebook tabs.
			this.radiobuttonLog.DrawIndicator = false;
			this.radiobuttonLog.UseUnderline = true;
			// An empty list starts a new group, and GTK makes the first member active. This is why
			// ConfigureDlg later activates the main button.
			this.radiobuttonLog.Group = new global::GLib.SList (global::System.IntPtr.Zero);
			this.hbox1.Add (this.radiobuttonLog);
			global::Gtk.Box.BoxChild logRadioChild = ((global::Gtk.Box.BoxChild)(this.hbox1 [this.radiobuttonLog]));
			// End-packed children are laid out from the right edge inward by position. From left
			// to right the row reads separator, description, stack trace, log files.
			logRadioChild.PackType = global::Gtk.PackType.End;
			logRadioChild.Position = 2;
			this.radiobuttonStack = new global::Gtk.RadioButton (global::Mono.Unix.Catalog.GetString ("Stack trace"));
			this.radiobuttonStack.CanFocus = true;
			this.radiobuttonStack.Name = "radiobuttonStack";
			this.radiobuttonStack.DrawIndicator = false;
			this.radiobuttonStack.UseUnderline = true;
			// Joining the log button's group makes this button mutually exclusive with it; a
			// button that joins a group starts inactive.
			this.radiobuttonStack.Group = this.radiobuttonLog.Group;
			this.hbox1.Add (this.radiobuttonStack);
			global::Gtk.Box.BoxChild stackRadioChild = ((global::Gtk.Box.BoxChild)(this.hbox1 [this.radiobuttonStack]));
			stackRadioChild.PackType = global::Gtk.PackType.End;
			stackRadioChild.Position = 3;
			this.radiobuttonMain = new global::Gtk.RadioButton (global::Mono.Unix.Catalog.GetString ("Описание"));
			this.radiobuttonMain.CanFocus = true;
			this.radiobuttonMain.Name = "radiobuttonMain";
			this.radiobuttonMain.DrawIndicator = false;
			this.radiobuttonMain.UseUnderline = true;
			this.radiobuttonMain.Group = this.radiobuttonLog.Group;
			this.hbox1.Add (this.radiobuttonMain);
			global::Gtk.Box.BoxChild mainRadioChild = ((global::Gtk.Box.BoxChild)(this.hbox1 [this.radiobuttonMain]));
			mainRadioChild.PackType = global::Gtk.PackType.End;
			mainRadioChild.Position = 4;
			this.vseparator1 = new global::Gtk.VSeparator ();
			this.vseparator1.Name = "vseparator1";
			this.hbox1.Add (this.vseparator1);
			global::Gtk.Box.BoxChild separatorChild = ((global::Gtk.Box.BoxChild)(this.hbox1 [this.vseparator1]));
			separatorChild.PackType = global::Gtk.PackType.End;
			// As the leftmost end-packed child, the separator divides the page buttons from Save
			// and Cancel.
			separatorChild.Position = 5;
			separatorChild.Expand = false;
			separatorChild.Fill = false;
			this.vbox1.Add (this.hbox1);
			// Expand and Fill false keep the toolbar at its natural height, so the notebook gets
			// the remaining space.
			global::Gtk.Box.BoxChild toolbarChild = ((global::Gtk.Box.BoxChild)(this.vbox1 [this.hbox1]));
			toolbarChild.Position = 0;
			toolbarChild.Expand = false;
			toolbarChild.Fill = false;
			this.notebook1 = new global::Gtk.Notebook ();
			this.notebook1.CanFocus = true;
			this.notebook1.Name = "notebook1";
			// Set before any page exists; ConfigureDlg selects page 0 again once the pages are in
			// place.
			this.notebook1.CurrentPage = 0;
			// Arguments are rows, columns and homogeneous, so cells are sized to their content.
			// Row 0 holds status, number and product. Row 1 holds the creation and last-message
			// dates. Rows 2 to 4 hold comment, e-mails and description, with captions in column 0.
			this.datatableMain = new global::Gtk.Table (5, 6, false);
			this.datatableMain.Name = "datatableMain";
			this.datatableMain.RowSpacing = 6;
			this.datatableMain.ColumnSpacing = 6;
			this.buttonSendMail = new global::Gtk.Button ();
			this.buttonSendMail.CanFocus = true;
			this.buttonSendMail.Name = "buttonSendMail";
			this.buttonSendMail.UseUnderline = true;
			// The line break puts the caption on two lines, which keeps column 5 narrower.
			this.buttonSendMail.Label = global::Mono.Unix.Catalog.GetString ("Отправить\nуведомление");
			this.datatableMain.Add (this.buttonSendMail);
			// Placed in column 5 of row 3, right of the e-mail list; Fill without Expand keeps it
			// from claiming spare space.
			global::Gtk.Table.TableChild sendMailChild = ((global::Gtk.Table.TableChild)(this.datatableMain [this.buttonSendMail]));
			sendMailChild.TopAttach = 3;
			sendMailChild.BottomAttach = 4;
			sendMailChild.LeftAttach = 5;
			sendMailChild.RightAttach = 6;
			sendMailChild.XOptions = global::Gtk.AttachOptions.Fill;
			sendMailChild.YOptions = global::Gtk.AttachOptions.Fill;
			this.comboStatus = new global::Gamma.Widgets.yEnumComboBox ();
			this.comboStatus.Name = "comboStatus";
			this.comboStatus.ShowSpecialStateAll = false;
			this.comboStatus.ShowSpecialStateNot = false;
			this.comboStatus.UseShortTitle = false;
			this.comboStatus.DefaultFirst = false;
			this.datatableMain.Add (this.comboStatus);
			// With no TopAttach the combo stays in row 0, and left 1 to right 2 puts it in column
			// 1.
			global::Gtk.Table.TableChild statusChild = ((global::Gtk.Table.TableChild)(this.datatableMain [this.comboStatus]));
			statusChild.LeftAttach = 1;
			statusChild.RightAttach = 2;
			statusChild.XOptions = global::Gtk.AttachOptions.Fill;
			statusChild.YOptions = global::Gtk.AttachOptions.Fill;
			this.GtkScrolledWindow = new global::Gtk.ScrolledWindow ();
			this.GtkScrolledWindow.Name = "GtkScrolledWindow";
			this.GtkScrolledWindow.ShadowType = global::Gtk.ShadowType.In;
			this.ytextviewEmails = new global::Gamma.GtkWidgets.yTextView ();
			this.ytextviewEmails.CanFocus = true;
			this.ytextviewEmails.Name = "ytextviewEmails";
			// Shown for reading only; the user cannot type into the e-mail list.
			this.ytextviewEmails.Editable = false;
			this.ytextviewEmails.WrapMode = global::Gtk.WrapMode.WordChar;
			this.GtkScrolledWindow.Add (this.ytextviewEmails);
			this.datatableMain.Add (this.GtkScrolledWindow);
			global::Gtk.Table.TableChild emailsChild = ((global::Gtk.Table.TableChild)(this.datatableMain [this.GtkScrolledWindow]));
			emailsChild.TopAttach = 3;
			emailsChild.BottomAttach = 4;
			emailsChild.LeftAttach = 1;
			// Spans columns 1 to 4, leaving column 5 of the row for the send-mail button.
			emailsChild.RightAttach = 5;
			emailsChild.XOptions = global::Gtk.AttachOptions.Fill;
			emailsChild.YOptions = global::Gtk.AttachOptions.Fill;
			this.GtkScrolledWindow1 = new global::Gtk.ScrolledWindow ();
			// A minimum height of 100 pixels keeps several description lines visible.
			this.GtkScrolledWindow1.HeightRequest = 100;
			this.GtkScrolledWindow1.Name = "GtkScrolledWindow1";
			this.GtkScrolledWindow1.ShadowType = global::Gtk.ShadowType.In;
			this.ytextviewDescription = new global::Gamma.GtkWidgets.yTextView ();
			this.ytextviewDescription.CanFocus = true;
			this.ytextviewDescription.Name = "ytextviewDescription";
			this.ytextviewDescription.Editable = false;
			this.ytextviewDescription.WrapMode = global::Gtk.WrapMode.WordChar;
			this.GtkScrolledWindow1.Add (this.ytextviewDescription);
			this.datatableMain.Add (this.GtkScrolledWindow1);
			global::Gtk.Table.TableChild descriptionChild = ((global::Gtk.Table.TableChild)(this.datatableMain [this.GtkScrolledWindow1]));
			// Row 4 spans columns 1 to 5. Only XOptions is set, so vertically the row keeps the
			// default expand and fill and takes spare height.
			descriptionChild.TopAttach = 4;
			descriptionChild.BottomAttach = 5;
			descriptionChild.LeftAttach = 1;
			descriptionChild.RightAttach = 6;
			descriptionChild.XOptions = global::Gtk.AttachOptions.Fill;
			this.GtkScrolledWindow4 = new global::Gtk.ScrolledWindow ();
			this.GtkScrolledWindow4.Name = "GtkScrolledWindow4";
			this.GtkScrolledWindow4.ShadowType = global::Gtk.ShadowType.In;
			this.ytextviewComments = new global::Gamma.GtkWidgets.yTextView ();
			this.ytextviewComments.CanFocus = true;
			this.ytextviewComments.Name = "ytextviewComments";
			// Editable is not turned off, so the comment view is the only text view in this dialog
			// the user can type into.
			this.GtkScrolledWindow4.Add (this.ytextviewComments);
			this.datatableMain.Add (this.GtkScrolledWindow4);
			global::Gtk.Table.TableChild commentsChild = ((global::Gtk.Table.TableChild)(this.datatableMain [this.GtkScrolledWindow4]));
			// Row 2 spans the full width after the caption; like the description row, it keeps
			// default vertical expansion.
			commentsChild.TopAttach = 2;
			commentsChild.BottomAttach = 3;
			commentsChild.LeftAttach = 1;
			commentsChild.RightAttach = 6;
			commentsChild.XOptions = global::Gtk.AttachOptions.Fill;
			this.label10 = new global::Gtk.Label ();
			this.label10.Name = "label10";
			// Xalign 1 right-aligns the caption against its value, and Yalign 0 pins it to the top
			// of its tall row.
			this.label10.Xalign = 1F;
			this.label10.Yalign = 0F;
			this.label10.LabelProp = global::Mono.Unix.Catalog.GetString ("Комментарий:");
			this.datatableMain.Add (this.label10);
			global::Gtk.Table.TableChild label10Child = ((global::Gtk.Table.TableChild)(this.datatableMain [this.label10]));
			label10Child.TopAttach = 2;
			label10Child.BottomAttach = 3;
			label10Child.XOptions = global::Gtk.AttachOptions.Fill;
			// Every caption in column 0 uses Fill without Expand, so that column stays as narrow
			// as its widest caption.
			label10Child.YOptions = global::Gtk.AttachOptions.Fill;
			this.label11 = new global::Gtk.Label ();
			this.label11.Name = "label11";
			this.label11.LabelProp = global::Mono.Unix.Catalog.GetString ("Номер:");
			this.datatableMain.Add (this.label11);
			global::Gtk.Table.TableChild label11Child = ((global::Gtk.Table.TableChild)(this.datatableMain [this.label11]));
			// Column 2 of row 0, the caption for labelNumber in column 3.
			label11Child.LeftAttach = 2;
			label11Child.RightAttach = 3;
			label11Child.XOptions = global::Gtk.AttachOptions.Fill;
			label11Child.YOptions = global::Gtk.AttachOptions.Fill;
			this.label4 = new global::Gtk.Label ();
			this.label4.Name = "label4";
			this.label4.Xalign = 1F;
			this.label4.LabelProp = global::Mono.Unix.Catalog.GetString ("Статус:");
			this.datatableMain.Add (this.label4);
			global::Gtk.Table.TableChild label4Child = ((global::Gtk.Table.TableChild)(this.datatableMain [this.label4]));
			label4Child.XOptions = global::Gtk.AttachOptions.Fill;
			label4Child.YOptions = global::Gtk.AttachOptions.Fill;
			this.label5 = new global::Gtk.Label ();
			this.label5.Name = "label5";
			this.label5.Xalign = 1F;
			this.label5.LabelProp = global::Mono.Unix.Catalog.GetString ("Создана:");
			this.datatableMain.Add (this.label5);
			global::Gtk.Table.TableChild label5Child = ((global::Gtk.Table.TableChild)(this.datatableMain [this.label5]));
			label5Child.TopAttach = 1;
			label5Child.BottomAttach = 2;
			label5Child.XOptions = global::Gtk.AttachOptions.Fill;
			label5Child.YOptions = global::Gtk.AttachOptions.Fill;
			this.label6 = new global::Gtk.Label ();
			this.label6.Name = "label6";
			this.label6.Xalign = 1F;
			this.label6.Yalign = 0F;
			this.label6.LabelProp = global::Mono.Unix.Catalog.GetString ("E-mail-ы:");
			this.datatableMain.Add (this.label6);
			global::Gtk.Table.TableChild label6Child = ((global::Gtk.Table.TableChild)(this.datatableMain [this.label6]));
			label6Child.TopAttach = 3;
			label6Child.BottomAttach = 4;
			label6Child.XOptions = global::Gtk.AttachOptions.Fill;
			label6Child.YOptions = global::Gtk.AttachOptions.Fill;
			this.label7 = new global::Gtk.Label ();
			this.label7.Name = "label7";
			this.label7.Xalign = 1F;
			this.label7.LabelProp = global::Mono.Unix.Catalog.GetString ("Продукт:");
			this.datatableMain.Add (this.label7);
			global::Gtk.Table.TableChild label7Child = ((global::Gtk.Table.TableChild)(this.datatableMain [this.label7]));
			label7Child.LeftAttach = 4;
			label7Child.RightAttach = 5;
			label7Child.XOptions = global::Gtk.AttachOptions.Fill;
			label7Child.YOptions = global::Gtk.AttachOptions.Fill;
			this.label8 = new global::Gtk.Label ();
			this.label8.Name = "label8";
			this.label8.Xalign = 1F;
			this.label8.LabelProp = global::Mono.Unix.Catalog.GetString ("Последнее сообщение:");
			this.datatableMain.Add (this.label8);
			global::Gtk.Table.TableChild label8Child = ((global::Gtk.Table.TableChild)(this.datatableMain [this.label8]));
			label8Child.TopAttach = 1;
			label8Child.BottomAttach = 2;
			label8Child.LeftAttach = 4;
			label8Child.RightAttach = 5;
			label8Child.XOptions = global::Gtk.AttachOptions.Fill;
			label8Child.YOptions = global::Gtk.AttachOptions.Fill;
			this.label9 = new global::Gtk.Label ();
			this.label9.Name = "label9";
			this.label9.Xalign = 1F;
			this.label9.Yalign = 0F;
			this.label9.LabelProp = global::Mono.Unix.Catalog.GetString ("Описание:");
			this.datatableMain.Add (this.label9);
			global::Gtk.Table.TableChild label9Child = ((global::Gtk.Table.TableChild)(this.datatableMain [this.label9]));
			label9Child.TopAttach = 4;
			label9Child.BottomAttach = 5;
			label9Child.XOptions = global::Gtk.AttachOptions.Fill;
			label9Child.YOptions = global::Gtk.AttachOptions.Fill;
			this.labelNumber = new global::Gamma.GtkWidgets.yLabel ();
			this.labelNumber.Name = "labelNumber";
			// This text is replaced when the Id binding in ConfigureDlg is initialized.
			this.labelNumber.LabelProp = global::Mono.Unix.Catalog.GetString ("ylabel1");
			this.labelNumber.Justify = global::Gtk.Justification.Center;
			// Selectable lets the user copy the number from the label.
			this.labelNumber.Selectable = true;
			this.datatableMain.Add (this.labelNumber);
			global::Gtk.Table.TableChild numberChild = ((global::Gtk.Table.TableChild)(this.datatableMain [this.labelNumber]));
			numberChild.LeftAttach = 3;
			numberChild.RightAttach = 4;
			// XOptions stays at its default Expand and Fill, so column 3 may widen. ylabelCreated
			// and ylabelLastUpdate do the same for columns 1 and 5.
			numberChild.YOptions = global::Gtk.AttachOptions.Fill;
			this.ylabelCreated = new global::Gamma.GtkWidgets.yLabel ();
			this.ylabelCreated.Name = "ylabelCreated";
			this.ylabelCreated.LabelProp = global::Mono.Unix.Catalog.GetString ("ylabel1");
			this.ylabelCreated.Selectable = true;
			this.datatableMain.Add (this.ylabelCreated);
			global::Gtk.Table.TableChild createdChild = ((global::Gtk.Table.TableChild)(this.datatableMain [this.ylabelCreated]));
			createdChild.TopAttach = 1;
			createdChild.BottomAttach = 2;
			createdChild.LeftAttach = 1;
			createdChild.RightAttach = 2;
			createdChild.YOptions = global::Gtk.AttachOptions.Fill;
			this.ylabelLastUpdate = new global::Gamma.GtkWidgets.yLabel ();
			this.ylabelLastUpdate.Name = "ylabelLastUpdate";
			this.ylabelLastUpdate.LabelProp = global::Mono.Unix.Catalog.GetString ("ylabel3");
			this.ylabelLastUpdate.Selectable = true;
			this.datatableMain.Add (this.ylabelLastUpdate);
			global::Gtk.Table.TableChild lastUpdateChild = ((global::Gtk.Table.TableChild)(this.datatableMain [this.ylabelLastUpdate]));
			lastUpdateChild.TopAttach = 1;
			lastUpdateChild.BottomAttach = 2;
			lastUpdateChild.LeftAttach = 5;
			lastUpdateChild.RightAttach = 6;
			lastUpdateChild.YOptions = global::Gtk.AttachOptions.Fill;
			this.ylabelProduct = new global::Gamma.GtkWidgets.yLabel ();
			this.ylabelProduct.Name = "ylabelProduct";
			this.ylabelProduct.LabelProp = global::Mono.Unix.Catalog.GetString ("ylabel2");
			this.ylabelProduct.Selectable = true;
			this.datatableMain.Add (this.ylabelProduct);
			global::Gtk.Table.TableChild productChild = ((global::Gtk.Table.TableChild)(this.datatableMain [this.ylabelProduct]));
			productChild.LeftAttach = 5;
			productChild.RightAttach = 6;
			productChild.XOptions = global::Gtk.AttachOptions.Fill;
			productChild.YOptions = global::Gtk.AttachOptions.Fill;
			// Added first, so the details table is notebook page 0, the page that radiobuttonMain
			// selects.
			this.notebook1.Add (this.datatableMain);
			this.label1 = new global::Gtk.Label ();
			this.label1.Name = "label1";
			this.label1.LabelProp = global::Mono.Unix.Catalog.GetString ("Описание");
			// Tab captions show only if ShowTabs is turned back on, since ConfigureDlg hides the
			// tabs.
			this.notebook1.SetTabLabel (this.datatableMain, this.label1);
			this.label1.ShowAll ();
			this.GtkScrolledWindow2 = new global::Gtk.ScrolledWindow ();
			this.GtkScrolledWindow2.Name = "GtkScrolledWindow2";
			this.GtkScrolledWindow2.ShadowType = global::Gtk.ShadowType.In;
			this.ytextviewStackTrace = new global::Gamma.GtkWidgets.yTextView ();
			this.ytextviewStackTrace.CanFocus = true;
			this.ytextviewStackTrace.Name = "ytextviewStackTrace";
			this.ytextviewStackTrace.Editable = false;
			this.ytextviewStackTrace.WrapMode = global::Gtk.WrapMode.WordChar;
			this.GtkScrolledWindow2.Add (this.ytextviewStackTrace);
			this.notebook1.Add (this.GtkScrolledWindow2);
			global::Gtk.Notebook.NotebookChild stackTracePage = ((global::Gtk.Notebook.NotebookChild)(this.notebook1 [this.GtkScrolledWindow2]));
			// Position 1 matches the page index that OnRadiobuttonToggled uses for the stack trace
			// button.
			stackTracePage.Position = 1;
			this.label2 = new global::Gtk.Label ();
			this.label2.Name = "label2";
			this.label2.LabelProp = global::Mono.Unix.Catalog.GetString ("Stack trace");
			this.notebook1.SetTabLabel (this.GtkScrolledWindow2, this.label2);
			this.label2.ShowAll ();
			this.hbox2 = new global::Gtk.HBox ();
			this.hbox2.Name = "hbox2";
			this.hbox2.Spacing = 6;
			this.GtkScrolledWindow5 = new global::Gtk.ScrolledWindow ();
			this.GtkScrolledWindow5.Name = "GtkScrolledWindow5";
			// With no horizontal scrollbar, the message list's width follows its columns instead
			// of scrolling sideways.
			this.GtkScrolledWindow5.HscrollbarPolicy = global::Gtk.PolicyType.Never;
			this.GtkScrolledWindow5.ShadowType = global::Gtk.ShadowType.In;
			this.ytreeviewMessages = new global::Gamma.GtkWidgets.yTreeView ();
			this.ytreeviewMessages.CanFocus = true;
			this.ytreeviewMessages.Name = "ytreeviewMessages";
			this.GtkScrolledWindow5.Add (this.ytreeviewMessages);
			this.hbox2.Add (this.GtkScrolledWindow5);
			global::Gtk.Box.BoxChild messagesChild = ((global::Gtk.Box.BoxChild)(this.hbox2 [this.GtkScrolledWindow5]));
			messagesChild.Position = 0;
			// Expand false keeps the list at that width, so the log view to its right takes the
			// remaining space.
			messagesChild.Expand = false;
			this.GtkScrolledWindow3 = new global::Gtk.ScrolledWindow ();
			this.GtkScrolledWindow3.Name = "GtkScrolledWindow3";
			this.GtkScrolledWindow3.ShadowType = global::Gtk.ShadowType.In;
			this.ytextviewLog = new global::Gamma.GtkWidgets.yTextView ();
			this.ytextviewLog.CanFocus = true;
			this.ytextviewLog.Name = "ytextviewLog";
			this.ytextviewLog.Editable = false;
			this.ytextviewLog.WrapMode = global::Gtk.WrapMode.WordChar;
			this.GtkScrolledWindow3.Add (this.ytextviewLog);
			this.hbox2.Add (this.GtkScrolledWindow3);
			global::Gtk.Box.BoxChild logChild = ((global::Gtk.Box.BoxChild)(this.hbox2 [this.GtkScrolledWindow3]));
			logChild.Position = 1;
			this.notebook1.Add (this.hbox2);
			global::Gtk.Notebook.NotebookChild logPage = ((global::Gtk.Notebook.NotebookChild)(this.notebook1 [this.hbox2]));
			// Position 2 is the page that the log files button selects.
			logPage.Position = 2;
			this.label3 = new global::Gtk.Label ();
			this.label3.Name = "label3";
			this.label3.LabelProp = global::Mono.Unix.Catalog.GetString ("Лог");
			this.notebook1.SetTabLabel (this.hbox2, this.label3);
			this.label3.ShowAll ();
			this.vbox1.Add (this.notebook1);
			global::Gtk.Box.BoxChild notebookChild = ((global::Gtk.Box.BoxChild)(this.vbox1 [this.notebook1]));
			notebookChild.Position = 1;
			this.Add (this.vbox1);
			// ShowAll makes every child visible while the dialog itself stays hidden, so the
			// dialog appears complete when its owner shows it.
			if ((this.Child != null)) {
				this.Child.ShowAll ();
			}
			this.Hide ();
			// Handlers are attached after the widgets are built and grouped, so the log button's
			// activation when its group was created did not reach OnRadiobuttonToggled. All three
			// buttons share that handler.
			this.radiobuttonMain.Toggled += new global::System.EventHandler (this.OnRadiobuttonToggled);
			this.radiobuttonStack.Toggled += new global::System.EventHandler (this.OnRadiobuttonToggled);
			this.radiobuttonLog.Toggled += new global::System.EventHandler (this.OnRadiobuttonToggled);
			// Opens SendBugMessageDlg for the current report.
			this.buttonSendMail.Clicked += new global::System.EventHandler (this.OnButtonSendMailClicked);
		}
	}
}
