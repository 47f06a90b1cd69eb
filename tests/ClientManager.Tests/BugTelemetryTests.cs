/*
 * Exercises the client's bug-report and telemetry screens. Tests open journals and dialogs through
 * TestProgram.Window.NavigationManager, act on their view models or widgets, and check the outcome
 * in the shared test database with Dapper. OneTimeSetUp starts the program and seeds one product
 * with an enabled 2.8 and a disabled 2.7 version. Each test then adds its own bug_reports rows
 * with Report. A per-run Tag keeps product names and mail addresses apart from rows and mails left
 * by earlier runs. MailsTo counts sent mail as .eml files in MailDirectory.
 */
using System;
using System.IO;
using System.Linq;
using BRAVEBEX.Inside.Domain.Bug;
using Dapper;
using Gamma.Widgets;
using Insider.Journal.ViewModels.Bug;
using Insider.Journal.ViewModels.Usage;
using Insider.ViewModels.Bug;
using NUnit.Framework;

using static ClientManager.Tests.TestProgram;

namespace ClientManager.Tests
{
	[TestFixture]
	public class BugTelemetryTests
	{
		/// <summary>
		/// This directory is created in OneTimeSetUp and never emptied here, so mail counts rely on
		/// Tag making each address new to this run.
		/// </summary>
		const string MailDirectory = "/tmp/clientmanager-test-mail";
		static readonly string Tag = Guid.NewGuid().ToString("N").Substring(0, 8);
		/// <summary>
		/// Holds the id of the product seeded in OneTimeSetUp. Report files every report under it,
		/// and the journal tests select it in the filter.
		/// </summary>
		static int productId;

		[OneTimeSetUp]
		public void OneTimeSetUp()
		{
			TestProgram.Start();
			Directory.CreateDirectory(MailDirectory);
			using(var db = TestProgram.Connect())
				productId = db.ExecuteScalar<int>("INSERT INTO products (name, internal_name) VALUES (@name, 'bug'); SELECT LAST_INSERT_ID();"
					+ "INSERT INTO product_versions (product_id, version_major, version_minor, disabled) VALUES (LAST_INSERT_ID(), 2, 8, 0), (LAST_INSERT_ID(), 2, 7, 1);",
					new { name = "Bug " + Tag });
		}

		static string Mail(string name) => $"{name}-{Tag}@example.com";

		/// <summary>
		/// Inserts a report with edition 'T' and count 1 and returns its new id. Emails and
		/// comments stay NULL unless given, and reports without a trace all share "at X".
		/// </summary>
		static int Report(string version, string status, string stackTrace = "at X", string emails = null, string comments = null)
		{
			using(var db = TestProgram.Connect())
				return db.ExecuteScalar<int>("INSERT INTO bug_reports (created, last_update, product_id, edition, version, stack_trace, email, count, status, comments) "
					+ "VALUES (NOW(), NOW(), @productId, 'T', @version, @stackTrace, @emails, 1, @status, @comments); SELECT LAST_INSERT_ID();",
					new { productId, version, stackTrace, emails, status, comments });
		}

		/// <summary>
		/// Opens the journal with ShowNotSupport on, because the filter test shows reports of
		/// disabled versions or with EndOfLife status are hidden otherwise. Activating the row
		/// makes the report dialog the current page, and the dialog is read before the journal is
		/// closed.
		/// </summary>
		static BugReportDlg OpenReport(int id)
		{
			var page = TestProgram.Window.NavigationManager.OpenViewModel<BugReportJournalViewModel>(null);
			page.ViewModel.Filter.ShowNotSupport = true;
			page.ViewModel.RowActivated(page.ViewModel.Items.Where(n => n.Id == id).ToArray());
			var dlg = (BugReportDlg)Notebook.CurrentPageWidget;
			TestProgram.Window.NavigationManager.ForceClosePage(page);
			return dlg;
		}

		/// <summary>
		/// A file counts only if one of its lines is exactly "To: " plus the address, so a mail
		/// naming several recipients on that line counts for none of them.
		/// </summary>
		static string[] MailsTo(string address) => Directory.GetFiles(MailDirectory, "*.eml")
			.Where(f => File.ReadLines(f).Contains("To: " + address)).ToArray();

		[Test]
		public void BugJournalFiltersByStatusProductVersionStackTraceAndSupport()
		{
			var supported = Report("2.8.0.0", "New", "System.BugAlphaException: x");
			var disabledVersion = Report("2.7.0.0", "InWork");
			var endOfLife = Report("2.8.0.0", "EndOfLife");
			var page = TestProgram.Window.NavigationManager.OpenViewModel<BugReportJournalViewModel>(null);
			var journal = page.ViewModel;
			// Keeps only ids from this test's first report upward, which drops older rows of the
			// shared database; this relies on auto-increment ids rising with each insert.
			int[] Ids() => journal.Items.Select(n => n.Id).Where(id => id >= supported).ToArray();

			// Choosing the product fills Versions newest first. By default only the New report of
			// the enabled version is listed.
			journal.Filter.Product = journal.Filter.Products.Single(p => p.Id == productId);
			Assert.That(journal.Filter.Versions, Is.EqualTo(new[] { "2.8.0.0", "2.7.0.0" }));
			Assert.That(Ids(), Is.EqualTo(new[] { supported }));
			journal.Filter.ShowNotSupport = true;
			Assert.That(Ids(), Is.EquivalentTo(new[] { supported, disabledVersion, endOfLife }));
			journal.Filter.Status = BugStatus.InWork;
			Assert.That(Ids(), Is.EqualTo(new[] { disabledVersion }));
			journal.Filter.Status = null;
			journal.Filter.Version = "2.8.0.0";
			Assert.That(Ids(), Is.EquivalentTo(new[] { supported, endOfLife }));
			// The filter matches part of the trace, here "BugAlpha" inside
			// "System.BugAlphaException: x".
			journal.Filter.StackTrace = "BugAlpha";
			Assert.That(Ids(), Is.EqualTo(new[] { supported }));
			journal.Filter.ClearStackTraceCommand.Execute();
			Assert.That(Ids(), Is.EquivalentTo(new[] { supported, endOfLife }));
			// Choosing the combo's first entry through the widget itself must clear
			// Filter.Version, so the 2.7 report comes back.
			var filterView = ((Gtk.Container)Notebook.CurrentPageWidget).Children.OfType<Insider.Journal.Views.Bug.BugReportFilterView>().Single();
			Field<QS.Widgets.GtkUI.SpecialListComboBox>(filterView, "comboVersion").Active = 0;
			Assert.That(Ids(), Is.EquivalentTo(new[] { supported, disabledVersion, endOfLife }));
			TestProgram.Window.NavigationManager.ForceClosePage(page);
		}

		[Test]
		public void BugReportDialogHighlightsTraceAndLogsAndSavesStatus()
		{
			// The two messages hold logs in two layouts: one pipe-separated with the level in the
			// second field, one starting with "-- Logs begin --" with the level written as
			// "fail:". Fixed created and last_update values make the label predictable.
			var id = Report("2.8.0.0", "New", "at Y\nSystem.BugBetaException: boom");
			using(var db = TestProgram.Connect())
				db.Execute("INSERT INTO bug_reports_messages (bug_reports_id, created, log_file) VALUES "
					+ "(@id, NOW(), '2024-05-01 10:00|Error|Stock|failed'), (@id, NOW(), '-- Logs begin --\nMay 20 12:00:00 host app[12]: fail: crashed');"
					+ "UPDATE bug_reports SET created = '2024-05-01', last_update = '2024-05-20' WHERE id = @id", new { id });
			var dlg = OpenReport(id);
			// The label shows last_update as a short date, then the report count in brackets,
			// which is 1 from Report.
			Assert.That(Field<Gamma.GtkWidgets.yLabel>(dlg, "ylabelLastUpdate").Text, Is.EqualTo($"{new DateTime(2024, 5, 20):d} (1)"));

			// Reads one character past the first occurrence of text, so the iterator sits inside
			// the tagged span, and demands exactly one tag there. For example, in "at
			// Y\nSystem.BugBetaException: boom" the exception starts at offset 5, so offset 6 is
			// read.
			string TagAt(Gtk.TextBuffer buffer, string text)
				=> buffer.GetIterAtOffset(buffer.Text.IndexOf(text) + 1).Tags.Single().Name;
			var trace = Field<Gamma.GtkWidgets.yTextView>(dlg, "ytextviewStackTrace").Buffer;
			Assert.That(TagAt(trace, "System.BugBetaException:"), Is.EqualTo("Exception"));
			Assert.That(trace.TagTable.Lookup("Exception").Weight, Is.EqualTo(Pango.Weight.Bold));
			var messages = Field<Gamma.GtkWidgets.yTreeView>(dlg, "ytreeviewMessages");
			// Selecting a message row refills ytextviewLog, so the buffer is fetched again for
			// each row; both layouts must mark their level with the Error tag.
			foreach(var row in new[] { "0", "1" }) {
				messages.Selection.SelectPath(new Gtk.TreePath(row));
				var log = Field<Gamma.GtkWidgets.yTextView>(dlg, "ytextviewLog").Buffer;
				Assert.That(TagAt(log, row == "0" ? "Error" : "fail:"), Is.EqualTo("Error"));
			}

			// Saving stores the status by name and removes the dialog's tab.
			Field<yEnumComboBox>(dlg, "comboStatus").SelectedItem = BugStatus.Later;
			Field<Gtk.Button>(dlg, "buttonSave").Click();
			using(var db = TestProgram.Connect())
				Assert.That(db.ExecuteScalar<string>("SELECT status FROM bug_reports WHERE id = @id", new { id }), Is.EqualTo("Later"));
			Assert.That(Notebook.Children, Has.No.Member(dlg));
		}

		[Test]
		public void SendNotificationMailsEveryReporterOrSaysThereIsNoAddress()
		{
			// The timer is armed before the click because Messages.Single right after the click
			// expects the send dialog to have already finished. It polls every 100 ms until that
			// dialog is visible, fills in the text, clicks Отправить and ends the dialog with
			// Cancel; returning false stops the polling.
			string Send(int id)
			{
				var dlg = OpenReport(id);
				TestProgram.Messages.Clear();
				GLib.Timeout.Add(100, () => {
					var send = Gtk.Window.ListToplevels().OfType<SendBugMessageDlg>().FirstOrDefault(d => d.Visible);
					if(send == null)
						return true;
					send.MessageText = "Исправлено";
					send.ActionArea.Children.OfType<Gtk.Button>().First(b => b.Label == "Отправить").Click();
					send.Respond(Gtk.ResponseType.Cancel);
					return false;
				});
				Field<Gtk.Button>(dlg, "buttonSendMail").Click();
				Notebook.ForceCloseTab(dlg);
				var message = TestProgram.Messages.Single();
				TestProgram.Messages.Clear();
				return message;
			}

			// Addresses come from the report's comma-separated email field (a, b) and from a
			// message row (c), and each address must get exactly one mail.
			var reported = Report("2.8.0.0", "New", emails: $"{Mail("a")}, {Mail("b")}");
			using(var db = TestProgram.Connect())
				db.Execute("INSERT INTO bug_reports_messages (bug_reports_id, created, email) VALUES (@reported, NOW(), @email)", new { reported, email = Mail("c") });
			Assert.That(Send(reported), Does.StartWith("Отправлено:"));
			foreach(var name in new[] { "a", "b", "c" })
				Assert.That(MailsTo(Mail(name)), Has.Length.EqualTo(1));

			Assert.That(Send(Report("2.8.0.0", "New")), Is.EqualTo("У ошибки нет адресов для отправки."));
		}

		[Test]
		public void ChangeStatusAppliesStatusAndCommentToAllSelected()
		{
			// The second report already has a comment, so the new comment must be appended after a
			// line break rather than replace it.
			var ids = new[] { Report("2.8.0.0", "New"), Report("2.8.0.0", "New", comments: "Было") };
			var journal = TestProgram.Window.NavigationManager.OpenViewModel<BugReportJournalViewModel>(null);
			journal.ViewModel.Filter.Product = journal.ViewModel.Filter.Products.Single(p => p.Id == productId);
			var journalView = (QS.Journal.Views.JournalView)Notebook.CurrentPageWidget;
			var tree = Field<Gamma.GtkWidgets.yTreeView>(journalView, "tree");
			tree.Selection.UnselectAll();
			// Selects tree paths by each report's index in Items after clearing any earlier
			// selection, then opens the status dialog through the journal's own action button.
			foreach(var row in journal.ViewModel.Items.Select((n, i) => (n.Id, i)).Where(r => ids.Contains(r.Id)))
				tree.Selection.SelectPath(new Gtk.TreePath(row.i.ToString()));
			Field<System.Collections.Generic.List<(Gtk.Button Button, QS.Journal.JournalAction Action)>>(journalView, "actionButtons")
				.Single(b => b.Button.Label == "Изменить статус").Button.Click();
			var vm = ((Insider.Views.Bug.ChangeStatusView)Notebook.CurrentPageWidget).ViewModel;

			Assert.That(vm.BugCount, Is.EqualTo(2));
			// Confirm stays disabled while no status is chosen.
			Assert.That(vm.ConfirmCommand.CanExecute(null), Is.False);
			vm.Status = BugStatus.NeedInfo;
			vm.Comment = "Уточнить";
			vm.ConfirmCommand.Execute();
			using(var db = TestProgram.Connect())
				Assert.That(db.Query<(string, string)>("SELECT status, comments FROM bug_reports WHERE id IN @ids ORDER BY id", new { ids }),
					Is.EqualTo(new[] { ("NeedInfo", "Уточнить"), ("NeedInfo", "Было" + Environment.NewLine + "Уточнить") }));
			Assert.That(journal.ViewModel.Items.Where(n => ids.Contains(n.Id)).Select(n => n.StatusEnum), Is.All.EqualTo(BugStatus.NeedInfo));
			TestProgram.Window.NavigationManager.ForceClosePage(journal);
		}

		[Test]
		public void MarkAsFixedSetsDoneAndVersionAndMailsChosenRecipients()
		{
			// Each report carries one address, which makes CanNotifyUsers true. Unselecting e
			// means only d may receive a mail, while both reports still become Done with the fixed
			// version.
			var ids = new[] { Report("2.8.0.0", "InWork", emails: Mail("d")), Report("2.8.0.0", "New", emails: Mail("e")) };
			var page = TestProgram.Window.NavigationManager.OpenViewModel<MarkAsFixedViewModel, int[]>(null, ids);
			var vm = page.ViewModel;
			Assert.That(vm.CanNotifyUsers, Is.True);
			vm.RecipientsViewModel.Items.Single(i => (string)i.Value == Mail("e")).Selected = false;
			vm.FixedInVersion = "2.9.1";
			vm.ConfirmCommand.Execute();
			using(var db = TestProgram.Connect())
				Assert.That(db.Query<(string, string)>("SELECT status, fixed_in_version FROM bug_reports WHERE id IN @ids", new { ids }),
					Is.All.EqualTo(("Done", "2.9.1")));
			Assert.That(MailsTo(Mail("d")), Has.Length.EqualTo(1));
			Assert.That(MailsTo(Mail("e")), Is.Empty);
		}

		[Test]
		public void TelemetrySummaryCountsActionsAndIgnoresInvalidVersion()
		{
			var product = "bug-" + Tag;
			using(var db = TestProgram.Connect())
				db.Execute("INSERT INTO telemetry_statistics (last_update, product, version, ip_address, counter) VALUES "
					+ "(NOW(), @product, '2.8.0.0', '10.0.0.1', '{\"Open\":3,\"Print\":1}'), (NOW(), @product, '2.8', '10.0.0.2', '{\"Open\":4}'), "
					+ "(NOW(), @product, '2.7.0.0', '10.0.0.1', '{\"Open\":2}')", new { product });
			var page = TestProgram.Window.NavigationManager.OpenViewModel<TelemetrySummaryJournalViewModel>(null);
			var journal = page.ViewModel;
			journal.Filter.Product = product;
			object Summary() => journal.Items.Select(n => (n.Action, n.TotalCount, n.SessionUsed, n.AvgCount, n.UniqIP.Count)).ToArray();

			// With no range, Open totals 3+4+2=9 over 3 sessions, an average of 3.0, from 2
			// distinct addresses; Print occurs once.
			Assert.That(Summary(), Is.EqualTo(new[] { ("Open", 9, 3, 3.0, 2), ("Print", 1, 1, 1.0, 1) }));
			journal.Filter.VersionStart = "2.8";
			journal.Filter.VersionEnd = "2.x";
			Assert.That(journal.Filter.VersionEndColor, Is.EqualTo("red"));
			Assert.That(Summary(), Is.EqualTo(new[] { ("Open", 7, 2, 3.5, 2), ("Print", 1, 1, 1.0, 1) }));
			TestProgram.Window.NavigationManager.ForceClosePage(page);
		}
	}
}
