// Stand-in for the QS framework's navigation managers (no registry serves it).
using System;
using System.Collections.Generic;
using System.Linq;
using QS.Dialog;
using QS.Tdi;
using QS.Tdi.Gtk;
using QS.ViewModels.Dialog;
using QS.Views.Resolve;

namespace QS.Navigation
{
	public abstract class NavigationManagerBase : INavigationManager
	{
		protected readonly IViewModelsPageFactory viewModelsFactory;
		protected readonly List<PageBase> pages = new List<PageBase>();

		protected NavigationManagerBase(IViewModelsPageFactory viewModelsFactory)
		{
			this.viewModelsFactory = viewModelsFactory;
		}

		public IPage<TViewModel> OpenViewModel<TViewModel>(DialogViewModelBase master, OpenPageOptions options = OpenPageOptions.None)
			where TViewModel : DialogViewModelBase
			=> OpenViewModelTypedArgs<TViewModel>(master, options, Type.EmptyTypes, new object[0]);

		/// <summary>Passes <paramref name="arg1"/> to the view model's constructor as a TypedParameter of TCtorArg1.</summary>
		public IPage<TViewModel> OpenViewModel<TViewModel, TCtorArg1>(DialogViewModelBase master, TCtorArg1 arg1, OpenPageOptions options = OpenPageOptions.None)
			where TViewModel : DialogViewModelBase
			=> OpenViewModelTypedArgs<TViewModel>(master, options, new[] { typeof(TCtorArg1) }, new object[] { arg1 });

		protected abstract IPage<TViewModel> OpenViewModelTypedArgs<TViewModel>(DialogViewModelBase master, OpenPageOptions options, Type[] ctorTypes, object[] ctorValues)
			where TViewModel : DialogViewModelBase;

		public IPage FindPage(DialogViewModelBase viewModel)
			=> viewModel == null ? null : pages.OfType<IPage>().FirstOrDefault(p => p.ViewModel == viewModel);

		public abstract bool AskClosePage(IPage page);
		public abstract void ForceClosePage(IPage page);

		protected void AddPage(PageBase page, PageBase masterPage, OpenPageOptions options)
		{
			pages.Add(page);
			if(masterPage != null && options.HasFlag(OpenPageOptions.AsSlave))
				masterPage.SlavePages.Add(page);
		}

		/// <summary>Called once a page's tab or window is gone: closes its slaves and releases the page.</summary>
		protected void OnPageClosed(PageBase page)
		{
			pages.Remove(page);
			foreach(var master in pages)
				master.SlavePages.Remove(page);
			foreach(var slave in page.SlavePages.ToList())
				ForceClosePage((IPage)slave);
			page.OnClosed();
		}
	}

	public interface ITdiCompatibilityNavigation : INavigationManager
	{
		IPage OpenTdiTab<TTab, TCtorArg1>(DialogViewModelBase master, TCtorArg1 arg1, OpenPageOptions options = OpenPageOptions.None) where TTab : ITdiTab;
	}

	/// <summary>Opens pages as tabs of one TdiNotebook; a page already open with the same hash is switched to instead.</summary>
	public class TdiNavigationManager : NavigationManagerBase, ITdiCompatibilityNavigation
	{
		readonly IPageHashGenerator hashGenerator;
		readonly ITdiPageFactory tdiPageFactory;
		readonly IGtkViewResolver viewResolver;
		readonly Dictionary<ITdiTab, PageBase> tabs = new Dictionary<ITdiTab, PageBase>();

		internal TdiNotebook TdiNotebook { get; }

		public TdiNavigationManager(TdiNotebook tdiNotebook, IViewModelsPageFactory viewModelsFactory, IInteractiveQuestion interactive,
			IPageHashGenerator hashGenerator, ITdiPageFactory tdiPageFactory, IGtkViewResolver viewResolver) : base(viewModelsFactory)
		{
			TdiNotebook = tdiNotebook;
			this.hashGenerator = hashGenerator;
			this.tdiPageFactory = tdiPageFactory;
			this.viewResolver = viewResolver;
			tdiNotebook.Interactive = interactive;
			tdiNotebook.TabClosed += tab => {
				if(tabs.TryGetValue(tab, out var page)) {
					tabs.Remove(tab);
					OnPageClosed(page);
				}
			};
		}

		protected override IPage<TViewModel> OpenViewModelTypedArgs<TViewModel>(DialogViewModelBase master, OpenPageOptions options, Type[] ctorTypes, object[] ctorValues)
		{
			var hash = UsesHash(options) ? hashGenerator.GetHash(typeof(TViewModel), ctorValues) : null;
			if(SwitchOnPage(hash) is IPage<TViewModel> openPage)
				return openPage;
			var page = viewModelsFactory.CreateViewModelTypedArgs<TViewModel>(this, ctorTypes, ctorValues);
			AddTab(page, new ViewModelTdiTab(page.ViewModel, hash), viewResolver.Resolve(page.ViewModel), (PageBase)FindPage(master), options);
			return page;
		}

		/// <summary>Opens an old-style tab whose constructor takes <paramref name="arg1"/>; the same tab type with the same argument is switched to.</summary>
		public IPage OpenTdiTab<TTab, TCtorArg1>(DialogViewModelBase master, TCtorArg1 arg1, OpenPageOptions options = OpenPageOptions.None) where TTab : ITdiTab
		{
			var hash = UsesHash(options) ? typeof(TTab).FullName + "#" + arg1 : null;
			if(SwitchOnPage(hash) is IPage openPage)
				return openPage;
			var page = tdiPageFactory.CreateTdiPageTypedArgs<TTab>(new[] { typeof(TCtorArg1) }, new object[] { arg1 });
			AddTab(page, page.TdiTab, null, (PageBase)FindPage(master), options);
			return page;
		}

		public override bool AskClosePage(IPage page)
		{
			var tab = TabOf(page);
			return tab == null || TdiNotebook.AskToCloseTab(tab);
		}

		public override void ForceClosePage(IPage page)
		{
			var tab = TabOf(page);
			if(tab != null)
				TdiNotebook.ForceCloseTab(tab);
		}

		static bool UsesHash(OpenPageOptions options) => !options.HasFlag(OpenPageOptions.AsSlave);

		ITdiTab TabOf(IPage page) => tabs.FirstOrDefault(x => x.Value == page).Key;

		PageBase SwitchOnPage(string hash)
		{
			var tab = hash == null ? null : tabs.Keys.FirstOrDefault(t => t.CompareHashName(hash));
			if(tab == null)
				return null;
			TdiNotebook.SwitchOnTab(tab);
			return tabs[tab];
		}

		void AddTab(PageBase page, ITdiTab tab, global::Gtk.Widget view, PageBase masterPage, OpenPageOptions options)
		{
			AddPage(page, masterPage, options);
			tabs.Add(tab, page);
			TdiNotebook.AddTab(tab, view, masterPage == null ? null : TabOf((IPage)masterPage));
		}
	}

	/// <summary>Registered for the start-up container only: every page opens through the main window's TdiNavigationManager, which replaces it in the application container.</summary>
	public class GtkWindowsNavigationManager : NavigationManagerBase
	{
		public GtkWindowsNavigationManager(IViewModelsPageFactory viewModelsFactory) : base(viewModelsFactory)
		{
		}

		/// <summary>
		/// In this stub every call throws NotSupportedException, unlike the QS framework's
		/// GtkWindowsNavigationManager, which opens each page in its own GTK window.
		/// </summary>
		protected override IPage<TViewModel> OpenViewModelTypedArgs<TViewModel>(DialogViewModelBase master, OpenPageOptions options, Type[] ctorTypes, object[] ctorValues)
			=> throw new NotSupportedException();

		public override bool AskClosePage(IPage page) => throw new NotSupportedException();

		public override void ForceClosePage(IPage page) => throw new NotSupportedException();
	}

	public interface IApplicationQuitService
	{
		void Quit();
	}

	/// <summary>Quits the GTK main loop once every tab of the main notebook has agreed to close.</summary>
	public class GtkApplicationQuitService : IApplicationQuitService
	{
		readonly TdiNavigationManager navigation;

		public GtkApplicationQuitService(TdiNavigationManager navigation)
		{
			this.navigation = navigation;
		}

		public void Quit()
		{
			if(navigation.TdiNotebook.CloseAllTabs())
				global::Gtk.Application.Quit();
		}
	}
}
