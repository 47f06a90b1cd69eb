// Stand-in for the QS framework's Autofac page factories (no registry serves it).
using System;
using System.Linq;
using Autofac;
using Autofac.Core;
using QS.Dialog.Gtk;
using QS.DomainModel.UoW;
using QS.Tdi;
using QS.ViewModels.Dialog;

namespace QS.Navigation
{
	public interface IViewModelsPageFactory
	{
		Page<TViewModel> CreateViewModelTypedArgs<TViewModel>(INavigationManager navigation, Type[] ctorTypes, object[] ctorValues)
			where TViewModel : DialogViewModelBase;
	}

	public interface ITdiPageFactory
	{
		TdiTabPage CreateTdiPageTypedArgs<TTab>(Type[] ctorTypes, object[] ctorValues) where TTab : ITdiTab;
	}

	/// <summary>Resolves each page's view model in a new child scope of the given scope, disposed when the page closes.</summary>
	public class AutofacViewModelsGtkPageFactory : IViewModelsPageFactory
	{
		readonly ILifetimeScope scope;

		public AutofacViewModelsGtkPageFactory(ILifetimeScope scope)
		{
			this.scope = scope;
		}

		public Page<TViewModel> CreateViewModelTypedArgs<TViewModel>(INavigationManager navigation, Type[] ctorTypes, object[] ctorValues)
			where TViewModel : DialogViewModelBase
		{
			var pageScope = PageScope.Begin<TViewModel>(scope);
			var parameters = PageScope.Parameters(ctorTypes, ctorValues).Append(new TypedParameter(typeof(INavigationManager), navigation));
			var page = new Page<TViewModel>(pageScope.Resolve<TViewModel>(parameters));
			page.PageClosed += (sender, e) => pageScope.Dispose();
			return page;
		}
	}

	public class AutofacViewModelsTdiPageFactory : AutofacViewModelsGtkPageFactory
	{
		public AutofacViewModelsTdiPageFactory(ILifetimeScope scope) : base(scope)
		{
		}
	}

	/// <summary>Resolves each old-style tab in a new child scope; the scope's unit-of-work factory becomes the tabs' UnitOfWorkFactory.</summary>
	public class AutofacTdiPageFactory : ITdiPageFactory
	{
		readonly ILifetimeScope scope;

		public AutofacTdiPageFactory(ILifetimeScope scope)
		{
			this.scope = scope;
		}

		public TdiTabPage CreateTdiPageTypedArgs<TTab>(Type[] ctorTypes, object[] ctorValues) where TTab : ITdiTab
		{
			var pageScope = PageScope.Begin<TTab>(scope);
			if(pageScope.TryResolve(out IUnitOfWorkFactory unitOfWorkFactory))
				TdiTabBase.UnitOfWorkFactory = unitOfWorkFactory;
			var page = new TdiTabPage(pageScope.Resolve<TTab>(PageScope.Parameters(ctorTypes, ctorValues)));
			page.PageClosed += (sender, e) => pageScope.Dispose();
			return page;
		}
	}

	static class PageScope
	{
		internal static ILifetimeScope Begin<T>(ILifetimeScope parent)
			=> parent.BeginLifetimeScope(builder => {
				if(!parent.IsRegistered<T>())
					builder.RegisterType<T>();
			});

		internal static Parameter[] Parameters(Type[] ctorTypes, object[] ctorValues)
			=> ctorTypes.Select((type, i) => (Parameter)new TypedParameter(type, ctorValues[i])).ToArray();
	}
}
