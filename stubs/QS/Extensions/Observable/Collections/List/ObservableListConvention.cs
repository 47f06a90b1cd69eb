// Stand-in for the QS framework's Fluent NHibernate convention for observable list collections (no registry serves it).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.AcceptanceCriteria;
using FluentNHibernate.Conventions.Inspections;
using FluentNHibernate.Conventions.Instances;
using NHibernate.Collection;
using NHibernate.Engine;
using NHibernate.Persister.Collection;
using NHibernate.UserTypes;

namespace QS.Extensions.Observable.Collections.List
{
	public class ObservableListConvention : ICollectionConvention, ICollectionConventionAcceptance
	{
		public void Accept(IAcceptanceCriteria<ICollectionInspector> criteria)
		{
			criteria.Expect(x => ElementType(x.Member) != null);
		}

		public void Apply(ICollectionInstance instance)
		{
			instance.AsBag();
			instance.CollectionType(typeof(ObservableListType<>).MakeGenericType(ElementType(instance.Member)));
		}

		static Type ElementType(MemberInfo member)
		{
			var type = (member as PropertyInfo)?.PropertyType;
			return type != null && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IObservableList<>)
				? type.GetGenericArguments()[0] : null;
		}
	}

	public class ObservableListType<T> : IUserCollectionType
	{
		public IPersistentCollection Instantiate(ISessionImplementor session, ICollectionPersister persister)
			=> new PersistentObservableList<T>(session);

		public IPersistentCollection Wrap(ISessionImplementor session, object collection)
			=> new PersistentObservableList<T>(session, (IList<T>)collection);

		public IEnumerable GetElements(object collection) => (IEnumerable)collection;

		public bool Contains(object collection, object entity) => ((IList<T>)collection).Contains((T)entity);

		public object IndexOf(object collection, object entity) => ((IList<T>)collection).IndexOf((T)entity);

		public object ReplaceElements(object original, object target, ICollectionPersister persister, object owner, IDictionary copyCache, ISessionImplementor session)
		{
			var result = (IList<T>)target;
			var items = ((IEnumerable<T>)original).ToList();
			result.Clear();
			foreach(var item in items)
				result.Add(item);
			return result;
		}

		public object Instantiate(int anticipatedSize) => new ObservableList<T>();
	}
}
