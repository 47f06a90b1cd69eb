// Stand-in for the QS framework's view-model resolving (no registry serves it).
using Autofac;

namespace QS.ViewModels.Resolve
{
	public interface IViewModelResolver
	{
	}

	public class AutofacViewModelResolver : IViewModelResolver
	{
		public AutofacViewModelResolver(ILifetimeScope scope)
		{
		}
	}
}
