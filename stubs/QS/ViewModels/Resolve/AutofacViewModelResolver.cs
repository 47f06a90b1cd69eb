// Stand-in for the QS framework's view-model resolving (no registry serves it).
using Autofac;

namespace QS.ViewModels.Resolve
{
	public interface IViewModelResolver
	{
		TViewModel Resolve<TViewModel>() where TViewModel : ViewModelBase;
	}

	public class AutofacViewModelResolver : IViewModelResolver
	{
		readonly ILifetimeScope scope;

		public AutofacViewModelResolver(ILifetimeScope scope)
		{
			this.scope = scope;
		}

		public TViewModel Resolve<TViewModel>() where TViewModel : ViewModelBase => scope.Resolve<TViewModel>();
	}
}
