// Stand-in for the QS framework's progress bar widget (no registry serves it).
using System;
using Gtk;
using QS.Dialog;

namespace QS.Widgets
{
	public class ProgressWidget : ProgressBar, IProgressBarDisplayable
	{
		double min, max, value;

		public void Start(double maxValue = 1, double minValue = 0, string text = null)
		{
			min = minValue;
			max = maxValue;
			value = minValue;
			ShowProgress(0, text);
		}

		public void Add(double addValue = 1, string text = null)
		{
			value += addValue;
			ShowProgress(max > min ? Math.Min(1, Math.Max(0, (value - min) / (max - min))) : 0, text);
		}

		public void Update(string text) => ShowProgress(Fraction, text);

		public void Close() => ShowProgress(0, null);

		void ShowProgress(double fraction, string text)
		{
			Fraction = fraction;
			Text = text ?? String.Empty;
			while(Application.EventsPending())
				Application.RunIteration();
		}
	}
}
