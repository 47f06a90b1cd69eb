/*
 * Sets up and runs the main window of the client manager. The constructor only builds the widgets
 * and wires their handlers. StartApplication must run next: it builds a per-session Autofac scope
 * from the startup container and resolves from it the tab navigation manager, the quit service and
 * the journals that the menu items and buttons open. Controls stay insensitive until that setup
 * ends. Destroy releases the session scope.
 */
using System;
using Autofac;
using Autofac.Extensions.DependencyInjection;
using ClientManager.Journal;
using Gtk;
using Insider;
using Insider.Journal.ViewModels.Bug;
using Insider.Journal.ViewModels.CRM;
using Insider.Journal.ViewModels.Usage;
using Insider.Journal.ViewModels.Cloud;
using Insider.Journal.ViewModels.Production;
using Microsoft.Extensions.DependencyInjection;
using NLog;
using BRAVEBEX.Cloud.Client;
using QS.Navigation;
using QS.Dialog.ViewModels;
using QS.Dialog.Views;
using QS.ErrorReporting;
using BRAVEBEX.Project.Core;
using BRAVEBEX.Project.DB;
using BRAVEBEX.Project.Repositories;
using BRAVEBEX.Project.Services;
using BRAVEBEX.Project.Versioning;
using BRAVEBEX.Project.Versioning.ViewModels;
using BRAVEBEX.Project.Views;
using QS.Tdi;
using QS.Tdi.Gtk;
using QS.Updater;
using QS.Utilities;
using QS.Utilities.Text;
using QS.Dialog;
using QS.Utilities.Debug;
using QS.Services;
using QS.Navigation.Services;
using QS.Journal.Search;
using QS.Navigation.ViewResolving;
using DependencyInjection = BRAVEBEX.Project.DependencyInjection;
using CoreDependencyInjection = BRAVEBEX.Project.Core.DependencyInjection;
using QS.NotifyChange;
using BRAVEBEX.Project.Journal;

public partial class MainWindow : Gtk.Window
{
	private static Logger logger = LogManager.GetCurrentClassLogger();
	/// <summary>
	/// Child of MainClass.AppDIContainer, created in StartApplication and disposed in Destroy.
	/// </summary>
	private ILifetimeScope AutofacScope;
	public TdiNavigationManager NavigationManager;
	public IProgressBarDisplayable ProgressBar;
	/// <summary>
	/// Null until StartApplication runs, so the quit handlers rely on that call having finished.
	/// </summary>
	public IApplicationQuitService quitService;

	public MainWindow() : base(WindowType.Toplevel)
	{
		Build();
	}

	public void StartApplication(
		UnhandledExceptionHandler unhandledExceptionHandler,
		IDatabaseConnectionSettings connectionSettings,
		string login,
		string sessionId,
		string baseTitle)
	{
		// Menus, buttons and tabs stay disabled during setup, so no handler can reach
		// NavigationManager or quitService while they are still null.
		SetApplicationControlsSensitive(false);

		//prepare progress
		ProgressBar = progressGlobal;
		// The progress bar is sized for 15 steps; each StartGroup, CheckPoint and End below moves
		// it forward.
		var progress = new ProgressPerformanceHelper(ProgressBar, 15, "Подготовка Главного окна", logger, true);
		var appInfo = ClientManager.MainClass.startupContainer.Resolve<IApplicationInfo>();
		var appName = appInfo.ProductTitle;
		var appVersion = VersionHelper.VersionToShortString(appInfo.Version);
		// The database part uses baseTitle and falls back to the connection's database name only
		// when baseTitle is null. For product "App", version "1.2" and no base title, the title
		// reads "App 1.2 (БД: <database name>)".
		Title = string.Concat(appName, " ", appVersion, " (БД: ", baseTitle ?? connectionSettings.DatabaseName, ")");
		var statusBarViewModel = ClientManager.MainClass.startupContainer.Resolve<StatusBarViewModel>();
		statusbar1.ViewModel = statusBarViewModel;

		#region Change ORM

		progress.StartGroup("Настройка базы");

		// Login, session and connection registrations are gathered into a Microsoft DI collection
		// so that Populate below can copy them into an Autofac child scope.
		ServiceCollection services = new ServiceCollection();
		DependencyInjection.AddGuiTrackedUoW(services);
		CoreDependencyInjection.AddEntityChangeWatcher(services);
		services.AddDatabaseSettings(connectionSettings);
		ClientManager.DependencyInjection.AddStartupConfig(services, connectionSettings);
		services.AddClassConfig(login, sessionId);
		ClientManager.DependencyInjection.AddGtkClassConfig(services);
		progress.CheckPoint("Конфигурация классов приложения");

		// The session container is a child of the startup container, so startup registrations stay
		// resolvable alongside the session ones added here.
		ClientManager.MainClass.AppDIContainer = ClientManager.MainClass.startupContainer.BeginLifetimeScope(builder =>
		{
			builder.Populate(services);
			ClientManager.MainClass.AutofacClassConfig(builder);
		});
		AutofacScope = ClientManager.MainClass.AppDIContainer.BeginLifetimeScope();

		progress.CheckPoint("Подготовка менеджера вкладок");
		// The TypedParameter passes this window's notebook to the navigation manager, so opened
		// view models appear as tabs in tdiMain.
		NavigationManager = AutofacScope.Resolve<TdiNavigationManager>(new TypedParameter(typeof(TdiNotebook), tdiMain));
		tdiMain.WidgetResolver = AutofacScope.Resolve<ITDIWidgetResolver>();

		statusBarViewModel.UserName = AutofacScope.Resolve<IUserService>().GetCurrentUser().Name;

		quitService = AutofacScope.Resolve<IApplicationQuitService>();
		#endregion

		progress.StartGroup("Донастройка обработчика ошибок");
		// Runs once the application container exists, so the error handler can then resolve
		// services registered for this session.
		unhandledExceptionHandler.UpdateDependencies(ClientManager.MainClass.AppDIContainer, progress);
		progress.EndGroup();

		progress.CheckPoint("Проверка обновлений");
		// The connection and checker live in a short child scope and are disposed as soon as the
		// check and update finish.
		using(var scope = AutofacScope.BeginLifetimeScope())
		{
			ServerChecker.Check(scope.Resolve<MySqlConnector.MySqlConnection>(), scope.Resolve<IInteractiveMessage>());
			scope.Resolve<VersionCheckerService>().RunUpdate();
		}

		progress.CheckPoint("Регистрация журналов");
		//Заполняем список колонок журналов описанных в ClientManager
		JournalsColumnsConfigs.RegisterColumns();

		progress.CheckPoint("Запуск QS: Облако");
		AutofacScope.Resolve<AliveCloudClient>().KeepAlive();

		SetApplicationControlsSensitive(true);

		progress.End("Завершение");
		logger.Info($"Запуск за {progress.TotalTime.TotalSeconds} сек.");
	}

	private void SetApplicationControlsSensitive(bool sensitive)
	{
		menubar1.Sensitive = sensitive;
		table1.Sensitive = sensitive;
		tdiMain.Sensitive = sensitive;
	}

	protected void OnDeleteEvent(object sender, DeleteEventArgs a)
	{
		// Setting RetVal to true stops GTK from destroying the window itself; closing is left to
		// quitService.
		a.RetVal = true;
		quitService.Quit();
	}

	public override void Destroy()
	{
		// Disposed before the base widget is destroyed; the parent AppDIContainer is not disposed
		// here.
		AutofacScope.Dispose();
		base.Destroy();
	}

	protected void OnQuitActionActivated(object sender, EventArgs e)
	{
		// Quits only when every open tab agreed to close; if any tab refuses, the application
		// keeps running.
		if(tdiMain.CloseAllTabs()) {
			quitService.Quit();
		}
	}

	protected void OnButton9Clicked(object sender, EventArgs e)
	{
		// Each journal handler below opens its journal as a new tab through NavigationManager,
		// passing null as the only argument.
		NavigationManager.OpenViewModel<BugReportJournalViewModel>(null);
	}

	protected void OnButtonTelemetryClicked(object sender, EventArgs e)
	{
		NavigationManager.OpenViewModel<TelemetrySummaryJournalViewModel>(null);
	}

	protected void OnActionClientsActivated(object sender, EventArgs e)
	{
		NavigationManager.OpenViewModel<ClientJournalViewModel>(null);
	}

	protected void OnActionAccountsActivated(object sender, EventArgs e)
	{
		NavigationManager.OpenViewModel<AccountJournalViewModel>(null);
	}

	protected void OnActionCloudUsersActivated(object sender, EventArgs e)
	{
		NavigationManager.OpenViewModel<CloudUserJournalViewModel>(null);
	}

	protected void OnActionServersActivated(object sender, EventArgs e)
	{
		NavigationManager.OpenViewModel<SqlServerJournalViewModel>(null);
	}

	protected void OnActionProductsActivated(object sender, EventArgs e)
	{
		NavigationManager.OpenViewModel<ProductJournalViewModel>(null);
	}

	protected void OnActionVersionsActivated(object sender, EventArgs e)
	{
		NavigationManager.OpenViewModel<ProductVersionJournalViewModel>(null);
	}

	protected void OnActionBasesActivated(object sender, EventArgs e)
	{
		NavigationManager.OpenViewModel<DatabaseJournalViewModel>(null);
	}

	protected void OnActionSerialNumbersActivated(object sender, EventArgs e)
	{
		NavigationManager.OpenViewModel<SerialNumberJournalViewModel>(null);
	}

	protected void OnActionSessionsActivated(object sender, EventArgs e)
	{
		NavigationManager.OpenViewModel<SessionsJournalViewModel>(null);
	}

	protected void OnActionVersionsLogActivated(object sender, EventArgs e)
	{
		NavigationManager.OpenViewModel<ChangeLogViewModel>(null);
	}

	protected void OnAboutActionActivated(object sender, EventArgs e)
	{
		// The about view is resolved in its own scope, run, then destroyed before the scope is
		// disposed.
		using (var scope = AutofacScope.BeginLifetimeScope()) {
			var aboutView = scope.Resolve<AboutView>();
			aboutView.Run();
			aboutView.Destroy();
		}
	}

	protected void OnActionCheckUpdatesActivated(object sender, EventArgs e)
	{
		// Resolves the updater from the application container, not from AutofacScope. Checking
		// comes before RunUpdate.
		using(var scope = ClientManager.MainClass.AppDIContainer.BeginLifetimeScope())
		{
			var updater = scope.Resolve<IAppUpdater>();
			updater.CheckUpdate();
			updater.RunUpdate();
		}
	}
}
