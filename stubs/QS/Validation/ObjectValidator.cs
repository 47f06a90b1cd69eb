// Stand-in for the QS framework's data-annotations validator and its GTK results view (no registry serves it).
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace QS.Validation
{
	public interface IValidationViewFactory
	{
		void ShowValidationResults(IList<ValidationResult> results);
	}

	public class ObjectValidator : IValidator
	{
		readonly IValidationViewFactory viewFactory;

		public ObjectValidator(IValidationViewFactory viewFactory)
		{
			this.viewFactory = viewFactory;
		}

		public bool Validate(IEnumerable<ValidationRequest> requests)
		{
			var results = new List<ValidationResult>();
			foreach(var request in requests)
				Validator.TryValidateObject(request.Entity, request.Context, results, true);
			if(results.Any())
				viewFactory.ShowValidationResults(results);
			return !results.Any();
		}
	}

	public class GtkValidationViewFactory : IValidationViewFactory
	{
		public void ShowValidationResults(IList<ValidationResult> results)
		{
			var dialog = new Gtk.Dialog("Проверка данных", Dialog.GtkUI.GtkMessageDialogsInteractive.ActiveWindow(), Gtk.DialogFlags.Modal | Gtk.DialogFlags.DestroyWithParent, Gtk.Stock.Ok, Gtk.ResponseType.Ok) {
				BorderWidth = 6,
			};
			var header = new Gtk.Label("Данные не сохранены, исправьте ошибки:") { Xalign = 0 };
			var list = new Gtk.Label(string.Join("\n", results.Select(r => "• " + r.ErrorMessage))) { Xalign = 0, Wrap = true, Selectable = true };
			dialog.VBox.Spacing = 6;
			dialog.VBox.PackStart(new Gtk.Image(Gtk.Stock.DialogWarning, Gtk.IconSize.Dialog), false, false, 0);
			dialog.VBox.PackStart(header, false, false, 0);
			dialog.VBox.PackStart(list, true, true, 0);
			dialog.ShowAll();
			dialog.Run();
			dialog.Destroy();
		}
	}
}
