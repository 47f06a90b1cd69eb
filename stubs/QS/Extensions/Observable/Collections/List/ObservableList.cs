// Stand-in for the QS framework's observable list (no registry serves it).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace QS.Extensions.Observable.Collections.List
{
	public interface IObservableList<T> : IList<T>, INotifyCollectionChanged, INotifyPropertyChanged
	{
	}

	public class ObservableList<T> : ObservableCollection<T>, IObservableList<T>
	{
	}
}
