/*
 * Shows one stored bug report for review. The constructor loads the report by id into a unit of
 * work, ConfigureDlg binds its fields to the widgets and fills the read-only views, and Save
 * commits the unit of work. The notebook tabs are hidden, so three radio buttons switch between
 * the details, stack trace and log pages. The stack trace is rendered once with exception names in
 * bold. The log view is rebuilt each time a message row is selected, by one of two parsers chosen
 * by how the log text starts. Both renderers use tag tables that ConfigureDlg builds before any
 * text is inserted.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Gamma.ColumnConfig;
using Gamma.Binding.Converters;
using Gamma.GtkWidgets;
using Gamma.GtkWidgets.Cells;
using Gtk;
using NLog;
using Pango;
using QS.DomainModel.UoW;
using BRAVEBEX.Inside.Domain.Bug;
using BRAVEBEX.Project.Journal;
using QSProjectsLib;

namespace ClientManager
{
	public partial class BugReportDlg : QS.Dialog.Gtk.EntityDialogBase<BugReport>
	{
		private static Logger logger = LogManager.GetCurrentClassLogger ();
		/// <summary>
		/// Holds the single bold "Exception" tag. SetFormattedStackTrace creates its buffer on this
		/// table and applies the tag by name, so the table must exist first.
		/// </summary>
		private Gtk.TextTagTable stacktraceTextTags;
		/// <summary>
		/// Shared by both log renderers, which look up the level, sender and journald field tags by
		/// name in it.
		/// </summary>
		private Gtk.TextTagTable logTextTags;

		public BugReportDlg (int id)
		{
			// Creates the widget fields; every binding in ConfigureDlg refers to them, so Build
			// must run before it.
			this.Build ();
			UoWGeneric = UnitOfWorkFactory.CreateForRoot<BugReport> (id);
			ConfigureDlg ();
		}

		private void ConfigureDlg()
		{
			// With tabs hidden, the page changes only through OnRadiobuttonToggled.
			notebook1.Page = 0;
			notebook1.ShowTabs = false;
			comboStatus.ItemsEnum = typeof(BugStatus);
			comboStatus.Binding.AddBinding(Entity, e => e.Status, w => w.SelectedItemOrNull).InitializeFromSource();
			// After Build the log button is the active one in the group, so this makes the buttons
			// agree with page 0.
			radiobuttonMain.Active = true;
			labelNumber.Binding.AddBinding(Entity, e => e.Id, w => w.LabelProp, new IdToStringConverter()).InitializeFromSource();
			ylabelCreated.Binding.AddFuncBinding(Entity, b => b.Created.ToString("d"), l => l.Text).InitializeFromSource();
			// Shows the LastUpdate date, then Count in parentheses, for example "<date> (5)".
			ylabelLastUpdate.Binding.AddFuncBinding(Entity, b => String.Format("{0:d} ({1})", b.LastUpdate, b.Count), l => l.Text).InitializeFromSource();
			ylabelProduct.Binding.AddFuncBinding(Entity, b => String.Format("{0} {1} v{2}", b.Product.Name, b.Edition, b.VersionString), l => l.Text).InitializeFromSource();
			ytextviewComments.Binding.AddBinding(Entity, b => b.Comments, w => w.Buffer.Text).InitializeFromSource();
			ytextviewEmails.Binding.AddBinding(Entity, b => b.ReportersEmails, w => w.Buffer.Text).InitializeFromSource();
			ytextviewDescription.Binding.AddBinding(Entity, b => b.Description, w => w.Buffer.Text).InitializeFromSource();

			ytreeviewMessages.ColumnsConfig = ColumnsConfigFactory.Create<BugReportMessage>()
				.AddColumn("Время").AddTextRenderer (node => node.Created.ToString("g"))
					.AddColumn ("Пользователь").AddTextRenderer (node => node.UserName)
					.AddColumn ("E-mail").AddTextRenderer (node => node.Email)
					.AddColumn ("База данных").AddTextRenderer (x => x.DataBase)
					.Finish ();

			ytreeviewMessages.Binding.AddBinding (Entity, b => b.Messages, w => w.ItemsDataSource).InitializeFromSource ();
			// The log pane is filled only from this handler, so it stays empty until a row is
			// selected.
			ytreeviewMessages.Selection.Changed += YtreeviewMessages_Selection_Changed;


				
			// Both tag tables are built before the stack trace is rendered and before any
			// selection can be handled, since both renderers create buffers on them.
			BuildLogTagTable();
			BuildStackTraceTagTable ();
			// Rendered once here; the stack trace is not bound, so later changes to StackTrace do
			// not redraw it.
			SetFormattedStackTrace (Entity.StackTrace);
		}

		void YtreeviewMessages_Selection_Changed (object sender, EventArgs e)
		{
			// With no selected row this is null, and the log pane is cleared.
			var message = ytreeviewMessages.GetSelectedObject() as BugReportMessage;
			if (message == null)
				ytextviewLog.Buffer.Clear ();
			else if(message.LogContent.StartsWith("-- Logs begin")) //Если это формат journalctl -u 
				SetFormattedJournaldLog (message.LogContent);
			else
				SetFormattedLog (message.LogContent);
				
		}

		public override bool Save ()
		{
			logger.Info ("Сохраняем сообщение об ошибке...");
			try{
				// On failure the error is logged and shown to the user, and false is returned to
				// report it.
				UoWGeneric.Save ();
			}
			catch(Exception ex)
			{
				logger.Error (ex, "Не удалось записать изменения в отчете.");
				QSMain.ErrorMessage ((Window)Toplevel, ex);
				return false;
			}
			logger.Info ("Ok");
			return true;
		}

		protected void OnRadiobuttonToggled (object sender, EventArgs e)
		{
			// Only one button in the group is active at a time, so exactly one branch applies. The
			// handler runs for both the button turned off and the one turned on, and each call
			// picks the same page.
			if (radiobuttonMain.Active)
				notebook1.CurrentPage = 0;
			if (radiobuttonStack.Active)
				notebook1.CurrentPage = 1;
			if (radiobuttonLog.Active)
				notebook1.CurrentPage = 2;

		}

		protected void OnButtonSendMailClicked (object sender, EventArgs e)
		{
			SendBugMessageDlg dlg = new SendBugMessageDlg (Entity);
			dlg.Show ();
			// Run blocks until the mail dialog returns a response, after which the dialog is
			// destroyed.
			dlg.Run ();
			dlg.Destroy ();
		}

		#region Подготовка текста в форматированном виде  

		/// <summary>
		/// Заполняет объект TextTag для StackTrace
		/// </summary>
		public void BuildStackTraceTagTable()
		{
			stacktraceTextTags = new TextTagTable ();
			var exceptionTextTag = new TextTag ("Exception"){ 
				Weight = Weight.Bold,
			};
			stacktraceTextTags.Add (exceptionTextTag);
		}

		/// <summary>
		/// Устанавливает данные в текстовое поле с использованием подсветки синтаксиса. 
		/// </summary>
		/// <param name="stackTrace">Stack trace.</param>
		private void SetFormattedStackTrace(string stackTrace)
		{
			// A fresh buffer on the tag table replaces the view's buffer; null or empty input
			// leaves the view empty.
			TextBuffer buffer = new TextBuffer (stacktraceTextTags);

			if (!String.IsNullOrEmpty (stackTrace)) {

				TextIter iter = buffer.EndIter;

				// Matches a dotted type name ending in "Exception:", such as
				// "System.IO.IOException:".
				MatchCollection errorsMatch = Regex.Matches (stackTrace, @"[\w\d.]+Exception:");

				// position marks the end of the text already copied. For "A System.IO.IOException:
				// x" the match starts at 2 with length 22. "A " goes in plain, the name goes in
				// bold, position becomes 24, and " x" is added after the loop.
				int position = 0;
				foreach (Match stackMatch in errorsMatch) {
					// Skips an empty plain run when a match starts right where the previous one
					// ended.
					if (stackMatch.Index > position)
						buffer.Insert (ref iter, stackTrace.Substring (position, stackMatch.Index - position));
					buffer.InsertWithTagsByName (ref iter, stackMatch.Value, "Exception");
					position = stackMatch.Index + stackMatch.Length;
				}
				if (position < stackTrace.Length)
					buffer.Insert (ref iter, stackTrace.Substring (position));
			
			}

			ytextviewStackTrace.Buffer = buffer;
		}

		/// <summary>
		/// Заполняет объекты TextTag для Log-файлов
		/// </summary>
		public void BuildLogTagTable()
		{
			// The six level tag names equal the level words in pipe-separated logs and the values
			// of the journald map. Sender, DateTime, Machine and Process mark the other log
			// fields.
			logTextTags = new TextTagTable ();
			var textTag = new TextTag ("Fatal"){ 
				Foreground = "Dark Red"
			};
			logTextTags.Add (textTag);
			textTag = new TextTag ("Error"){
				Foreground = "red"
			};
			logTextTags.Add (textTag);

			textTag = new TextTag ("Warn"){ 
				Foreground = "orange" 
			};
			logTextTags.Add (textTag);

			textTag = new TextTag ("Info"){ 
				Foreground = "Dark Violet" 
			};
			logTextTags.Add (textTag);

			textTag = new TextTag ("Debug"){ 
				Foreground = "Lime Green" 
			};
			logTextTags.Add (textTag);

			textTag = new TextTag ("Trace"){ 
				Foreground = "Sky Blue" 
			};
			logTextTags.Add (textTag);

			textTag = new TextTag ("Sender") {
				Weight = Weight.Bold
			};
			logTextTags.Add (textTag);

			textTag = new TextTag("DateTime"){
				Foreground = "Dark Cyan"
			};
			logTextTags.Add (textTag);

			textTag = new TextTag("Machine"){
				Foreground = "Dark Olive Green"
			};
			logTextTags.Add (textTag);

			textTag = new TextTag("Process") {
				Foreground = "Dark Slate Gray"
			};
			logTextTags.Add (textTag);
	 
		}


		/// <summary>
		/// Заполняет объект буффетра
		/// </summary>
		/// <param name="log">Log.</param>
		private void SetFormattedLog(string log)
		{
			string[] tags = new string[]{ "Fatal", "Error", "Warn", "Info", "Debug", "Trace" };

			TextBuffer buffer = new TextBuffer (logTextTags);
			TextIter iter = buffer.EndIter;
			// Each '|' field becomes one run, joined by spaces. "T|Error|Worker|failed" shows "T
			// Error Worker failed", with "Error" in red and "Worker" in bold.
			string[] items = log.Split (new Char[]{ '|' });
			bool first = true;
			bool senderSearch = false;
			foreach (var item in items) {
				if (first)
					first = false;
				else
					buffer.Insert (ref iter, " ");

				// The match is exact and case-sensitive, and the field text is also the tag name.
				if (tags.Contains (item)) {
					buffer.InsertWithTagsByName (ref iter, item, item);
					// The field right after a level field is styled as the sender.
					senderSearch = true;
				} else if (senderSearch) {
					buffer.InsertWithTagsByName (ref iter, item, "Sender");
					senderSearch = false;
				} else
					buffer.Insert (ref iter, item);
			}
			ytextviewLog.Buffer = buffer;
		}
			
		private void SetFormattedJournaldLog(string log)
		{
			// Maps four-letter journald level codes to the tag names from BuildLogTagTable.
			Dictionary<string, string> levelTags = new Dictionary<string, string> {
				{ "crit", "Fatal" },
				{ "fail", "Error" },
				{ "warn", "Warn" },
				{ "info", "Info" },
				{ "dbug", "Debug" },
				{ "trce", "Trace" }
			};

			TextBuffer buffer = new TextBuffer (logTextTags);
			TextIter iter = buffer.EndIter;
			string[] items = log.Split (new Char[]{ '\n' });
			foreach (var item in items) {
				// Group 1 is the timestamp, such as "Jan 5 10:11:12 ". Group 2 runs to a space
				// before the process part. Group 3 ends with a bracketed number and a colon, and
				// group 4 is the message text.
				Match lineMatch = Regex.Match (item, @"^(\w{3} \d+ \d+:\d+:\d+ )(.* )(.*\[\d+\]:)(.*)");
				if (lineMatch.Success) {
					buffer.InsertWithTagsByName (ref iter, lineMatch.Groups [1].Value, "DateTime");
					buffer.InsertWithTagsByName (ref iter, lineMatch.Groups [2].Value, "Machine");
					buffer.InsertWithTagsByName (ref iter, lineMatch.Groups [3].Value, "Process");
					string tag;
					// The level code is the four characters after the first character of the
					// message text, so " info: started" gives "info" and the Info tag. The length
					// test keeps Substring in range. Unknown codes are inserted untagged.
					if (lineMatch.Groups[4].Value.Length > 6 && levelTags.TryGetValue (lineMatch.Groups [4].Value.Substring(1, 4), out tag))
						buffer.InsertWithTagsByName (ref iter, lineMatch.Groups [4].Value, tag);
					else
						buffer.Insert (ref iter, lineMatch.Groups [4].Value);
				} else
					buffer.Insert (ref iter, item);
				// Restores the newline removed by Split after every line, including the last.
				buffer.Insert (ref iter, "\n");
			}
			ytextviewLog.Buffer = buffer;
		}
		#endregion








	}

}
