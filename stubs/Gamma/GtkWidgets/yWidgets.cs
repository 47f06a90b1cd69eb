// Stand-in for the Gamma bindable GTK# widgets.
using System.ComponentModel;
using System.Windows.Input;
using Gamma.Binding;
using Gtk;

namespace Gamma.GtkWidgets
{
	public class yLabel : Label
	{
		public BindingController<yLabel> Binding { get; }

		public yLabel()
		{
			Binding = new BindingController<yLabel>(this);
		}
	}

	public class yEntry : Entry, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;
		public BindingController<yEntry> Binding { get; }
		string textColor;

		public yEntry()
		{
			Binding = new BindingController<yEntry>(this);
		}

		public string TextColor {
			get => textColor;
			set {
				textColor = value;
				var color = new Gdk.Color();
				if(!string.IsNullOrEmpty(value) && Gdk.Color.Parse(value, ref color))
					ModifyText(StateType.Normal, color);
				else
					ModifyText(StateType.Normal);
			}
		}

		protected override void OnChanged()
		{
			base.OnChanged();
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Text)));
		}
	}

	public class yTextView : TextView, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;
		public BindingController<yTextView> Binding { get; }

		public yTextView()
		{
			Binding = new BindingController<yTextView>(this);
			Buffer.Changed += (sender, e) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Buffer.Text"));
		}
	}

	public class yButton : Button
	{
		public BindingController<yButton> Binding { get; }

		public yButton()
		{
			Binding = new BindingController<yButton>(this);
		}

		public void BindCommand(ICommand command)
		{
			Sensitive = command.CanExecute(null);
			command.CanExecuteChanged += (sender, e) => Sensitive = command.CanExecute(null);
			Clicked += (sender, e) => command.Execute(null);
		}
	}

	public class yCheckButton : CheckButton, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;
		public BindingController<yCheckButton> Binding { get; }

		public yCheckButton()
		{
			Binding = new BindingController<yCheckButton>(this);
		}

		protected override void OnToggled()
		{
			base.OnToggled();
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Active)));
		}
	}

	public class yRadioButton : RadioButton
	{
		public yRadioButton(string label) : base(label)
		{
		}
	}

	public class ySpinButton : SpinButton, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;
		public BindingController<ySpinButton> Binding { get; }

		public ySpinButton(double min, double max, double step) : base(min, max, step)
		{
			Binding = new BindingController<ySpinButton>(this);
		}

		public new int ValueAsInt {
			get => base.ValueAsInt;
			set => Value = value;
		}

		public decimal ValueAsDecimal {
			get => (decimal)Value;
			set => Value = (double)value;
		}

		protected override void OnValueChanged()
		{
			base.OnValueChanged();
			foreach(var name in new[] { nameof(Value), nameof(ValueAsInt) })
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
		}
	}

	public class yHBox : HBox
	{
		public BindingController<yHBox> Binding { get; }

		public yHBox()
		{
			Binding = new BindingController<yHBox>(this);
		}
	}

	public class yVBox : VBox
	{
	}

	public class yTable : Table
	{
		public yTable() : base(1, 1, false)
		{
		}
	}

	public class yNotebook : Notebook
	{
	}
}
