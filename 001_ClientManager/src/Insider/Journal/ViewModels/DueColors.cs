using System;

namespace Insider.Journal.ViewModels
{
	public static class DueColors
	{
		/// <summary>Red once the date has passed, orange within a month of it, otherwise the default colour.</summary>
		public static string ByDate(DateTime? date)
		{
			if(date == null)
				return null;
			if(date.Value.Date < DateTime.Today)
				return "red";
			return date.Value.Date <= DateTime.Today.AddDays(30) ? "orange" : null;
		}
	}
}
