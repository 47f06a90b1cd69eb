/*
 * Exercises the client's cloud administration dialogs and journals. OneTimeSetUp builds a second
 * schema, named after the test database plus "_cloud", as a customer database with its own users
 * and base_parameters. It seeds the main database with a working and an unreachable server, two
 * accounts, four cloud users, three bases with access rows, and one open and one closed session.
 * Tests open entity dialogs through Open and check main-database rows through TestProgram.Connect.
 * They read the customer schema's admin flags through CustomerAdmin, which shows whether saving a
 * user or base synced admin rights there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRAVEBEX.Cloud;
using BRAVEBEX.Inside.Domain.Cloud;
using ClientManager.ViewModels.Cloud;
using Dapper;
using Insider.Journal.ViewModels.Cloud;
using Insider.ViewModels.Cloud;
using MySqlConnector;
using NUnit.Framework;
using QS.DomainModel.UoW;
using BRAVEBEX.Project.Journal;
using QS.Journal;
using QS.Navigation;
using QS.ViewModels.Dialog;

using static ClientManager.Tests.TestProgram;

namespace ClientManager.Tests
{
	[TestFixture]
	public class CloudTests
	{
		/// <summary>
		/// baseA names this schema as its real_name, so the client treats it as that base's
		/// database.
		/// </summary>
		static readonly string Customer = new TestDatabaseSettings().DatabaseName + "_cloud";
		/// <summary>
		/// CustomerGuid is the BaseGuid stored in the customer schema. UsedGuid is already held by
		/// baseB, so giving it to baseA must be refused.
		/// </summary>
		static readonly Guid CustomerGuid = Guid.NewGuid(), UsedGuid = Guid.NewGuid();
		int accountA, accountB, userAdmin, userOther, userNew, userB, baseA, baseB, openSession, closedSession;

		/// <summary>
		/// Appends SELECT LAST_INSERT_ID() so ExecuteScalar returns the id of the row just
		/// inserted.
		/// </summary>
		static int Insert(MySqlConnection c, string sql, object values = null) => c.ExecuteScalar<int>(sql + "; SELECT LAST_INSERT_ID();", values);

		[OneTimeSetUp]
		public void OneTimeSetUp()
		{
			TestProgram.Start();
			TestDatabase.CreateSchema(new TestDatabaseSettings(), Customer);
			// 'Cloud.Admin' starts as non-admin and differs from cloud user 'cloud.admin' only in
			// case. 'cloud.other' starts as admin although its cloud access is not.
			using(var c = new MySqlConnection(new MySqlConnectionStringBuilder(TestProgram.ConnectionString) { Database = Customer }.ConnectionString))
				c.Execute("INSERT INTO users (name, login, admin) VALUES ('Без логина', NULL, 0), ('Админ клиента', 'Cloud.Admin', 0), ('Прочий', 'cloud.other', 1);"
					+ "INSERT INTO base_parameters (name, str_value) VALUES ('BaseGuid', @guid), ('version', '2.5');", new { guid = CustomerGuid.ToString() });
			using(var c = TestProgram.Connect()) {
				// The working server takes the test credentials from TestDatabaseSettings'
				// UserName and Password. The one at port 1 serves as the unreachable server.
				var server = Insert(c, "INSERT INTO sql_servers (server_address, service_user, service_password) VALUES ('127.0.0.1', @UserName, @Password)", new TestDatabaseSettings());
				var deadServer = Insert(c, "INSERT INTO sql_servers (server_address, service_user, service_password) VALUES ('127.0.0.1:1', 'x', 'x')");
				accountA = Insert(c, "INSERT INTO accounts (login, name) VALUES ('cloud_a', 'Учётка А')");
				accountB = Insert(c, "INSERT INTO accounts (login, name) VALUES ('cloud_b', 'Учётка Б')");
				userAdmin = Insert(c, "INSERT INTO cloud_users (name, login, account_id) VALUES ('Админ', 'cloud.admin', @accountA)", new { accountA });
				userOther = Insert(c, "INSERT INTO cloud_users (name, login, account_id) VALUES ('Прочий', 'cloud.other', @accountA)", new { accountA });
				userNew = Insert(c, "INSERT INTO cloud_users (name, login, account_id) VALUES ('Новый', 'cloud.new', @accountA)", new { accountA });
				userB = Insert(c, "INSERT INTO cloud_users (name, login, account_id) VALUES ('Чужой', 'cloud.b', @accountB)", new { accountB });
				// userAdmin is admin on this base too, so saving that user must get past a base
				// whose server can't be reached.
				var deadBase = Insert(c, "INSERT INTO bases (base_name, real_name, account_id, server_id) VALUES ('Недоступная', 'nowhere', @accountA, @deadServer)", new { accountA, deadServer });
				baseA = Insert(c, "INSERT INTO bases (base_name, real_name, account_id, server_id) VALUES ('База А', @Customer, @accountA, @server)", new { Customer, accountA, server });
				baseB = Insert(c, "INSERT INTO bases (base_name, real_name, base_guid, account_id, server_id) VALUES ('База Б', 'other', @UsedGuid, @accountB, @server)",
					new { UsedGuid = UsedGuid.ToString(), accountB, server });
				// userAdmin is admin on deadBase and baseA and userOther is a plain user of baseA;
				// userNew and userB have no access.
				c.Execute("INSERT INTO base_access (base_id, user_id, is_admin) VALUES (@deadBase, @userAdmin, 1), (@baseA, @userAdmin, 1), (@baseA, @userOther, 0)",
					new { deadBase, baseA, userAdmin, userOther });
				openSession = Insert(c, "INSERT INTO sessions (account_id, user_id, base_id, start_time) VALUES (@accountA, @userAdmin, @baseA, NOW())", new { accountA, userAdmin, baseA });
				closedSession = Insert(c, "INSERT INTO sessions (account_id, user_id, base_id, start_time, end_time, closed) VALUES (@accountA, @userAdmin, @baseA, NOW(), NOW(), 1)",
					new { accountA, userAdmin, baseA });
			}
		}

		static bool CustomerAdmin(string login)
		{
			using(var c = new MySqlConnection(new MySqlConnectionStringBuilder(TestProgram.ConnectionString) { Database = Customer }.ConnectionString))
				return c.ExecuteScalar<bool>("SELECT admin FROM users WHERE login = @login", new { login });
		}

		/// <summary>
		/// An id of 0 opens a create dialog; any other id opens that entity.
		/// </summary>
		static IPage<TViewModel> Open<TViewModel>(int id) where TViewModel : DialogViewModelBase
			=> TestProgram.Window.NavigationManager.OpenViewModel<TViewModel, IEntityUoWBuilder>(null, id == 0 ? EntityUoWBuilder.ForCreate() : EntityUoWBuilder.ForOpen(id));

		static void Close(IPage page) => TestProgram.Window.NavigationManager.ForceClosePage(page);

		/// <summary>
		/// Refreshes before reading and gets Id by reflection, since TNode is only constrained to a
		/// class.
		/// </summary>
		static List<int> Ids<TNode>(JournalViewModelBase<TNode> journal) where TNode : class
		{
			journal.Refresh();
			return journal.Items.Select(n => (int)typeof(TNode).GetProperty("Id").GetValue(n)).ToList();
		}

		[Test]
		public void ServerAndAccountDialogs_Save()
		{
			var server = Open<SqlServerViewModel>(0);
			server.ViewModel.Entity.ServerAddress = "10.0.0.1:3307";
			server.ViewModel.Entity.ServiceUser = "svc";
			server.ViewModel.SaveAndClose();
			var account = Open<AccountViewModel>(0);
			account.ViewModel.Entity.Login = "cloud_new";
			account.ViewModel.Entity.PaidUntil = new DateTime(2030, 1, 2);
			account.ViewModel.SaveAndClose();
			using(var c = TestProgram.Connect()) {
				Assert.That(c.ExecuteScalar<string>("SELECT service_user FROM sql_servers WHERE server_address = '10.0.0.1:3307'"), Is.EqualTo("svc"));
				Assert.That(c.ExecuteScalar<DateTime>("SELECT paid_until FROM accounts WHERE login = 'cloud_new'"), Is.EqualTo(new DateTime(2030, 1, 2)));
			}
		}

		[Test]
		public void Journals_FilterByAccountAndHideClosedSessions()
		{
			var users = TestProgram.Window.NavigationManager.OpenViewModel<CloudUserJournalViewModel>(null);
			var bases = TestProgram.Window.NavigationManager.OpenViewModel<DatabaseJournalViewModel>(null);
			var sessions = TestProgram.Window.NavigationManager.OpenViewModel<SessionsJournalViewModel>(null);
			// One Account loaded through the users journal's UoW filters all three journals to
			// accountB, which has userB and baseB but no sessions.
			users.ViewModel.Filter.Account = bases.ViewModel.Filter.Account = sessions.ViewModel.Filter.Account = users.ViewModel.UoW.GetById<Account>(accountB);
			Assert.That(Ids(users.ViewModel), Is.EqualTo(new[] { userB }));
			Assert.That(Ids(bases.ViewModel), Is.EqualTo(new[] { baseB }));
			Assert.That(Ids(sessions.ViewModel), Is.Empty);
			// For accountA only the open session is listed until ShowClosed is set.
			sessions.ViewModel.Filter.Account = sessions.ViewModel.UoW.GetById<Account>(accountA);
			Assert.That(Ids(sessions.ViewModel), Is.EqualTo(new[] { openSession }));
			sessions.ViewModel.Filter.ShowClosed = true;
			Assert.That(Ids(sessions.ViewModel), Is.EquivalentTo(new[] { openSession, closedSession }));
			Close(users);
			Close(bases);
			Close(sessions);
		}

		[Test]
		public void CloudUser_SetPasswordAndSaveSyncsAdminPastUnreachableBase_AddedAccessCanBeDeleted()
		{
			var page = Open<CloudUserViewModel>(userAdmin);
			page.ViewModel.Password = "пароль 1";
			// SetPassword stores the hash of the entered password and clears the field. An
			// existing user can't change account.
			page.ViewModel.SetPassword();
			Assert.That(page.ViewModel.Entity.PasswordHash, Is.EqualTo(Cryptography.ComputeHash("пароль 1")));
			Assert.That(page.ViewModel.Password, Is.Empty);
			Assert.That(page.ViewModel.CanChangeAccount, Is.False);
			page.ViewModel.SaveAndClose();
			// After the save, Cloud.Admin must be admin in the customer schema, and no visible
			// window titled Выполнение may remain, even though deadBase is unreachable.
			TestProgram.ProcessEvents();
			Assert.That(CustomerAdmin("Cloud.Admin"), Is.True);
			Assert.That(Gtk.Window.ListToplevels().Any(w => w.Visible && w.Title == "Выполнение"), Is.False);
			using(var c = TestProgram.Connect())
				Assert.That(c.ExecuteScalar<string>("SELECT password_hash FROM cloud_users WHERE id = @userAdmin", new { userAdmin }), Is.EqualTo(Cryptography.ComputeHash("пароль 1")));

			var other = Open<CloudUserViewModel>(userOther);
			// AddAccess opens a bases journal as the current page. Selecting every listed base
			// must add exactly one new access with Id 0, and deleting it leaves only the saved
			// baseA access.
			other.ViewModel.AddAccess();
			var journal = (DatabaseJournalViewModel)Field<IJournalViewModel>(Notebook.CurrentPageWidget, "viewModel");
			journal.Refresh();
			journal.Select(journal.Items.ToArray<object>());
			other.ViewModel.DeleteAccess(other.ViewModel.Entity.Accesses.Single(a => a.Id == 0));
			Assert.That(other.ViewModel.Entity.Accesses.Select(a => a.Database.Id), Is.EqualTo(new[] { baseA }));
			Close(other);
		}

		[Test]
		public void Database_GuidFromBaseAndDuplicateGuidRefused()
		{
			var page = Open<DatabaseViewModel>(baseA);
			// GetGuidFromBase reads BaseGuid from the customer schema's base_parameters.
			page.ViewModel.GetGuidFromBaseCommand.Execute();
			Assert.That(page.ViewModel.Entity.BaseGuid, Is.EqualTo(CustomerGuid));
			Assert.That(page.ViewModel.Save(), Is.True);

			// Reuses baseB's guid and toggles userOther's admin flag, so the refused save must
			// store neither the guid nor the flag.
			page.ViewModel.Entity.BaseGuid = UsedGuid;
			var access = page.ViewModel.Entity.Accesses.Single(a => a.User.Id == userOther);
			access.IsAdmin = !access.IsAdmin;
			var shown = new List<string>();
			// Save may show "Проверка данных" dialogs before it returns. This timer collects their
			// label texts and answers Ok every 50 ms, and it keeps running by returning true until
			// it is removed after Save.
			var timer = GLib.Timeout.Add(50, () => {
				foreach(var dialog in Gtk.Window.ListToplevels().OfType<Gtk.Dialog>().Where(d => d.Visible && d.Title == "Проверка данных").ToList()) {
					shown.AddRange(dialog.VBox.Children.OfType<Gtk.Label>().Select(l => l.Text));
					dialog.Respond(Gtk.ResponseType.Ok);
				}
				return true;
			});
			var saved = page.ViewModel.Save();
			GLib.Source.Remove(timer);
			Assert.That(saved, Is.False);
			// The refusal must name the duplicate guid and the base that holds it.
			Assert.That(shown, Has.Some.Contains(UsedGuid.ToString()).And.Some.Contains("База Б"));
			Assert.That(CustomerAdmin("cloud.other"), Is.Not.EqualTo(access.IsAdmin));
			Close(page);
			using(var c = TestProgram.Connect())
				Assert.That(c.ExecuteScalar<Guid>("SELECT base_guid FROM bases WHERE id = @baseA", new { baseA }), Is.EqualTo(CustomerGuid));
		}

		[Test]
		public void Database_UsersTokensParametersAndSaveSyncsAdmin()
		{
			var page = Open<DatabaseViewModel>(baseA);
			var vm = page.ViewModel;
			var view = (Gtk.Notebook)Field<Gtk.Widget>(Notebook.GetNthPage(Notebook.CurrentPage), "notebookMain");
			// AddUser opens the cloud users journal already filtered to baseA's account. Picking
			// everyone but userB must add only userNew, as a non-admin, without duplicating
			// existing accesses.
			vm.DatabaseAccessViewModel.AddUser();
			var journal = (CloudUserJournalViewModel)Field<IJournalViewModel>(Notebook.GetNthPage(Notebook.CurrentPage), "viewModel");
			Assert.That(journal.Filter.Account.Id, Is.EqualTo(accountA));
			journal.Refresh();
			journal.Select(journal.Items.Where(n => n.Id != userB).ToArray<object>());
			Assert.That(vm.Entity.Accesses.Select(a => a.User.Id), Is.EquivalentTo(new[] { userAdmin, userOther, userNew }));
			Assert.That(vm.Entity.Accesses.Single(a => a.User.Id == userNew).IsAdmin, Is.False);

			// Swapping the two admin flags lets the save be checked in both directions in the
			// customer schema.
			vm.Entity.Accesses.Single(a => a.User.Id == userAdmin).IsAdmin = false;
			vm.Entity.Accesses.Single(a => a.User.Id == userOther).IsAdmin = true;
			vm.DatabaseTokensViewModel.CreateToken();
			// CreateToken adds a single token whose text is a Guid.
			var token = vm.Entity.Tokens.Single().Token;
			Assert.That(Guid.TryParse(token, out _), Is.True);

			// Switches to the one tab labelled Параметры, which must list the customer schema's
			// base_parameters in the order seeded.
			view.CurrentPage = Enumerable.Range(0, view.NPages).Single(i => view.GetTabLabelText(view.GetNthPage(i)) == "Параметры");
			Assert.That(vm.DatabaseParametersViewModel.Parameters.Select(p => p.Name + "=" + p.Value),
				Is.EqualTo(new[] { "BaseGuid=" + CustomerGuid, "version=2.5" }));

			// After SaveAndClose the admin flags are swapped in the customer schema, and the token
			// is stored in api_tokens for baseA.
			vm.SaveAndClose();
			Assert.That(CustomerAdmin("Cloud.Admin"), Is.False);
			Assert.That(CustomerAdmin("cloud.other"), Is.True);
			using(var c = TestProgram.Connect())
				Assert.That(c.ExecuteScalar<int>("SELECT base_id FROM api_tokens WHERE token = @token", new { token }), Is.EqualTo(baseA));
		}
	}
}
