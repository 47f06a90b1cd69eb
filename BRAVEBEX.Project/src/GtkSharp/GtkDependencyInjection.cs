/*
 * Adds desktop services to a service collection through extension methods that return the
 * collection for chaining. Only AddDesktop and AddObjectValidatorWithGui register anything.
 */
using Microsoft.Extensions.DependencyInjection;
using QS.Dialog;
using QS.Validation;

namespace BRAVEBEX.Project.GtkSharp
{
	public static class GtkDependencyInjection
	{
		/// <summary>The interactive services come from the startup container, which the application container inherits.</summary>
		public static IServiceCollection AddGuiInteractive(this IServiceCollection services)
		{
			return services;
		}

		public static IServiceCollection AddDesktop(this IServiceCollection services)
		{
			return services.AddTransient<ModalProgressCreator>();
		}

		public static IServiceCollection AddObjectValidatorWithGui(this IServiceCollection services)
		{
			// Each resolve of IValidator creates a new ObjectValidator.
			return services.AddTransient<IValidator, ObjectValidator>();
		}
	}
}
