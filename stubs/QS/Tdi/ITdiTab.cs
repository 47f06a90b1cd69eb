// Stand-in for the QS framework's tabbed-document interface contracts (no registry serves it).
using System;

namespace QS.Tdi
{
	public interface ITdiTab
	{
		string TabName { get; set; }
		event EventHandler<TdiTabNameChangedEventArgs> TabNameChanged;
		event EventHandler CloseTab;
		bool CompareHashName(string hashName);
	}

	/// <summary>A tab that may hold unsaved changes; the notebook asks to save them before it closes the tab.</summary>
	public interface ITdiDialog : ITdiTab
	{
		bool HasChanges { get; }
		bool Save();
	}

	public class TdiTabNameChangedEventArgs : EventArgs
	{
		public string NewName { get; }

		public TdiTabNameChangedEventArgs(string newName)
		{
			NewName = newName;
		}
	}

	public interface ITDIWidgetResolver
	{
		global::Gtk.Widget Resolve(ITdiTab tab);
	}

	/// <summary>Gives the tab itself when it is a widget, otherwise the widget type named like the tab with "View" for "ViewModel", built from the tab.</summary>
	public class BasedOnNameTDIResolver : ITDIWidgetResolver
	{
		public global::Gtk.Widget Resolve(ITdiTab tab)
		{
			if(tab is global::Gtk.Widget widget)
				return widget;
			var type = tab.GetType();
			var viewType = type.Assembly.GetType(type.FullName.Replace("ViewModel", "View"))
				?? throw new InvalidOperationException($"Не найден виджет для вкладки {type.FullName}");
			return (global::Gtk.Widget)Activator.CreateInstance(viewType, tab);
		}
	}
}
