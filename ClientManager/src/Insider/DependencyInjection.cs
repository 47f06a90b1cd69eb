/*
 * Registers with Autofac the program's view models, found by scanning this assembly, and its
 * serial, repository and version services, each resolvable by its own class. It also decorates the
 * existing IGtkViewResolver so that ChangeLogViewModel maps to ChangeLogView. The resolver being
 * decorated is handed on to the new RegisteredGtkViewResolver.
 */
using Autofac;
using BRAVEBEX.Cloud.Repositories;
using BRAVEBEX.Project.Versioning;
using BRAVEBEX.Project.Versioning.ViewModels;
using BRAVEBEX.Project.Versioning.Views;
using ClientManager.Tools.Serial;
using QS.Serial.Encoding;
using QS.ViewModels;
using QS.Views.Resolve;

namespace Insider
{
	public static class DependencyInjection
	{
		/// <summary>What the program resolves and no other configuration registers.</summary>
		public static void AutofacClassConfig(ContainerBuilder builder)
		{
			builder.RegisterAssemblyTypes(typeof(DependencyInjection).Assembly)
				.Where(t => t.IsAssignableTo<ViewModelBase>() && t.Name.EndsWith("ViewModel"))
				.AsSelf();
			builder.RegisterType<SerialV2Generator>().AsSelf();
			builder.RegisterType<SerialV3Generator>().AsSelf();
			builder.RegisterType<PrivateSNDecoder>().AsSelf();
			builder.RegisterType<SerialNumberEncoder>().AsSelf();
			builder.RegisterType<DatabaseRepository>().AsSelf();
			builder.RegisterType<VersionCheckerService>().AsSelf();
			builder.RegisterDecorator<IGtkViewResolver>((c, p, i) =>
				new RegisteredGtkViewResolver(c.Resolve<IGtkViewFactory>(), i).RegisterView<ChangeLogViewModel, ChangeLogView>());
		}
	}
}
