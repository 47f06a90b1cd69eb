// Stand-in for the QS framework's NHibernate persistent observable list (no registry serves it).
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using NHibernate.Collection.Generic;
using NHibernate.Engine;

namespace QS.Extensions.Observable.Collections.List
{
	public class PersistentObservableList<T> : PersistentGenericBag<T>, IObservableList<T>
	{
		public event NotifyCollectionChangedEventHandler CollectionChanged;
		public event PropertyChangedEventHandler PropertyChanged;

		public PersistentObservableList(ISessionImplementor session) : base(session) { }
		public PersistentObservableList(ISessionImplementor session, IList<T> list) : base(session, list) { }

		public new T this[int index] {
			get => base[index];
			set {
				var old = base[index];
				base[index] = value;
				OnChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, value, old, index), false);
			}
		}

		public new void Add(T item)
		{
			base.Add(item);
			OnChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, Count - 1), true);
		}

		public new void Insert(int index, T item)
		{
			base.Insert(index, item);
			OnChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item, index), true);
		}

		public new bool Remove(T item)
		{
			var index = IndexOf(item);
			if(index < 0)
				return false;
			RemoveAt(index);
			return true;
		}

		public new void RemoveAt(int index)
		{
			var item = base[index];
			base.RemoveAt(index);
			OnChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item, index), true);
		}

		public new void Clear()
		{
			base.Clear();
			OnChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset), true);
		}

		void OnChanged(NotifyCollectionChangedEventArgs args, bool countChanged)
		{
			CollectionChanged?.Invoke(this, args);
			if(countChanged)
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Count)));
		}
	}
}
