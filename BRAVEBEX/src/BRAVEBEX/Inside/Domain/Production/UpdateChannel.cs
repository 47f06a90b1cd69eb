/*
 * Release channels, each with a full and a short label for display.
 */
using System.ComponentModel.DataAnnotations;

namespace BRAVEBEX.Inside.Domain.Production
{
	public enum UpdateChannel
	{
		[Display (Name = "Текущий", ShortName = "Тек.")]
		Current,
		[Display (Name = "Стабильный", ShortName = "Стаб.")]
		Stable

	}
}
