// Stand-in for the QS framework's validated entry widget (no registry serves it).
using System.Linq;
using System.Text.RegularExpressions;
using Gamma.GtkWidgets;
using Gtk;

namespace QS.Widgets
{
	public enum ValidationType
	{
		email,
		multiemail
	}

	public class ValidatedEntry : yEntry
	{
		static readonly Regex emailRegex = new Regex(@"^[^@\s,;]+@[^@\s,;]+\.[^@\s,;]+$");

		ValidationType validationMode;
		public ValidationType ValidationMode {
			get => validationMode;
			set { validationMode = value; MarkValidity(); }
		}

		protected override void OnChanged()
		{
			base.OnChanged();
			MarkValidity();
		}

		void MarkValidity()
		{
			if(IsValid())
				ModifyText(StateType.Normal);
			else
				ModifyText(StateType.Normal, new Gdk.Color(255, 0, 0));
		}

		bool IsValid()
		{
			if(string.IsNullOrWhiteSpace(Text))
				return true;
			switch(ValidationMode) {
				case ValidationType.multiemail:
					return Text.Split(new[] { ',', ';', ' ' }, System.StringSplitOptions.RemoveEmptyEntries).All(emailRegex.IsMatch);
				default:
					return emailRegex.IsMatch(Text.Trim());
			}
		}
	}
}
