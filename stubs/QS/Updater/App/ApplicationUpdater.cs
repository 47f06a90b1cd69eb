// Stand-in for the QS framework's application self-update check (no registry serves it).
using Autofac;
using QS.Dialog;
using QS.Updater.App.Views;
using QS.Utilities;

namespace QS.Updater
{
	public interface IAppUpdater
	{
		void CheckUpdate();
		void RunUpdate();
	}
}

namespace QS.Updater.App
{
	/// <summary>Checks the running program against the update service.</summary>
	public class ApplicationUpdater : IAppUpdater
	{
		readonly UpdateServiceClient client;
		readonly IApplicationInfo application;
		readonly IInteractiveMessage interactive;
		UpdateInfo update;

		public ApplicationUpdater(UpdateServiceClient client, IApplicationInfo application, IInteractiveMessage interactive)
		{
			this.client = client;
			this.application = application;
			this.interactive = interactive;
		}

		public void CheckUpdate()
		{
			update = client.CheckForUpdate(application.ProductName, application.Version);
		}

		public void RunUpdate()
		{
			if(update == null) {
				interactive.ShowMessage(ImportanceLevel.Info, $"Новой версии нет: установлена последняя версия {VersionHelper.VersionToShortString(application.Version)}.", "Проверка обновлений");
				return;
			}
			var view = new NewVersionView(application, update);
			view.Run();
			view.Destroy();
		}
	}

	public class UpdaterAppAutofacModule : Module
	{
		protected override void Load(ContainerBuilder builder)
		{
			builder.RegisterType<ApplicationUpdater>().As<IAppUpdater>();
		}
	}
}
