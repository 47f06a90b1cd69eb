/*
 * Workflow states of a BugReport, with the user-facing labels in Display. Members have no explicit
 * values, so the first, New, is the zero value that a fresh report's Status holds.
 */
using System.ComponentModel.DataAnnotations;

namespace BRAVEBEX.Inside.Domain.Bug
{
	public enum BugStatus
	{
		[Display (Name = "Новый")]
		New,
		[Display (Name = "В работе")]
		InWork,
		[Display (Name = "Требуется уточнение")]
		NeedInfo,
		[Display (Name = "Отменен")]
		Rejected,
		[Display (Name = "Известная")]
		Known,
		[Display (Name = "Отложен")]
		Later,
		[Display (Name = "Не воспроизвели")]
		Unreproducable,
		[Display (Name = "Устаревшая версия")]
		EndOfLife,
		[Display (Name = "Исправлено")]
		Done
	}
}
