// Stand-in for the QS framework's tab notebook (no registry serves it).
using System;
using System.Collections.Generic;
using System.Linq;
using QS.Dialog;

namespace QS.Tdi.Gtk
{
	public class TdiNotebook : global::Gtk.Notebook
	{
		readonly Dictionary<ITdiTab, global::Gtk.Widget> tabs = new Dictionary<ITdiTab, global::Gtk.Widget>();

		public bool UseTabColors { get; set; }
		public bool KeepColors { get; set; }
		public bool AllowToReorderTabs { get; set; }
		public ITDIWidgetResolver WidgetResolver { get; set; }

		internal IInteractiveQuestion Interactive { get; set; }
		internal event Action<ITdiTab> TabClosed;

		/// <summary>Adds the tab (its widget is <paramref name="view"/>, else what WidgetResolver gives) after <paramref name="afterTab"/> or at the end, and switches to it.</summary>
		public void AddTab(ITdiTab tab, global::Gtk.Widget view, ITdiTab afterTab)
		{
			var widget = view ?? WidgetResolver.Resolve(tab);
			var label = new global::Gtk.Label(tab.TabName);
			var closeButton = new global::Gtk.Button(new global::Gtk.Image(global::Gtk.Stock.Close, global::Gtk.IconSize.Menu)) {
				Relief = global::Gtk.ReliefStyle.None,
				FocusOnClick = false,
				TooltipText = "Закрыть вкладку",
			};
			closeButton.Clicked += (sender, e) => AskToCloseTab(tab);
			var labelBox = new global::Gtk.HBox(false, 2);
			labelBox.PackStart(label, true, true, 0);
			labelBox.PackStart(closeButton, false, false, 0);
			labelBox.ShowAll();

			tab.TabNameChanged += (sender, e) => label.Text = e.NewName;
			tab.CloseTab += OnTabCloseRequested;

			int position = afterTab != null && tabs.TryGetValue(afterTab, out var afterWidget) ? PageNum(afterWidget) + 1 : -1;
			tabs.Add(tab, widget);
			widget.Show();
			position = InsertPage(widget, labelBox, position);
			SetTabReorderable(widget, AllowToReorderTabs);
			ShowTabs = true;
			CurrentPage = position;
		}

		internal void SwitchOnTab(ITdiTab tab)
		{
			CurrentPage = PageNum(tabs[tab]);
		}

		/// <summary>A tab with unsaved changes asks whether to save them; it stays open if saving fails.</summary>
		public bool AskToCloseTab(ITdiTab tab)
		{
			if(tab is ITdiDialog dialog && dialog.HasChanges
				&& Interactive.Question($"Сохранить изменения на вкладке «{tab.TabName}»?", "Закрытие вкладки")
				&& !dialog.Save())
				return false;
			ForceCloseTab(tab);
			return true;
		}

		public void ForceCloseTab(ITdiTab tab)
		{
			if(!tabs.TryGetValue(tab, out var widget))
				return;
			tabs.Remove(tab);
			tab.CloseTab -= OnTabCloseRequested;
			var page = PageNum(widget);
			var wasCurrent = page == CurrentPage;
			RemovePage(page);
			if(wasCurrent && page > 0)
				CurrentPage = page - 1;
			widget.Destroy();
			TabClosed?.Invoke(tab);
		}

		/// <summary>Closes every tab in turn; stops at the first one that refuses and returns false.</summary>
		public bool CloseAllTabs()
		{
			foreach(var tab in tabs.Keys.ToList())
				if(tabs.ContainsKey(tab) && !AskToCloseTab(tab))
					return false;
			return true;
		}

		void OnTabCloseRequested(object sender, EventArgs e) => ForceCloseTab((ITdiTab)sender);
	}
}
