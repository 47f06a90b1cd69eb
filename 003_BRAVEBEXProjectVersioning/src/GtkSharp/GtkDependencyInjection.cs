using Microsoft.Extensions.DependencyInjection;
using QS.Dialog;
using QS.Dialog.GtkUI;
using QS.Validation;

namespace BRAVEBEX.Project.GtkSharp
{
	public static class GtkDependencyInjection
	{
		public static IServiceCollection AddGuiInteractive(this IServiceCollection services)
		{
			return services
				.AddTransient<IInteractiveMessage, GtkMessageDialogsInteractive>()
				.AddTransient<IInteractiveQuestion, GtkQuestionDialogsInteractive>()
				.AddTransient<IInteractiveService, InteractiveService>();
		}

		public static IServiceCollection AddDesktop(this IServiceCollection services)
		{
			return services
				.AddTransient<IGuiDispatcher, GtkGuiDispatcher>()
				.AddTransient<ModalProgressCreator>();
		}

		public static IServiceCollection AddObjectValidatorWithGui(this IServiceCollection services)
		{
			return services
				.AddTransient<IValidationViewFactory, GtkValidationViewFactory>()
				.AddTransient<IValidator, ObjectValidator>();
		}
	}
}
