/*
 * Starts a GTK desktop client. Main initialises GTK and file logging, then calls Start. Start
 * builds a small startup Autofac container, creates the exception handler and the connection
 * settings from an INI file, and hands both to the main window. Only after that does the GTK loop
 * run. The registrations in AutofacClassConfig read AppDIContainer inside lambdas, so the field is
 * used when a service is resolved, not when it is registered.
 */
using System;
using System.IO;
using Autofac;
using Insider.Views.CRM;
using NLog;
using QS.Configuration;
using QS.Deletion.Views;
using QS.Dialog;
using QS.Dialog.GtkUI;
using QS.Dialog.ViewModels;
using QS.ErrorReporting;
using QS.ErrorReporting.Handlers;
using QS.Journal;
using QS.Journal.Search;
using QS.Journal.Views;
using QS.Navigation;
using BRAVEBEX.Project.DB;
using BRAVEBEX.Project.Services;
using BRAVEBEX.Project.Versioning;
using BRAVEBEX.Project.Versioning.ViewModels;
using BRAVEBEX.Project.ViewModels;
using BRAVEBEX.Project.Views;
using QS.Tdi;
using QS.Updater;
using QS.Updater.App;
using QS.Updater.App.Views;
using QS.Validation;
using QS.ViewModels;
using QS.ViewModels.Resolve;
using QS.Views.Resolve;

namespace ClientManager
{
	internal static class MainClass
	{
		public static MainWindow MainWindow { get; private set; }
		static Logger logger = NLog.LogManager.GetCurrentClassLogger();
		/// <summary>
		/// The factory lambdas in AutofacClassConfig read this field when they run. If it is still
		/// null at that point, the factories are constructed with null.
		/// </summary>
		public static ILifetimeScope AppDIContainer;
		/// <summary>
		/// Assigned by Start from the builder. The page factory registered in AutofacStartupConfig
		/// captures it through its lambda.
		/// </summary>
		internal static IContainer startupContainer;

		[STAThread]
		public static void Main(string[] args)
		{
			// GTK must be initialised before any widget is created, including the MainWindow built
			// in Start.
			Gtk.Application.Init();
			var logConfig = new NLog.Config.LoggingConfiguration();
			// Sends Debug through Fatal to a log file in a ClientManager folder under the user's
			// application data folder. Exception text is appended only when an entry carries an
			// exception.
			logConfig.AddRule(NLog.LogLevel.Debug, NLog.LogLevel.Fatal, new NLog.Targets.FileTarget("file") {
				FileName = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ClientManager", "ClientManager.log"),
				Layout = "${longdate}|${level}|${logger}|${message}${onexception:|${exception:format=tostring}}",
			});
			LogManager.Configuration = logConfig;
			logger.Info("Запуск программы");
			// Start runs before Run so the main window exists before the loop begins. Run blocks
			// until the GTK loop is quit.
			Start();
			Gtk.Application.Run();
		}

		internal static void Start()
		{
			var builder = new ContainerBuilder();
			AutofacStartupConfig(builder);
			startupContainer = builder.Build();
			var unhandledExceptionHandler = new UnhandledExceptionHandler(startupContainer);
			// The settings read the INI configuration that AutofacStartupConfig registers as
			// IChangeableConfiguration.
			var settings = new DatabaseConnectionSettings(startupContainer.Resolve<IChangeableConfiguration>());
			BRAVEBEX.Inside.Configure.ConfigureDeletion();

			MainWindow = new MainWindow();
			// Each launch passes a freshly generated GUID string.
			MainWindow.StartApplication(unhandledExceptionHandler, settings, settings.UserName, Guid.NewGuid().ToString(), null);
		}

		private static void AutofacStartupConfig(ContainerBuilder builder)
		{
			// The INI file sits directly in the application data folder, unlike the log file,
			// which is in a ClientManager subfolder.
			builder.Register(c => new QS.Configuration.IniFileConfiguration(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ClientManager.ini")))
				.As<IChangeableConfiguration>();

			builder.RegisterType<GtkMessageDialogsInteractive>().As<IInteractiveMessage>();
			builder.RegisterType<GtkQuestionDialogsInteractive>().As<IInteractiveQuestion>();
			builder.RegisterType<InteractiveService>().As<IInteractiveService>();
			builder.RegisterType<GtkGuiDispatcher>().As<IGuiDispatcher>();
			builder.RegisterType<GuiTrackerInvoker>().As<ITrackerActionInvoker>();
			builder.RegisterType<ApplicationVersionInfo>().As<IApplicationInfo>();
			builder.RegisterType<StatusBarViewModel>().AsSelf();
			builder.RegisterType<DesktopErrorReporter>().As<IErrorReporter>();
			builder.RegisterType<LogService>().As<ILogService>();
			builder.Register(c => new ErrorReportingSettings(true, false, true, 300)).As<IErrorReportingSettings>();
			// Several IErrorHandler types are registered. Autofac returns all of them when
			// IEnumerable<IErrorHandler> is resolved, and returns the last one for a single
			// resolve.
			builder.RegisterType<MySqlException1055OnlyFullGroupBy>().As<IErrorHandler>();
			builder.RegisterType<MySqlException1366IncorrectStringValue>().As<IErrorHandler>();
			builder.RegisterType<NHibernateFlushAfterException>().As<IErrorHandler>();
			builder.RegisterType<ConnectionIsLost>().As<IErrorHandler>();
			builder.RegisterModule(new UpdaterDesktopAutofacModule());
			builder.RegisterModule(new UpdaterAppAutofacModule());
			// A single shared instance serves both INavigationManager and the concrete type.
			builder.RegisterType<GtkWindowsNavigationManager>().As<INavigationManager>().AsSelf().SingleInstance();
			// The lambda runs only at resolve time, after Start has assigned startupContainer, so
			// it does not see null.
			builder.Register(ctx => new AutofacViewModelsGtkPageFactory(startupContainer)).As<IViewModelsPageFactory>();
		}

		internal static void AutofacClassConfig(ContainerBuilder builder)
		{
			// This call runs first. Under Autofac's last-registration-wins default, the
			// registrations below override any it makes for the same services.
			Insider.DependencyInjection.AutofacClassConfig(builder);

			builder.RegisterType<GtkClipboardService>().As<IClipboardService>();
			builder.RegisterType<GtkValidationViewFactory>().As<IValidationViewFactory>();
			builder.RegisterType<ClassNamesHashGenerator>().As<IPageHashGenerator>();
			builder.Register(ctx => new AutofacViewModelsTdiPageFactory(AppDIContainer)).As<IViewModelsPageFactory>();
			builder.Register(ctx => new AutofacTdiPageFactory(AppDIContainer)).As<ITdiPageFactory>();
			builder.Register(ctx => new AutofacViewModelsGtkPageFactory(AppDIContainer)).AsSelf();
			// One instance is shared across all three exposed services.
			builder.RegisterType<TdiNavigationManager>().As<INavigationManager>().As<ITdiCompatibilityNavigation>().AsSelf().SingleInstance();
			builder.RegisterType<BasedOnNameTDIResolver>().As<ITDIWidgetResolver>();

			builder.Register(cc => new ClassNamesBaseGtkViewResolver(cc.Resolve<IGtkViewFactory>(), typeof(ClientView), typeof(DeletionView), typeof(NewVersionView)))
				.As<IGtkViewResolver>();
			// Decorates the class-name resolver registered above, which is passed in as i, and
			// adds explicit mappings for the journal and search view models.
			builder.RegisterDecorator<IGtkViewResolver>((c, p, i) =>
				new RegisteredGtkViewResolver(c.Resolve<IGtkViewFactory>(), i)
					.RegisterView<IJournalViewModel, JournalView>()
					.RegisterView<SearchViewModel, OneEntrySearchView>()
			);
			builder.RegisterType<GtkApplicationQuitService>().As<IApplicationQuitService>();
			builder.RegisterType<GtkViewFactory>().As<IGtkViewFactory>();

			builder.Register(x => new AutofacViewModelResolver(AppDIContainer)).As<IViewModelResolver>();

			// Registers as itself each type in that assembly that derives from ViewModelBase and
			// whose name ends in "ViewModel", for example ChangeLogViewModel.
			builder.RegisterAssemblyTypes(typeof(ChangeLogViewModel).Assembly)
				.Where(t => t.IsAssignableTo<ViewModelBase>() && t.Name.EndsWith("ViewModel"))
				.AsSelf();
			builder.RegisterType<AboutView>().AsSelf();
			builder.RegisterType<AboutViewModel>().AsSelf();
		}
	}
}
