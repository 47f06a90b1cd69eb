// Stand-in for the QS framework's phone entry widget and phone formats (no registry serves it).
using System;
using System.ComponentModel;
using System.Linq;
using Gamma.Binding;
using Gtk;
using QS.Utilities.Numeric;

namespace QS.Utilities.Numeric
{
	public enum PhoneFormat
	{
		RussiaOnlyHyphenated
	}
}

namespace QS.Widgets.GtkUI
{
	public class PhoneEntry : Entry, INotifyPropertyChanged
	{
		bool formatting;

		public event PropertyChangedEventHandler PropertyChanged;
		public BindingController<PhoneEntry> Binding { get; }

		public PhoneEntry()
		{
			Binding = new BindingController<PhoneEntry>(this);
		}

		/// <summary>
		/// This stub never reads PhoneFormat: Format always builds the +7-XXX-XXX-XX-XX layout. The
		/// QS entry formats by the chosen PhoneFormat.
		/// </summary>
		public PhoneFormat PhoneFormat { get; set; }

		protected override void OnChanged()
		{
			base.OnChanged();
			if(formatting)
				return;
			var formatted = Format(Text);
			if(formatted != Text) {
				formatting = true;
				Text = formatted;
				formatting = false;
				GLib.Idle.Add(() => {
					Position = -1;
					return false;
				});
			}
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Text)));
		}

		string Format(string text)
		{
			var digits = new string(text.Where(char.IsDigit).ToArray());
			if(text.StartsWith("+7") || (digits.Length == 11 && (digits[0] == '7' || digits[0] == '8')))
				digits = digits.Substring(1);
			if(digits.Length == 0)
				return String.Empty;
			if(digits.Length > 10)
				digits = digits.Substring(0, 10);
			var result = "+7-" + digits.Substring(0, Math.Min(3, digits.Length));
			for(int start = 3, length = 3; start < digits.Length; start += length, length = 2)
				result += "-" + digits.Substring(start, Math.Min(length, digits.Length - start));
			return result;
		}
	}
}
