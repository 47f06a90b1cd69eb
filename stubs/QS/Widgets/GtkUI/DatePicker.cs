// Stand-in for the QS framework's date picker widget (no registry serves it).
using System;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;
using Gamma.Binding;
using Gtk;

namespace QS.Widgets.GtkUI
{
	public class DatePicker : HBox, INotifyPropertyChanged
	{
		readonly Entry entry = new Entry { WidthChars = 16 };
		readonly Button buttonCalendar = new Button(new Image(Stock.Index, IconSize.Menu)) { TooltipText = "Выбрать дату" };
		readonly Button buttonClear = new Button(new Image(Stock.Clear, IconSize.Menu)) { TooltipText = "Очистить дату" };
		bool updating;
		int lastLength;

		public event PropertyChangedEventHandler PropertyChanged;
		public BindingController<DatePicker> Binding { get; }

		public DatePicker()
		{
			Binding = new BindingController<DatePicker>(this);
			PackStart(entry, true, true, 0);
			PackStart(buttonCalendar, false, false, 0);
			PackStart(buttonClear, false, false, 0);
			entry.Changed += OnEntryChanged;
			entry.FocusOutEvent += (o, args) => ShowDate();
			buttonCalendar.Clicked += OnCalendarClicked;
			buttonClear.Clicked += (sender, e) => DateOrNull = null;
			ShowAll();
			buttonCalendar.NoShowAll = buttonClear.NoShowAll = true;
		}

		DateTime? dateOrNull;
		public DateTime? DateOrNull {
			get => dateOrNull;
			set {
				if(dateOrNull == value)
					return;
				dateOrNull = value;
				ShowDate();
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(DateOrNull)));
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Date)));
			}
		}

		public DateTime Date {
			get => DateOrNull ?? default;
			set => DateOrNull = value == default ? (DateTime?)null : value;
		}

		bool withTime;
		public bool WithTime {
			get => withTime;
			set { withTime = value; ShowDate(); }
		}

		public bool HideCalendarButton {
			get => !buttonCalendar.Visible;
			set => buttonCalendar.Visible = !value;
		}

		public bool HideButtonClearDate {
			get => !buttonClear.Visible;
			set => buttonClear.Visible = !value;
		}

		public bool IsEditable {
			get => entry.IsEditable;
			set {
				entry.IsEditable = value;
				buttonCalendar.Sensitive = buttonClear.Sensitive = value;
			}
		}

		public bool AutoSeparation { get; set; }

		string Format => WithTime ? "dd.MM.yyyy HH:mm" : "dd.MM.yyyy";

		void ShowDate()
		{
			if(updating)
				return;
			updating = true;
			entry.Text = DateOrNull?.ToString(Format) ?? String.Empty;
			lastLength = entry.Text.Length;
			updating = false;
		}

		void OnEntryChanged(object sender, EventArgs e)
		{
			if(updating)
				return;
			var text = entry.Text;
			var grown = text.Length > lastLength;
			lastLength = text.Length;
			if(AutoSeparation && grown) {
				var separated = Regex.IsMatch(text, @"^\d{2}(\.\d{2})?$") ? text + "."
					: Regex.IsMatch(text, @"^\d{2}(\.\d{2})?\.\.$") ? text.Remove(text.Length - 1)
					: Regex.IsMatch(text, @"^\d{8}$") ? text.Insert(4, ".").Insert(2, ".") : null;
				if(separated != null) {
					GLib.Idle.Add(() => {
						entry.Text = separated;
						entry.Position = -1;
						return false;
					});
					return;
				}
			}
			updating = true;
			if(text.Trim().Length == 0)
				DateOrNull = null;
			else if(DateTime.TryParseExact(text.Trim(), new[] { "d.M.yyyy", "d.M.yyyy H:mm" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
				DateOrNull = WithTime ? date : date.Date;
			updating = false;
		}

		void OnCalendarClicked(object sender, EventArgs e)
		{
			var dialog = new Gtk.Dialog("Выберите дату", Toplevel as Window, DialogFlags.Modal | DialogFlags.DestroyWithParent,
				Stock.Cancel, ResponseType.Cancel, Stock.Ok, ResponseType.Ok);
			var calendar = new Gtk.Calendar();
			if(DateOrNull.HasValue)
				calendar.Date = DateOrNull.Value;
			calendar.DaySelectedDoubleClick += (s, args) => dialog.Respond(ResponseType.Ok);
			dialog.VBox.Add(calendar);
			dialog.ShowAll();
			if(dialog.Run() == (int)ResponseType.Ok)
				DateOrNull = calendar.Date.Date + (DateOrNull?.TimeOfDay ?? TimeSpan.Zero);
			dialog.Destroy();
		}
	}
}
