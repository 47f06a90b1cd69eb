// Stand-in for the QS framework's journal contracts (no registry serves it).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using QS.Journal.Search;
using QS.Navigation;
using QS.ViewModels;

namespace QS.Journal
{
	public interface IJournalViewModel : INotifyPropertyChanged
	{
		IList Items { get; }
		SearchViewModel Search { get; }
		ViewModelBase JournalFilter { get; }
		IList<JournalAction> Actions { get; }
		JournalSelectionMode SelectionMode { get; set; }
		event EventHandler<JournalSelectedEventArgs> OnSelectResult;
		void Refresh();
		void RowActivated(object[] nodes);
		void Select(object[] nodes);
	}

	/// <summary>Marks a journal that lists entities of <typeparamref name="TEntity"/>, so entity entries can find it by type.</summary>
	public interface IEntityJournalViewModel<TEntity> : IJournalViewModel
	{
	}

	public class JournalAction
	{
		public string Title { get; }
		public Func<object[], bool> Sensitive { get; }
		public Action<object[]> Execute { get; }

		public JournalAction(string title, Func<object[], bool> sensitive, Action<object[]> execute)
		{
			Title = title;
			Sensitive = sensitive;
			Execute = execute;
		}
	}
}
