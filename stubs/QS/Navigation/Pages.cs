// Stand-in for the QS framework's navigation pages and page hashes (no registry serves it).
using System;
using System.Collections.Generic;
using QS.DomainModel.UoW;
using QS.Tdi;
using QS.ViewModels.Dialog;

namespace QS.Navigation
{
	public abstract class PageBase
	{
		internal readonly List<PageBase> SlavePages = new List<PageBase>();

		public string PageHash { get; }
		public event EventHandler PageClosed;

		protected PageBase(string hash)
		{
			PageHash = hash;
		}

		internal void OnClosed() => PageClosed?.Invoke(this, EventArgs.Empty);
	}

	public class Page<TViewModel> : PageBase, IPage<TViewModel> where TViewModel : DialogViewModelBase
	{
		public TViewModel ViewModel { get; }
		DialogViewModelBase IPage.ViewModel => ViewModel;
		public string Title => ViewModel.Title;

		public Page(TViewModel viewModel, string hash) : base(hash)
		{
			ViewModel = viewModel;
		}
	}

	/// <summary>A page holding an old-style tab instead of a view model.</summary>
	public class TdiTabPage : PageBase, IPage
	{
		public ITdiTab TdiTab { get; }
		DialogViewModelBase IPage.ViewModel => null;
		public string Title => TdiTab.TabName;

		public TdiTabPage(ITdiTab tab, string hash) : base(hash)
		{
			TdiTab = tab;
		}
	}

	/// <summary>The tab that shows a view-model page in a TdiNotebook.</summary>
	class ViewModelTdiTab : ITdiDialog
	{
		readonly IPage page;
		string tabName;

		public ViewModelTdiTab(IPage page)
		{
			this.page = page;
			tabName = page.Title;
			page.ViewModel.PropertyChanged += (sender, e) => {
				if(e.PropertyName == nameof(DialogViewModelBase.Title))
					TabName = page.Title;
			};
		}

		public string TabName {
			get => tabName;
			set {
				tabName = value;
				TabNameChanged?.Invoke(this, new TdiTabNameChangedEventArgs(value));
			}
		}

		public event EventHandler<TdiTabNameChangedEventArgs> TabNameChanged;
		public event EventHandler CloseTab;
		public bool CompareHashName(string hashName) => page.PageHash != null && page.PageHash == hashName;
		public bool HasChanges => page.ViewModel is IAskSaveOnCloseViewModel dialog && dialog.HasChanges;
		public bool Save() => ((IAskSaveOnCloseViewModel)page.ViewModel).Save();
	}

	public interface IPageHashGenerator
	{
		/// <summary>Null when the page must not be matched with an open one.</summary>
		string GetHash(Type viewModelType, object[] ctorValues);
	}

	/// <summary>The view-model class name, plus the id of an opened entity; a new entity or any other argument gives no hash.</summary>
	public class ClassNamesHashGenerator : IPageHashGenerator
	{
		public string GetHash(Type viewModelType, object[] ctorValues)
		{
			var hash = viewModelType.FullName;
			foreach(var value in ctorValues) {
				if(!(value is IEntityUoWBuilder builder) || builder.IsNewEntity)
					return null;
				hash += "#" + builder.EntityOpenId;
			}
			return hash;
		}
	}
}
