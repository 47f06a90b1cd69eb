// Stand-in for the QS framework's date range picker widget (no registry serves it).
using System;
using System.ComponentModel;
using Gamma.Binding;
using Gtk;

namespace QS.Widgets.GtkUI
{
	public class DateRangePicker : HBox, INotifyPropertyChanged
	{
		readonly DatePicker start = new DatePicker { AutoSeparation = true };
		readonly DatePicker end = new DatePicker { AutoSeparation = true };

		public event PropertyChangedEventHandler PropertyChanged;
		public BindingController<DateRangePicker> Binding { get; }

		public DateRangePicker()
		{
			Binding = new BindingController<DateRangePicker>(this);
			Spacing = 3;
			PackStart(new Label("с"), false, false, 0);
			PackStart(start, true, true, 0);
			PackStart(new Label("по"), false, false, 0);
			PackStart(end, true, true, 0);
			ShowAll();
			start.PropertyChanged += (sender, e) => Relay(e, nameof(StartDateOrNull));
			end.PropertyChanged += (sender, e) => Relay(e, nameof(EndDateOrNull));
		}

		void Relay(PropertyChangedEventArgs e, string name)
		{
			if(e.PropertyName == nameof(DatePicker.DateOrNull))
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}

		public DateTime? StartDateOrNull {
			get => start.DateOrNull;
			set => start.DateOrNull = value;
		}

		public DateTime? EndDateOrNull {
			get => end.DateOrNull;
			set => end.DateOrNull = value;
		}

		public DateTime StartDate {
			get => start.Date;
			set => start.Date = value;
		}

		public DateTime EndDate {
			get => end.Date;
			set => end.Date = value;
		}
	}
}
