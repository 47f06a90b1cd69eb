/*
 * Drives the whole program inside the test process. Start builds a separate database with the _app
 * suffix, seeds it, runs Services.exe under mono on a free loopback port, writes
 * ClientManager.ini, then initialises GTK and calls MainClass.Start. Later calls to Start return
 * the existing window. A GLib timer answers modal message dialogs and records their text. The
 * remaining helpers give tests SQL access, private-field reads and widget-tree walks, and the
 * fixture kills the services process after all tests.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Autofac;
using Dapper;
using MySqlConnector;
using NUnit.Framework;
using QS.Tdi.Gtk;

namespace ClientManager.Tests
{
	/// <summary>
	/// Starts the stand-in services and the program once, as Main does, on a test database of its own
	/// with ClientManager.ini in a test folder, and answers the message dialogs the program shows.
	/// </summary>
	static class TestProgram
	{
		static Process services;

		public static string DatabaseName => new TestDatabaseSettings().DatabaseName + "_app";
		public static string ServicesUrl { get; private set; }
		public static List<string> Messages { get; } = new List<string>();
		public static Gtk.ResponseType Answer { get; set; } = Gtk.ResponseType.Yes;

		public static MainWindow Window => MainClass.MainWindow;
		public static ILifetimeScope Scope => MainClass.AppDIContainer;

		public static MainWindow Start()
		{
			if(Window != null)
				return Window;
			var settings = new TestDatabaseSettings();
			TestDatabase.CreateSchema(settings, DatabaseName);
			// The user's login equals the database user name, and the version row holds the
			// MainWindow assembly version. BaseGuid gets a new value on each run.
			using(var connection = Connect())
				connection.Execute("INSERT INTO users (name, login, admin) VALUES ('Тестовый Пользователь', @login, 1);"
					+ "INSERT INTO base_parameters (name, str_value) VALUES ('version', @version), ('BaseGuid', @guid);",
					new { login = settings.UserName, version = typeof(MainWindow).Assembly.GetName().Version.ToString(), guid = Guid.NewGuid().ToString() });

			// Binding port 0 lets the OS pick a free port. The listener is stopped so Services.exe
			// can bind the same number.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			ServicesUrl = $"http://127.0.0.1:{port}/";
			services = Process.Start(new ProcessStartInfo("mono", $"Services.exe {port} \"{ConnectionString}\"") {
				WorkingDirectory = TestContext.CurrentContext.TestDirectory, UseShellExecute = false
			});

			var config = Path.Combine(TestContext.CurrentContext.WorkDirectory, "config");
			Directory.CreateDirectory(config);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
			File.WriteAllText(Path.Combine(config, "ClientManager.ini"),
				$"[Database]\nServer={settings.ServerName}\nPort={settings.Port}\nName={DatabaseName}\nUser={settings.UserName}\nPassword={settings.Password}\n[Services]\nUrl={ServicesUrl}\n");

			Gtk.Application.Init();
			// AnswerDialogs returns true, which keeps the timer running. Dialogs shown at any
			// later point are answered as long as the GTK loop is pumped.
			GLib.Timeout.Add(50, AnswerDialogs);
			MainClass.Start();
			ProcessEvents();
			return Window;
		}

		public static void Stop()
		{
			if(services != null && !services.HasExited)
				services.Kill();
		}

		public static string ConnectionString {
			get {
				var settings = new TestDatabaseSettings();
				return new MySqlConnectionStringBuilder {
					Server = settings.ServerName, Port = settings.Port, UserID = settings.UserName, Password = settings.Password, Database = DatabaseName
				}.ConnectionString;
			}
		}

		public static MySqlConnection Connect() => new MySqlConnection(ConnectionString);

		public static int Insert(string sql, object values = null)
		{
			using(var connection = Connect())
				return connection.ExecuteScalar<int>(sql + "; SELECT LAST_INSERT_ID();", values);
		}

		public static T Field<T>(object owner, string name)
			=> (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);

		public static TdiNotebook Notebook => Field<TdiNotebook>(Window, "tdiMain");

		/// <summary>
		/// The walk is depth-first and pre-order: the widget itself comes first, then each child's
		/// subtree in Children order.
		/// </summary>
		public static IEnumerable<Gtk.Widget> Widgets(Gtk.Widget widget)
			=> new[] { widget }.Concat(widget is Gtk.Container container ? container.Children.SelectMany(Widgets) : Enumerable.Empty<Gtk.Widget>());

		public static void ProcessEvents()
		{
			// Runs only the events already queued and returns when none remain, without waiting
			// for new ones.
			while(Gtk.Application.EventsPending())
				Gtk.Application.RunIteration();
		}

		static bool AnswerDialogs()
		{
			foreach(var window in Gtk.Window.ListToplevels())
				if(window is Gtk.MessageDialog dialog && dialog.Modal && dialog.Visible) {
					Messages.Add(dialog.Text);
					dialog.Respond(Answer);
				}
			return true;
		}
	}

	[SetUpFixture]
	public class TestProgramTeardown
	{
		[OneTimeTearDown]
		public void StopServices() => TestProgram.Stop();
	}
}
