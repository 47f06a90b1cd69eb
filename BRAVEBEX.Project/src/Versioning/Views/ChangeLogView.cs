/*
 * Shows the change log read-only. Build creates a word-wrapped, non-editable text view inside a
 * scrolled window. The constructor then fills it with the view model's text, which must come after
 * Build creates the widget.
 */
using Gtk;
using QS.Views.Dialog;
using BRAVEBEX.Project.Versioning.ViewModels;

namespace BRAVEBEX.Project.Versioning.Views
{
	public class ChangeLogView : DialogViewBase<ChangeLogViewModel>
	{
		TextView textviewLog;

		public ChangeLogView(ChangeLogViewModel viewModel) : base(viewModel)
		{
			Build();
			textviewLog.Buffer.Text = ViewModel.Text;
		}

		void Build()
		{
			textviewLog = new TextView {
				Name = "textviewLog",
				Editable = false,
				CursorVisible = false,
				WrapMode = WrapMode.Word,
				LeftMargin = 6,
			};
			var scrolled = new ScrolledWindow { ShadowType = ShadowType.In };
			scrolled.Add(textviewLog);
			Add(scrolled);
			ShowAll();
		}
	}
}
