// Stand-in for the Gamma tree view that shows a list of row objects through a column config.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Gamma.Binding;
using Gamma.ColumnConfig;
using Gtk;

namespace Gamma.GtkWidgets
{
	public class yTreeView : TreeView
	{
		public BindingController<yTreeView> Binding { get; }
		internal readonly Dictionary<TreeViewColumn, Func<object, string>> ToolTips = new Dictionary<TreeViewColumn, Func<object, string>>();
		readonly ListStore store = new ListStore(typeof(int));
		readonly List<object> nodes = new List<object>();
		readonly List<INotifyPropertyChanged> watchedItems = new List<INotifyPropertyChanged>();
		IColumnsConfig columnsConfig;
		object itemsDataSource;
		string[] searchHighlightTexts;

		public yTreeView()
		{
			Binding = new BindingController<yTreeView>(this);
			Model = store;
		}

		public IColumnsConfig ColumnsConfig {
			get => columnsConfig;
			set {
				if(value == columnsConfig)
					return;
				foreach(var column in Columns)
					RemoveColumn(column);
				ToolTips.Clear();
				columnsConfig = value;
				foreach(var column in value.CreateColumns(this))
					AppendColumn(column);
				HasTooltip = ToolTips.Count > 0;
			}
		}

		public FluentColumnsConfig<TNode> CreateFluentColumnsConfig<TNode>() => new FluentColumnsConfig<TNode>(this);

		public object ItemsDataSource {
			get => itemsDataSource;
			set {
				if(itemsDataSource is INotifyCollectionChanged oldList)
					oldList.CollectionChanged -= OnCollectionChanged;
				itemsDataSource = value;
				if(value is INotifyCollectionChanged newList)
					newList.CollectionChanged += OnCollectionChanged;
				Refill();
			}
		}

		public string[] SearchHighlightTexts {
			get => searchHighlightTexts;
			set {
				searchHighlightTexts = value;
				QueueDraw();
			}
		}

		public object GetSelectedObject() => GetSelectedObjects().FirstOrDefault();

		public T GetSelectedObject<T>() => GetSelectedObject() is T node ? node : default(T);

		public object[] GetSelectedObjects() => Selection.GetSelectedRows().Select(path => NodeAt(path.ToString())).ToArray();

		internal object NodeAt(string path)
		{
			store.GetIter(out var iter, new TreePath(path));
			return NodeAt(iter);
		}

		internal object NodeAt(TreeIter iter) => nodes[(int)store.GetValue(iter, 0)];

		void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Refill();

		void OnItemChanged(object sender, PropertyChangedEventArgs e) => QueueDraw();

		void Refill()
		{
			foreach(var item in watchedItems)
				item.PropertyChanged -= OnItemChanged;
			watchedItems.Clear();
			store.Clear();
			nodes.Clear();
			if(!(itemsDataSource is IEnumerable items))
				return;
			foreach(var item in items) {
				store.AppendValues(nodes.Count);
				nodes.Add(item);
				if(item is INotifyPropertyChanged notify) {
					notify.PropertyChanged += OnItemChanged;
					watchedItems.Add(notify);
				}
			}
		}

		protected override bool OnQueryTooltip(int x, int y, bool keyboard_tooltip, Tooltip tooltip)
		{
			ConvertWidgetToBinWindowCoords(x, y, out var binX, out var binY);
			if(GetPathAtPos(binX, binY, out var path, out var column) && ToolTips.TryGetValue(column, out var func)) {
				var text = func(NodeAt(path.ToString()));
				tooltip.Text = text;
				SetTooltipCell(tooltip, path, column, null);
				return !string.IsNullOrEmpty(text);
			}
			return base.OnQueryTooltip(x, y, keyboard_tooltip, tooltip);
		}
	}
}
