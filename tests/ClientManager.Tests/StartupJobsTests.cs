/*
 * Exercises the program's startup jobs and main-window commands: server settings check, database
 * version check, cloud keep-alive, handling of unhandled GUI errors, update check, change log and
 * quit. Messages shown by the program collect in TestProgram.Messages, which is cleared before and
 * after every test so each sees only its own. Dialogs are answered by OnDialog, which polls from a
 * GLib timeout while the test waits on the dialog. Tests that change shared rows restore them in
 * finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Autofac;
using BRAVEBEX.Cloud.Client;
using BRAVEBEX.Project.DB;
using BRAVEBEX.Project.Versioning;
using BRAVEBEX.Project.Versioning.Views;
using Dapper;
using Insider.ViewModels.Cloud;
using MySqlConnector;
using Newtonsoft.Json.Linq;
using NUnit.Framework;
using QS.Dialog;
using QS.DomainModel.UoW;

using static ClientManager.Tests.TestProgram;

namespace ClientManager.Tests
{
	[TestFixture]
	public class StartupJobsTests
	{
		static MainWindow Window => TestProgram.Window;
		static List<string> Messages => TestProgram.Messages;

		static void Activate(string action) => Field<Gtk.Action>(Window, action).Activate();

		/// <summary>Acts once on the next shown dialog with this title that is not a message dialog.</summary>
		static void OnDialog(string title, Action<Gtk.Dialog> act)
			=> GLib.Timeout.Add(50, () => {
				// Polls every 50 ms; returning true keeps the timeout while no matching dialog is
				// visible, and returning false after acting removes it, so the action runs once.
				var dialog = Gtk.Window.ListToplevels().OfType<Gtk.Dialog>().FirstOrDefault(d => d.Visible && d.Title == title && !(d is Gtk.MessageDialog));
				if(dialog != null)
					act(dialog);
				return dialog == null;
			});

		static void ThrowInGui(Exception exception)
		{
			// Throwing inside a Clicked handler makes the exception leave a GTK signal, as an
			// error in the running GUI would, instead of reaching the test.
			var button = new Gtk.Button();
			button.Clicked += (sender, e) => throw exception;
			button.Click();
			button.Destroy();
		}

		static void SetBaseVersion(string version)
		{
			using(var connection = TestProgram.Connect())
				connection.Execute("UPDATE base_parameters SET str_value = @version WHERE name = 'version'", new { version });
		}

		[OneTimeSetUp]
		public void Start()
		{
			TestProgram.Start();
			// Adds the program's own product only when missing, so the update check has a product
			// to attach a newer version to.
			using(var connection = TestProgram.Connect())
				connection.Execute("INSERT INTO products (name, internal_name) SELECT 'ClientManager', 'clientmanager' FROM DUAL "
					+ "WHERE NOT EXISTS (SELECT 1 FROM products WHERE internal_name = 'clientmanager')");
		}

		[SetUp, TearDown]
		public void ClearMessages() => Messages.Clear();

		[Test]
		public void ServerCheckWarnsOfOnlyFullGroupBy()
		{
			var interactive = TestProgram.Scope.Resolve<IInteractiveMessage>();
			using(var connection = TestProgram.Connect()) {
				connection.Open();
				// The session's default mode must give no message; then ONLY_FULL_GROUP_BY is
				// appended for this session only, and the second check must warn about it once.
				ServerChecker.Check(connection, interactive);
				Assert.That(Messages, Is.Empty);
				connection.Execute("SET SESSION sql_mode = CONCAT(@@SESSION.sql_mode, ',ONLY_FULL_GROUP_BY')");
				ServerChecker.Check(connection, interactive);
			}
			Assert.That(Messages, Has.One.Contains("ONLY_FULL_GROUP_BY"));
		}

		[Test]
		public void VersionCheckComparesDatabaseWithProgram()
		{
			try {
				// An older database gives one message asking for an update; a newer one gives two,
				// the newer-than-program notice and then the no-new-version notice.
				SetBaseVersion("0.9");
				using(var scope = TestProgram.Scope.BeginLifetimeScope())
					scope.Resolve<VersionCheckerService>().RunUpdate();
				Assert.That(Messages, Is.EqualTo(new[] { "База данных имеет версию 0.9, а программа — 1.0. Базу данных нужно обновить до версии программы." }));
				Messages.Clear();
				SetBaseVersion("9.0.0.0");
				using(var scope = TestProgram.Scope.BeginLifetimeScope())
					scope.Resolve<VersionCheckerService>().RunUpdate();
				Assert.That(Messages, Has.Count.EqualTo(2));
				Assert.That(Messages[0], Does.StartWith("База данных имеет версию 9.0, новее программы (1.0)."));
				Assert.That(Messages[1], Does.StartWith("Новой версии нет"));
			}
			finally {
				// The version is reset to the program assembly's version so later tests see a
				// database that matches.
				SetBaseVersion(typeof(MainWindow).Assembly.GetName().Version.ToString());
			}
		}

		[Test]
		public void KeepAliveReachesCloudSessions()
		{
			var client = TestProgram.Scope.Resolve<AliveCloudClient>();
			// The session id is read from the client's private field; the endpoint is polled every
			// 200 ms for up to 5 seconds until it reports the session alive.
			var url = $"{TestProgram.ServicesUrl}cloud/alive?sessionId={Field<string>(client, "sessionId")}";
			JObject session;
			var wait = Stopwatch.StartNew();
			using(var web = new WebClient())
				while(!(bool)(session = JObject.Parse(web.DownloadString(url)))["alive"] && wait.Elapsed < TimeSpan.FromSeconds(5))
					Thread.Sleep(200);
			Assert.That((bool)session["alive"], Is.True);
			Assert.That((string)session["login"], Is.EqualTo(new TestDatabaseSettings().UserName));
		}

		[Test]
		public void UnhandledErrorsGoToTheirHandlerOrToBugReports()
		{
			using(var connection = TestProgram.Connect()) {
				connection.Open();
				// Strict mode makes inserting a non-numeric string into an INT column fail with
				// MySQL error 1366; that exception is rethrown in the GUI and must appear as one
				// message naming the error.
				ThrowInGui(Assert.Throws<MySqlException>(() => connection.Execute(
					"SET SESSION sql_mode = 'STRICT_ALL_TABLES'; CREATE TEMPORARY TABLE start_numbers (n INT); INSERT INTO start_numbers VALUES ('start')")));
			}
			Assert.That(Messages, Has.One.Contains("ошибка MySQL 1366"));

			// A unique marker in the exception message lets the stored report be found by its
			// stack trace.
			var marker = "start " + Guid.NewGuid();
			// The report dialog is filled with an email and a description; the saved report
			// message must carry both.
			OnDialog("Ошибка в программе", dialog => {
				Widgets(dialog).OfType<Gtk.Entry>().Single().Text = "start@example.com";
				Widgets(dialog).OfType<Gtk.TextView>().Single(t => t.Editable).Buffer.Text = "Нажал кнопку start";
				dialog.Respond(Gtk.ResponseType.Ok);
			});
			ThrowInGui(new InvalidOperationException(marker));
			Assert.That(Messages.Last(), Is.EqualTo("Отчёт об ошибке отправлен разработчикам."));
			using(var connection = TestProgram.Connect())
				Assert.That(connection.QuerySingle<(string, string)>("SELECT m.email, m.messages FROM bug_reports r "
					+ "JOIN bug_reports_messages m ON m.bug_reports_id = r.id WHERE r.stack_trace LIKE @marker", new { marker = $"%{marker}%" }),
					Is.EqualTo(("start@example.com", "Нажал кнопку start")));
		}

		[Test]
		public void CheckUpdatesSaysNoNewerOrShowsNewVersion()
		{
			Activate("ActionCheckUpdates");
			Assert.That(Messages, Has.One.StartsWith("Новой версии нет"));

			using(var connection = TestProgram.Connect()) {
				// Version 9.1 of the program's product is newer than 1.0, so the check now offers
				// it; the finally block deletes it so other tests still see no newer version.
				var id = connection.ExecuteScalar<int>("INSERT INTO product_versions (product_id, version_major, version_minor, comment) "
					+ "SELECT MIN(id), 9, 1, 'Новое в 9.1 (start)' FROM products WHERE internal_name = 'clientmanager'; SELECT LAST_INSERT_ID();");
				try {
					string shown = null;
					OnDialog("Доступна новая версия", dialog => {
						shown = string.Join("\n", Widgets(dialog).OfType<Gtk.Label>().Select(l => l.Text)
							.Concat(Widgets(dialog).OfType<Gtk.TextView>().Select(t => t.Buffer.Text)));
						dialog.Respond(Gtk.ResponseType.Close);
					});
					Activate("ActionCheckUpdates");
					// The dialog text is captured before it closes; the version appears with four
					// parts.
					Assert.That(shown, Does.Contain("ClientManager 9.1.0.0").And.Contain("Новое в 9.1 (start)"));
				}
				finally {
					connection.Execute("DELETE FROM product_versions WHERE id = @id", new { id });
				}
			}
		}

		[Test]
		public void VersionHistoryShowsShippedChangeLog()
		{
			var notebook = Notebook;
			Activate("ActionVersionsLog");
			var view = (ChangeLogView)notebook.GetNthPage(notebook.CurrentPage);
			// The tab must show the changes.txt found in the test directory word for word.
			Assert.That(Widgets(view).OfType<Gtk.TextView>().Single().Buffer.Text,
				Is.EqualTo(File.ReadAllText(Path.Combine(TestContext.CurrentContext.TestDirectory, "changes.txt"))).And.StartWith("Версия 1.0"));
			Window.NavigationManager.ForceClosePage(Window.NavigationManager.FindPage(view.ViewModel));
		}

		[Test]
		public void QuitStopsAtTabThatCannotSave()
		{
			var guid = Guid.NewGuid();
			using(var connection = TestProgram.Connect())
				connection.Execute("INSERT INTO bases (base_name, base_guid) VALUES ('start база', @guid)", new { guid = guid.ToString() });
			// The new database dialog gets the guid of the row inserted just above; on quit the
			// test expects a validation dialog, one message and the page still open.
			var page = Window.NavigationManager.OpenViewModel<DatabaseViewModel, IEntityUoWBuilder>(null, EntityUoWBuilder.ForCreate());
			page.ViewModel.Entity.BaseGuid = guid;
			var validated = false;
			OnDialog("Проверка данных", dialog => {
				validated = true;
				dialog.Respond(Gtk.ResponseType.Ok);
			});
			Activate("quitAction");
			Assert.That(validated, Is.True);
			Assert.That(Messages, Has.One.StartsWith("Сохранить изменения на вкладке"));
			Assert.That(Window.NavigationManager.FindPage(page.ViewModel), Is.SameAs(page));
			Window.NavigationManager.ForceClosePage(page);
		}
	}
}
