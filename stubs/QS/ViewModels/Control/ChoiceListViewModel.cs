// Stand-in for the QS framework's check-list view model (no registry serves it).
using System.Collections.Generic;
using System.Linq;
using QS.DomainModel.Entity;

namespace QS.ViewModels.Control
{
	public interface IChoiceListViewModel
	{
		IList<ChoiceItem> Items { get; }
	}

	public class ChoiceItem : PropertyChangedBase
	{
		public string Title { get; }
		public object Value { get; }

		public ChoiceItem(string title, object value, bool selected)
		{
			Title = title;
			Value = value;
			this.selected = selected;
		}

		bool selected;
		public virtual bool Selected {
			get => selected;
			set => SetField(ref selected, value, () => Selected);
		}
	}

	public class ChoiceListViewModel : IChoiceListViewModel
	{
		public IList<ChoiceItem> Items { get; }

		public ChoiceListViewModel(IEnumerable<ChoiceItem> items)
		{
			Items = items.ToList();
		}
	}
}
