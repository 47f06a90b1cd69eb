// Stand-in for the QS framework's start-up progress and timing helper (no registry serves it).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using NLog;
using QS.Dialog;

namespace QS.Utilities.Debug
{
	/// <summary>
	/// Moves the bar one step per StartGroup/CheckPoint and logs the time each step took. Groups nest:
	/// EndGroup closes the innermost one, End closes all and the bar.
	/// </summary>
	public class ProgressPerformanceHelper
	{
		readonly IProgressBarDisplayable progressBar;
		readonly Logger logger;
		readonly bool showStepText;
		readonly Stopwatch total = Stopwatch.StartNew();
		readonly Stack<(string Name, TimeSpan Start)> groups = new Stack<(string Name, TimeSpan Start)>();
		TimeSpan lastPoint;
		string step;

		public TimeSpan TotalTime => total.Elapsed;

		public ProgressPerformanceHelper(IProgressBarDisplayable progressBar, int steps, string title, Logger logger, bool showStepText)
		{
			this.progressBar = progressBar;
			this.logger = logger;
			this.showStepText = showStepText;
			progressBar.Start(steps, 0, title);
			logger.Info(title);
		}

		public void StartGroup(string name)
		{
			FinishStep();
			groups.Push((name, total.Elapsed));
			progressBar.Add(1, showStepText ? name : null);
		}

		public void CheckPoint(string name)
		{
			FinishStep();
			step = name;
			progressBar.Add(1, showStepText ? name : null);
		}

		public void EndGroup()
		{
			FinishStep();
			var group = groups.Pop();
			logger.Debug($"{Indent}{group.Name}: {(total.Elapsed - group.Start).TotalSeconds:F3} с");
		}

		public void End(string text)
		{
			FinishStep();
			while(groups.Count > 0)
				EndGroup();
			progressBar.Update(text);
			logger.Info($"{text}: {TotalTime.TotalSeconds:F3} с");
			progressBar.Close();
		}

		string Indent => new string(' ', groups.Count * 2);

		void FinishStep()
		{
			if(step != null)
				logger.Debug($"{Indent}{step}: {(total.Elapsed - lastPoint).TotalSeconds:F3} с");
			step = null;
			lastPoint = total.Elapsed;
		}
	}
}
