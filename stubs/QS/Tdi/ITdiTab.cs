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

	/// <summary>Gives the tab itself: the program's old-style tabs are widgets.</summary>
	public class BasedOnNameTDIResolver : ITDIWidgetResolver
	{
		public global::Gtk.Widget Resolve(ITdiTab tab) => (global::Gtk.Widget)tab;
	}
}
