/*
 * Registers per-login singletons: a user service that looks up the given login and the keep-alive
 * client for the given session. Both resolve their database or configuration dependencies from the
 * container when first requested.
 */
using Microsoft.Extensions.DependencyInjection;
using QS.Configuration;
using QS.DomainModel.UoW;
using BRAVEBEX.Project.Services;

namespace BRAVEBEX.Cloud.Client
{
	public static class CloudClientDependencyInjection
	{
		public static IServiceCollection AddClassConfig(this IServiceCollection services, string login, string sessionId)
		{
			return services
				.AddSingleton<IUserService>(provider => new UserService(provider.GetRequiredService<IUnitOfWorkFactory>(), login))
				.AddSingleton(provider => new AliveCloudClient(login, sessionId, provider.GetRequiredService<IChangeableConfiguration>()));
		}
	}
}
