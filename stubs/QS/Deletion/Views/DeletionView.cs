// Stand-in for the QS framework's deletion dialog (no registry serves it).
using QS.Deletion.ViewModels;
using QS.Views;

namespace QS.Deletion.Views
{
	public class DeletionView : ViewBase<DeletionViewModel>
	{
		public DeletionView(DeletionViewModel viewModel) : base(viewModel)
		{
			var store = new Gtk.ListStore(typeof(string), typeof(string));
			foreach(var operation in viewModel.Operations)
				store.AppendValues(operation.Kind == DeleteOperationKind.Delete ? "Удалить" : "Очистить ссылку", operation.Title);
			var tree = new Gtk.TreeView(store);
			tree.AppendColumn("Действие", new Gtk.CellRendererText(), "text", 0);
			tree.AppendColumn("Объект", new Gtk.CellRendererText(), "text", 1);
			var scrolled = new Gtk.ScrolledWindow { ShadowType = Gtk.ShadowType.In };
			scrolled.Add(tree);

			var buttonDelete = new Gtk.Button("Удалить") { Image = new Gtk.Image(Gtk.Stock.Delete, Gtk.IconSize.Button) };
			buttonDelete.Clicked += (sender, e) => viewModel.Delete();
			var buttonCancel = new Gtk.Button("Отмена") { Image = new Gtk.Image(Gtk.Stock.Cancel, Gtk.IconSize.Button) };
			buttonCancel.Clicked += (sender, e) => viewModel.Cancel();
			var buttons = new Gtk.HBox(false, 6);
			buttons.PackEnd(buttonDelete, false, false, 0);
			buttons.PackEnd(buttonCancel, false, false, 0);

			var box = new Gtk.VBox(false, 6) { BorderWidth = 6 };
			box.PackStart(new Gtk.Label("Будут выполнены следующие действия:") { Xalign = 0 }, false, false, 0);
			box.PackStart(scrolled, true, true, 0);
			box.PackStart(buttons, false, false, 0);
			Add(box);
			ShowAll();
		}
	}
}
