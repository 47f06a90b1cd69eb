/*
 * Registers UnitOfWorkProvider as scoped, so each service scope gets one instance.
 */
using Microsoft.Extensions.DependencyInjection;
using QS.DomainModel.UoW;

namespace BRAVEBEX.Project
{
	public static class DependencyInjection
	{
		public static IServiceCollection AddGuiTrackedUoW(IServiceCollection services)
		{
			return services.AddScoped<UnitOfWorkProvider>();
		}
	}
}
