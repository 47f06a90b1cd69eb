/*
 * Grades how a release affects the database: no change, an update needed, or a break in backward
 * compatibility, fixed at 0, 1 and 2.
 */
using System.ComponentModel.DataAnnotations;

namespace BRAVEBEX.Inside.Domain.Production
{
	public enum DbUpdateRequired
	{
		[Display(Name = "Отсутствует")]
		None = 0,
		[Display(Name = "Требует обновления")]
		Required = 1,
		[Display(Name = "Нарушает обратную совместимость")]
		BreakingChange = 2
	}
}
