/*
 * A Gtk panel that shows a database's access entries (BaseAccess) in a grid and lets the user add
 * and remove them through DatabaseAccessViewModel. Each row shows the user's name and two toggles
 * for the admin and read-only flags. The constructor builds the widgets first, then sets up the
 * columns. It then keeps ViewModel.SelectedAccess in step with the grid's selection, fills the
 * grid from ViewModel.AccessList, and ties the remove button's sensitivity to SensitiveRemoveUser.
 * The add and remove buttons call AddUser and RemoveUser on the view model.
 */
using ClientManager.ViewModels.Cloud;
using Gamma.Binding;
using Gamma.ColumnConfig;
using BRAVEBEX.Inside.Domain.Cloud;
using QS.Views;

namespace ClientManager.Views.Cloud
{
	public class DatabaseAccessView : ViewBase<DatabaseAccessViewModel>
	{
		private Gamma.GtkWidgets.yVBox yvbox1;
		private Gtk.ScrolledWindow GtkScrolledWindow;
		private Gamma.GtkWidgets.yTreeView treeviewUsers;
		private Gamma.GtkWidgets.yHBox yhbox1;
		private Gamma.GtkWidgets.yButton buttonAdd;
		private Gamma.GtkWidgets.yButton buttonRemove;

		public DatabaseAccessView (DatabaseAccessViewModel viewModel) : base(viewModel)
		{
			// Build must run first because it creates treeviewUsers and buttonRemove; the lines
			// below would otherwise touch null fields.
			Build();
			// Editing(true) makes the two toggle columns clickable, so IsAdmin and IsReadOnly can
			// be changed on the row objects straight from the grid.
			treeviewUsers.CreateFluentColumnsConfig<BaseAccess>()
				.AddColumn("Пользователь").AddTextRenderer(x => x.User.Name, true)
				.AddColumn("Администратор").AddToggleRenderer(x => x.IsAdmin, true).Editing(true)
				.AddColumn("Только чтение").AddToggleRenderer(x => x.IsReadOnly, true).Editing(true)
				.Finish();
			// Every change of selection copies the selected row into the view model, so the view
			// model always sees the row the user last picked.
			treeviewUsers.Selection.Changed += delegate(object sender, System.EventArgs e)
			{
				ViewModel.SelectedAccess = treeviewUsers.GetSelectedObject<BaseAccess>();
			};
			treeviewUsers.ItemsDataSource = ViewModel.AccessList;
			// InitializeFromSource applies the current SensitiveRemoveUser value at once, instead
			// of waiting for the property to change first.
			buttonRemove.Binding.AddBinding(viewModel, v => v.SensitiveRemoveUser, w => w.Sensitive).InitializeFromSource();
		}

		protected void OnButtonAddClicked (object sender, System.EventArgs e) => ViewModel.AddUser();

		protected void OnButtonRemoveClicked (object sender, System.EventArgs e) => ViewModel.RemoveUser();

		/// <summary>
		/// Lays out a scrolled grid on top with a row of two buttons beneath it, then hooks up the
		/// click handlers.
		/// </summary>
		protected virtual void Build ()
		{
			Stetic.Gui.Initialize(this);
			// Widget ClientManager.Views.Cloud.DatabaseAccessView
			Stetic.BinContainer.Attach(this);
			Name = "ClientManager.Views.Cloud.DatabaseAccessView";
			// Container child ClientManager.Views.Cloud.DatabaseAccessView.Gtk.Container+ContainerChild
			this.yvbox1 = new Gamma.GtkWidgets.yVBox();
			this.yvbox1.Name = "yvbox1";
			this.yvbox1.Spacing = 6;
			// Container child yvbox1.Gtk.Box+BoxChild
			this.GtkScrolledWindow = new Gtk.ScrolledWindow();
			this.GtkScrolledWindow.Name = "GtkScrolledWindow";
			this.GtkScrolledWindow.ShadowType = Gtk.ShadowType.In;
			// Container child GtkScrolledWindow.Gtk.Container+ContainerChild
			this.treeviewUsers = new Gamma.GtkWidgets.yTreeView();
			this.treeviewUsers.CanFocus = true;
			this.treeviewUsers.Name = "treeviewUsers";
			this.GtkScrolledWindow.Add(this.treeviewUsers);
			this.yvbox1.Add(this.GtkScrolledWindow);
			// The grid keeps the Box defaults for Expand and Fill, so it takes all the extra
			// height while the button row below stays at its natural size.
			Gtk.Box.BoxChild w2 = ((Gtk.Box.BoxChild)(this.yvbox1[this.GtkScrolledWindow]));
			w2.Position = 0;
			// Container child yvbox1.Gtk.Box+BoxChild
			this.yhbox1 = new Gamma.GtkWidgets.yHBox();
			this.yhbox1.Name = "yhbox1";
			this.yhbox1.Spacing = 6;
			// Container child yhbox1.Gtk.Box+BoxChild
			this.buttonAdd = new Gamma.GtkWidgets.yButton();
			this.buttonAdd.CanFocus = true;
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.UseStock = true;
			this.buttonAdd.UseUnderline = true;
			this.buttonAdd.Label = "gtk-add";
			this.yhbox1.Add(this.buttonAdd);
			Gtk.Box.BoxChild w3 = ((Gtk.Box.BoxChild)(this.yhbox1[this.buttonAdd]));
			w3.Position = 0;
			w3.Expand = false;
			w3.Fill = false;
			// Container child yhbox1.Gtk.Box+BoxChild
			this.buttonRemove = new Gamma.GtkWidgets.yButton();
			this.buttonRemove.CanFocus = true;
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.UseStock = true;
			this.buttonRemove.UseUnderline = true;
			this.buttonRemove.Label = "gtk-remove";
			this.yhbox1.Add(this.buttonRemove);
			Gtk.Box.BoxChild w4 = ((Gtk.Box.BoxChild)(this.yhbox1[this.buttonRemove]));
			w4.Position = 1;
			w4.Expand = false;
			w4.Fill = false;
			this.yvbox1.Add(this.yhbox1);
			Gtk.Box.BoxChild w5 = ((Gtk.Box.BoxChild)(this.yvbox1[this.yhbox1]));
			w5.Position = 1;
			w5.Expand = false;
			w5.Fill = false;
			this.Add(this.yvbox1);
			if((this.Child != null)) {
				this.Child.ShowAll();
			}
			// Child.ShowAll made every inner widget visible, but the panel itself stays hidden
			// until its host shows it.
			this.Hide();
			this.buttonAdd.Clicked += new System.EventHandler(this.OnButtonAddClicked);
			this.buttonRemove.Clicked += new System.EventHandler(this.OnButtonRemoveClicked);
		}
	}
}
