/*
 * Starts the program and checks the window title, the status bar's user name and that the menu is
 * enabled. It then opens journals through nine actions and two buttons and expects eleven new
 * journal tabs and no messages.
 */
using System.Linq;
using NUnit.Framework;
using QS.Journal.Views;
using QS.Widgets;

using static ClientManager.Tests.TestProgram;

namespace ClientManager.Tests
{
	[TestFixture]
	public class StartTests
	{
		[Test]
		public void ProgramStartsAndOpensEveryJournal()
		{
			var window = TestProgram.Start();
			Assert.That(window.Title, Is.EqualTo($"ClientManager 1.0 (БД: {TestProgram.DatabaseName})"));
			Assert.That(Field<StatusBarView>(window, "statusbar1").ViewModel.UserName, Is.EqualTo("Тестовый Пользователь"));
			Assert.That(Field<Gtk.MenuBar>(window, "menubar1").Sensitive, Is.True);

			var notebook = Notebook;
			var pagesBefore = notebook.NPages;
			foreach(var action in new[] { "ActionClients", "ActionSerialNumbers", "ActionProducts", "ActionVersions", "ActionServers",
				"ActionSessions", "ActionAccounts", "ActionCloudUsers", "ActionBases" })
				Field<Gtk.Action>(window, action).Activate();
			Field<Gtk.Button>(window, "button9").Click();
			Field<Gtk.Button>(window, "buttonTelemetry").Click();
			TestProgram.ProcessEvents();

			// Only pages added after pagesBefore are counted, so tabs already open are ignored.
			var journals = Enumerable.Range(pagesBefore, notebook.NPages - pagesBefore).Select(notebook.GetNthPage).OfType<JournalView>();
			Assert.That(journals.Count(), Is.EqualTo(11));
			Assert.That(TestProgram.Messages, Is.Empty);
		}
	}
}
