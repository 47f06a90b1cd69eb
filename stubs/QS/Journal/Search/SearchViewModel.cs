// Stand-in for the QS framework's journal search (no registry serves it).
using System;
using QS.ViewModels;

namespace QS.Journal.Search
{
	public class SearchViewModel : ViewModelBase
	{
		public event EventHandler OnSearch;

		string searchText;
		public virtual string SearchText {
			get => searchText;
			set {
				if(SetField(ref searchText, value, () => SearchText))
					OnSearch?.Invoke(this, EventArgs.Empty);
			}
		}

		public string[] SearchValues => (SearchText ?? String.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
	}
}
