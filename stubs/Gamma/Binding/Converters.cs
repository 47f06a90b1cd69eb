// Stand-in for the Gamma binding converters.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gamma.Binding.Converters
{
	public class IdToStringConverter : IValueConverter
	{
		public object Convert(object value, Type targetType) => value?.ToString() ?? "";

		public object ConvertBack(object value, Type targetType) => int.TryParse(value as string, out var id) ? id : 0;
	}

	public class GuidToStringConverter : IValueConverter
	{
		public object Convert(object value, Type targetType) => value is Guid guid ? guid.ToString() : "";

		public object ConvertBack(object value, Type targetType) => Guid.TryParse(value as string, out var guid) ? guid : (Guid?)null;
	}

	public class NullToZeroConverter : IValueConverter
	{
		public object Convert(object value, Type targetType) => ValueConvert.ChangeType(value ?? 0, targetType);

		public object ConvertBack(object value, Type targetType)
		{
			return System.Convert.ToDecimal(value) == 0 ? null : ValueConvert.ChangeType(value, targetType);
		}
	}

	public class NumbersTypeConverter : IValueConverter
	{
		public object Convert(object value, Type targetType) => ValueConvert.ChangeType(value, targetType);

		public object ConvertBack(object value, Type targetType) => ValueConvert.ChangeType(value, targetType);
	}

	public class EnumsListConverter<TEnum> : IValueConverter
	{
		public object Convert(object value, Type targetType) => (value as IEnumerable<TEnum>)?.Cast<Enum>().ToList();

		public object ConvertBack(object value, Type targetType) => (value as IEnumerable<Enum>)?.Cast<TEnum>().ToList() ?? new List<TEnum>();
	}
}
