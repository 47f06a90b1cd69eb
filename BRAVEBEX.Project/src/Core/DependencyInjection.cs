using Microsoft.Extensions.DependencyInjection;

namespace BRAVEBEX.Project.Core
{
	public static class DependencyInjection
	{
		/// <summary>
		/// Journals refresh through RefreshOnClose, so no page listens to entity changes and nothing is registered.
		/// </summary>
		public static IServiceCollection AddEntityChangeWatcher(IServiceCollection services)
		{
			return services;
		}
	}
}
