// Stand-in for the QS framework's handler of unhandled exceptions and its error dialog (no registry serves it).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Autofac;
using Gtk;
using NLog;
using QS.Dialog;
using QS.Utilities.Debug;

namespace QS.ErrorReporting
{
	/// <summary>
	/// Made in Main on the GUI thread, after the start-up container is built. Catches exceptions that reach
	/// the AppDomain or escape GTK signal handlers: a registered IErrorHandler that recognises one shows its
	/// own message, anything else opens the error dialog.
	/// </summary>
	public class UnhandledExceptionHandler
	{
		static readonly Logger logger = LogManager.GetCurrentClassLogger();
		readonly Thread guiThread = Thread.CurrentThread;
		IErrorHandler[] handlers;
		IErrorReporter reporter;
		IErrorReportingSettings settings;
		IInteractiveMessage interactive;
		IGuiDispatcher guiDispatcher;

		public UnhandledExceptionHandler(ILifetimeScope scope)
		{
			UpdateDependencies(scope);
			AppDomain.CurrentDomain.UnhandledException += (sender, e) => OnException((Exception)e.ExceptionObject);
			GLib.ExceptionManager.UnhandledException += e => {
				e.ExitApplication = false;
				OnException((Exception)e.ExceptionObject);
			};
		}

		public void UpdateDependencies(ILifetimeScope scope, ProgressPerformanceHelper progress = null)
		{
			handlers = scope.Resolve<IEnumerable<IErrorHandler>>().ToArray();
			progress?.CheckPoint("Обработчики известных ошибок");
			reporter = scope.Resolve<IErrorReporter>();
			settings = scope.Resolve<IErrorReportingSettings>();
			interactive = scope.Resolve<IInteractiveMessage>();
			guiDispatcher = scope.Resolve<IGuiDispatcher>();
			progress?.CheckPoint("Отправка отчётов об ошибках");
		}

		void OnException(Exception exception)
		{
			logger.Fatal(exception, "Необработанное исключение.");
			if(Thread.CurrentThread == guiThread) {
				Show(exception);
				return;
			}
			using(var shown = new ManualResetEventSlim()) {
				guiDispatcher.RunInGuiThread(() => {
					Show(exception);
					shown.Set();
				});
				shown.Wait();
			}
		}

		void Show(Exception exception)
		{
			if(handlers.Any(h => h.Take(exception)))
				return;
			var dialog = new ErrorReportDialog(exception, settings);
			var send = (ResponseType)dialog.Run() == ResponseType.Ok;
			var email = dialog.Email;
			var description = dialog.Description;
			dialog.Destroy();
			if(!send && !settings.SendAutomatically)
				return;
			try {
				reporter.SendReport(exception, email, description);
				if(send)
					interactive.ShowMessage(ImportanceLevel.Info, "Отчёт об ошибке отправлен разработчикам.", "Отчёт отправлен");
			}
			catch(Exception sendError) {
				logger.Error(sendError, "Не удалось отправить отчёт об ошибке.");
				interactive.ShowMessage(ImportanceLevel.Error, $"Не удалось отправить отчёт об ошибке: {sendError.Message}", "Ошибка отправки");
			}
		}
	}

	class ErrorReportDialog : Gtk.Dialog
	{
		readonly Entry email;
		readonly TextView description;

		public string Email => email?.Text;
		public string Description => description?.Buffer.Text;

		public ErrorReportDialog(Exception exception, IErrorReportingSettings settings)
		{
			Title = "Ошибка в программе";
			Modal = true;
			SetDefaultSize(650, 500);
			VBox.Spacing = 6;
			VBox.PackStart(new Label("В программе произошла ошибка. Вы можете отправить отчёт о ней разработчикам.") { Xalign = 0 }, false, false, 0);
			var text = new TextView { Editable = false, WrapMode = WrapMode.Word };
			text.Buffer.Text = exception.ToString();
			VBox.PackStart(Scrolled(text), true, true, 0);
			if(settings.RequestEmail) {
				var box = new HBox(false, 6);
				box.PackStart(new Label("E-mail для ответа:"), false, false, 0);
				box.PackStart(email = new Entry(), true, true, 0);
				VBox.PackStart(box, false, false, 0);
			}
			if(settings.RequestDescription) {
				VBox.PackStart(new Label("Что вы делали, когда произошла ошибка:") { Xalign = 0 }, false, false, 0);
				description = new TextView { WrapMode = WrapMode.Word };
				var scrolled = Scrolled(description);
				scrolled.HeightRequest = 100;
				VBox.PackStart(scrolled, false, false, 0);
			}
			AddButton("Закрыть", ResponseType.Close);
			AddButton("Отправить", ResponseType.Ok);
			ShowAll();
		}

		static ScrolledWindow Scrolled(Widget child)
		{
			var scrolled = new ScrolledWindow { ShadowType = ShadowType.In };
			scrolled.Add(child);
			return scrolled;
		}
	}
}
