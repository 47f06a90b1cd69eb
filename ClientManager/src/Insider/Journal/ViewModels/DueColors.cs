/*
 * Maps a due date to red if past, orange within 30 days, otherwise null.
 */
using System;

namespace Insider.Journal.ViewModels
{
	public static class DueColors
	{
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
