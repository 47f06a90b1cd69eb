// Stand-in for the QS framework's deletion rules (no registry serves it).
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;

namespace QS.Deletion
{
	public static class DeleteConfig
	{
		internal static readonly Dictionary<Type, DeleteInfo> ClassInfos = new Dictionary<Type, DeleteInfo>();

		public static HibernateDeleteInfo<T> AddHibernateDeleteInfo<T>()
		{
			var info = new HibernateDeleteInfo<T>();
			ClassInfos[typeof(T)] = info;
			return info;
		}
	}

	public class DeleteInfo
	{
		internal readonly List<DeleteDependence> Dependences = new List<DeleteDependence>();
	}

	public class HibernateDeleteInfo<T> : DeleteInfo
	{
		public HibernateDeleteInfo<T> AddDeleteDependence<TDependent>(Expression<Func<TDependent, object>> property)
			=> Add(typeof(TDependent), property, DeleteOperationKind.Delete);

		public HibernateDeleteInfo<T> AddClearDependence<TDependent>(Expression<Func<TDependent, object>> property)
			=> Add(typeof(TDependent), property, DeleteOperationKind.Clear);

		HibernateDeleteInfo<T> Add(Type dependentType, LambdaExpression property, DeleteOperationKind kind)
		{
			var body = property.Body is UnaryExpression convert ? convert.Operand : property.Body;
			Dependences.Add(new DeleteDependence {
				EntityType = dependentType,
				Property = (PropertyInfo)((MemberExpression)body).Member,
				Kind = kind
			});
			return this;
		}
	}

	class DeleteDependence
	{
		public Type EntityType;
		public PropertyInfo Property;
		public DeleteOperationKind Kind;
	}
}
