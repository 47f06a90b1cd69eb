namespace ClientManager.Views.Cloud
{
	public partial class DatabaseTokensView
	{
		private Gamma.GtkWidgets.yVBox yvbox1;
		private Gtk.ScrolledWindow GtkScrolledWindow;
		private Gamma.GtkWidgets.yTreeView treeviewTokens;
		private Gamma.GtkWidgets.yHBox yhbox1;
		private Gamma.GtkWidgets.yButton buttonAdd;
		private Gamma.GtkWidgets.yButton buttonCopy;
		private Gamma.GtkWidgets.yButton buttonRemove;

		protected virtual void Build ()
		{
			Stetic.Gui.Initialize(this);
			// Widget ClientManager.Views.Cloud.DatabaseTokensView
			Stetic.BinContainer.Attach (this);
			this.Name = "ClientManager.Views.Cloud.DatabaseTokensView";
			// Container child ClientManager.Views.Cloud.DatabaseTokensView.Gtk.Container+ContainerChild
			this.yvbox1 = new Gamma.GtkWidgets.yVBox ();
			this.yvbox1.Name = "yvbox1";
			this.yvbox1.Spacing = 6;
			// Container child yvbox1.Gtk.Box+BoxChild
			this.GtkScrolledWindow = new global::Gtk.ScrolledWindow ();
			this.GtkScrolledWindow.Name = "GtkScrolledWindow";
			this.GtkScrolledWindow.ShadowType = global::Gtk.ShadowType.In;
			// Container child GtkScrolledWindow.Gtk.Container+ContainerChild
			this.treeviewTokens = new Gamma.GtkWidgets.yTreeView ();
			this.treeviewTokens.CanFocus = true;
			this.treeviewTokens.Name = "treeviewTokens";
			this.GtkScrolledWindow.Add (this.treeviewTokens);
			this.yvbox1.Add (this.GtkScrolledWindow);
			global::Gtk.Box.BoxChild w2 = ((global::Gtk.Box.BoxChild)(this.yvbox1 [this.GtkScrolledWindow]));
			w2.Position = 0;
			// Container child yvbox1.Gtk.Box+BoxChild
			this.yhbox1 = new Gamma.GtkWidgets.yHBox ();
			this.yhbox1.Name = "yhbox1";
			this.yhbox1.Spacing = 6;
			// Container child yhbox1.Gtk.Box+BoxChild
			this.buttonAdd = new Gamma.GtkWidgets.yButton ();
			this.buttonAdd.CanFocus = true;
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.UseStock = true;
			this.buttonAdd.UseUnderline = true;
			this.buttonAdd.Label = "gtk-add";
			this.yhbox1.Add (this.buttonAdd);
			global::Gtk.Box.BoxChild w3 = ((global::Gtk.Box.BoxChild)(this.yhbox1 [this.buttonAdd]));
			w3.Position = 0;
			w3.Expand = false;
			w3.Fill = false;
			// Container child yhbox1.Gtk.Box+BoxChild
			this.buttonCopy = new Gamma.GtkWidgets.yButton ();
			this.buttonCopy.CanFocus = true;
			this.buttonCopy.Name = "buttonCopy";
			this.buttonCopy.UseUnderline = true;
			this.buttonCopy.Label = global::Mono.Unix.Catalog.GetString ("Копировать токен");
			global::Gtk.Image w4 = new global::Gtk.Image ();
			w4.Pixbuf = global::Stetic.IconLoader.LoadIcon (this, "gtk-copy", global::Gtk.IconSize.Menu);
			this.buttonCopy.Image = w4;
			this.yhbox1.Add (this.buttonCopy);
			global::Gtk.Box.BoxChild w6 = ((global::Gtk.Box.BoxChild)(this.yhbox1 [this.buttonCopy]));
			w6.Position = 1;
			w6.Expand = false;
			w6.Fill = false;
			// Container child yhbox1.Gtk.Box+BoxChild
			this.buttonRemove = new Gamma.GtkWidgets.yButton ();
			this.buttonRemove.CanFocus = true;
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.UseStock = true;
			this.buttonRemove.UseUnderline = true;
			this.buttonRemove.Label = "gtk-remove";
			this.yhbox1.Add (this.buttonRemove);
			global::Gtk.Box.BoxChild w7 = ((global::Gtk.Box.BoxChild)(this.yhbox1 [this.buttonRemove]));
			w7.Position = 2;
			w7.Expand = false;
			w7.Fill = false;
			this.yvbox1.Add (this.yhbox1);
			global::Gtk.Box.BoxChild w8 = ((global::Gtk.Box.BoxChild)(this.yvbox1 [this.yhbox1]));
			w8.Position = 1;
			w8.Expand = false;
			w8.Fill = false;
			this.Add (this.yvbox1);
			if ((this.Child != null)) {
				this.Child.ShowAll ();
			}
			this.Hide();
			this.buttonAdd.Clicked += new global::System.EventHandler (this.OnButtonAddClicked);
			this.buttonCopy.Clicked += new global::System.EventHandler (this.OnButtonCopyClicked);
			this.buttonRemove.Clicked += new global::System.EventHandler (this.OnButtonRemoveClicked);
		}
	}
}
