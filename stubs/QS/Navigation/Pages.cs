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

		public event EventHandler PageClosed;

		internal void OnClosed() => PageClosed?.Invoke(this, EventArgs.Empty);
	}

	public class Page<TViewModel> : PageBase, IPage<TViewModel> where TViewModel : DialogViewModelBase
	{
		public TViewModel ViewModel { get; }
		DialogViewModelBase IPage.ViewModel => ViewModel;

		public Page(TViewModel viewModel)
		{
			ViewModel = viewModel;
		}
	}

	/// <summary>A page holding an old-style tab instead of a view model.</summary>
	public class TdiTabPage : PageBase, IPage
	{
		public ITdiTab TdiTab { get; }
		DialogViewModelBase IPage.ViewModel => null;

		public TdiTabPage(ITdiTab tab)
		{
			TdiTab = tab;
		}
	}

	/// <summary>The tab that shows a view-model page in a TdiNotebook.</summary>
	class ViewModelTdiTab : ITdiDialog
	{
		readonly DialogViewModelBase viewModel;
		readonly string hash;
		string tabName;

		public ViewModelTdiTab(DialogViewModelBase viewModel, string hash)
		{
			this.viewModel = viewModel;
			this.hash = hash;
			tabName = viewModel.Title;
			viewModel.PropertyChanged += (sender, e) => {
				if(e.PropertyName == nameof(DialogViewModelBase.Title))
					TabName = viewModel.Title;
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
		public bool CompareHashName(string hashName) => hash == hashName;
		public bool HasChanges => viewModel is IAskSaveOnCloseViewModel dialog && dialog.HasChanges;
		public bool Save() => ((IAskSaveOnCloseViewModel)viewModel).Save();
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
