// Stand-in for the workwear program's list of paid features (no registry serves it).
using System;
using System.ComponentModel.DataAnnotations;

namespace Workwear.Tools.Features
{
	[Flags]
	public enum PaidFeatures : uint
	{
		[Display(Name = "Нет")]
		NONE = 0,
		[Display(Name = "Складской учёт")]
		Warehouses = 1,
		[Display(Name = "Личный кабинет сотрудника")]
		EmployeeLk = 2,
		[Display(Name = "Штрихкоды")]
		Barcodes = 4,
		[Display(Name = "Постаматы")]
		Postomats = 8,
	}
}
