// Stand-in for the QS framework's entity base (no registry serves it).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace QS.DomainModel.Entity
{
	public class PropertyChangedBase : INotifyPropertyChanged
	{
		public virtual event PropertyChangedEventHandler PropertyChanged;

		protected bool SetField<T>(ref T field, T value, Expression<Func<T>> selectorExpression)
		{
			var body = selectorExpression?.Body as MemberExpression;
			return SetField(ref field, value, body?.Member.Name);
		}

		protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = "")
		{
			if(EqualityComparer<T>.Default.Equals(field, value))
				return false;
			field = value;
			OnPropertyChanged(propertyName);
			return true;
		}

		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = "")
		{
			if(propertyName == null)
				return;
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
			foreach(var also in AlsoNames(GetType(), propertyName))
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(also));
		}

		static IEnumerable<string> AlsoNames(Type type, string propertyName)
		{
			var property = type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(p => p.Name == propertyName);
			if(property == null)
				return Enumerable.Empty<string>();
			return property.GetCustomAttributes<PropertyChangedAlsoAttribute>(true).SelectMany(a => a.PropertiesNames);
		}
	}
}
