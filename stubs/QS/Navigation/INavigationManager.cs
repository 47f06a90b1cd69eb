// Stand-in for the QS framework's navigation contracts (no registry serves it).
using System;
using System.Collections.Generic;
using System.Linq;
using QS.ViewModels.Dialog;

namespace QS.Navigation
{
	[Flags]
	public enum OpenPageOptions
	{
		None = 0,
		AsSlave = 1,
	}

	public enum CloseSource
	{
		Self,
		Save,
		Cancel,
	}

	public interface IPage
	{
		DialogViewModelBase ViewModel { get; }
		event EventHandler PageClosed;
	}

	public interface IPage<out TViewModel> : IPage where TViewModel : DialogViewModelBase
	{
		new TViewModel ViewModel { get; }
	}

	public interface INavigationManager
	{
		IPage<TViewModel> OpenViewModel<TViewModel>(DialogViewModelBase master, OpenPageOptions options = OpenPageOptions.None)
			where TViewModel : DialogViewModelBase;
		IPage<TViewModel> OpenViewModel<TViewModel, TCtorArg1>(DialogViewModelBase master, TCtorArg1 arg1, OpenPageOptions options = OpenPageOptions.None)
			where TViewModel : DialogViewModelBase;
		IPage FindPage(DialogViewModelBase viewModel);
		bool AskClosePage(IPage page);
		void ForceClosePage(IPage page);
	}

	public enum JournalSelectionMode
	{
		None,
		Single,
		Multiple,
	}

	public class JournalSelectedEventArgs : EventArgs
	{
		public object[] SelectedObjects { get; }

		public JournalSelectedEventArgs(object[] selectedObjects)
		{
			SelectedObjects = selectedObjects;
		}
	}

	public static class SelectedObjectsExtensions
	{
		public static IEnumerable<int> GetIds(this IEnumerable<object> nodes)
			=> nodes.Select(n => (int)n.GetType().GetProperty("Id").GetValue(n));
	}
}
