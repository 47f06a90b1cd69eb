// Stand-in for the QS framework's journal search view (no registry serves it).
using QS.Journal.Search;
using QS.Views;

namespace QS.Journal.Views
{
	public class OneEntrySearchView : ViewBase<SearchViewModel>
	{
		public OneEntrySearchView(SearchViewModel viewModel) : base(viewModel)
		{
			var entry = new Gtk.Entry { Text = viewModel.SearchText ?? string.Empty };
			entry.Changed += (sender, e) => ViewModel.SearchText = entry.Text;
			var buttonClear = new Gtk.Button(new Gtk.Image(Gtk.Stock.Clear, Gtk.IconSize.Menu)) { TooltipText = "Очистить поиск" };
			buttonClear.Clicked += (sender, e) => entry.Text = string.Empty;
			var box = new Gtk.HBox(false, 6);
			box.PackStart(new Gtk.Label("Поиск:"), false, false, 0);
			box.PackStart(entry, true, true, 0);
			box.PackStart(buttonClear, false, false, 0);
			Add(box);
			ShowAll();
		}
	}
}
