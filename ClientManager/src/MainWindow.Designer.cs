using Gtk;
using Mono.Unix;
using QS.Dialog.Views;
using QS.Tdi.Gtk;
using QS.Widgets;

public partial class MainWindow
{
	private Gtk.UIManager UIManager;
	private Gtk.Action Action;
	private Gtk.Action quitAction;
	private Gtk.Action Action3;
	private Gtk.Action CRMAction;
	private Gtk.Action Action4;
	private Gtk.Action ActionClients;
	private Gtk.Action ActionAccounts;
	private Gtk.Action ActionCloudUsers;
	private Gtk.Action ActionServers;
	private Gtk.Action ActionBases;
	private Gtk.Action ActionSerialNumbers;
	private Gtk.Action Action7;
	private Gtk.Action ActionProducts;
	private Gtk.Action ActionVersions;
	private Gtk.Action ActionSessions;
	private Gtk.Action ActionVersionsLog;
	private Gtk.Action aboutAction;
	private Gtk.Action ActionCheckUpdates;
	private VBox vbox2;
	private MenuBar menubar1;
	private Table table1;
	private Button button9;
	private Button buttonTelemetry;
	private TdiNotebook tdiMain;
	private ProgressWidget progressGlobal;
	private StatusBarView statusbar1;

	/// <summary>
	/// Builds the widget tree, the menu actions and the signal wiring. It runs from the
	/// constructor, before StartApplication.
	/// </summary>
	protected virtual void Build()
	{
		Stetic.Gui.Initialize(this);
		// Widget MainWindow
		UIManager = new Gtk.UIManager();
		var actionGroup = new ActionGroup("Default");
		// The first argument is the action name, and the UI XML below refers to it. Renaming it on
		// either side breaks the menu lookup.
		Action = new Gtk.Action("Action", Catalog.GetString("База"), null, null);
		Action.ShortLabel = Catalog.GetString("База");
		actionGroup.Add(Action, null);
		quitAction = new Gtk.Action("quitAction", Catalog.GetString("В_ыход"), null, "gtk-quit");
		quitAction.ShortLabel = Catalog.GetString("В_ыход");
		actionGroup.Add(quitAction, null);
		Action3 = new Gtk.Action("Action3", Catalog.GetString("Справка"), null, null);
		Action3.ShortLabel = Catalog.GetString("Справка");
		actionGroup.Add(Action3, null);
		CRMAction = new Gtk.Action("CRMAction", Catalog.GetString("CRM"), null, null);
		CRMAction.ShortLabel = Catalog.GetString("CRM");
		actionGroup.Add(CRMAction, null);
		Action4 = new Gtk.Action("Action4", Catalog.GetString("Облако"), null, null);
		Action4.ShortLabel = Catalog.GetString("SAAS");
		actionGroup.Add(Action4, null);
		ActionClients = new Gtk.Action("ActionClients", Catalog.GetString("Клиенты"), null, null);
		ActionClients.ShortLabel = Catalog.GetString("Клиенты");
		actionGroup.Add(ActionClients, null);
		ActionAccounts = new Gtk.Action("ActionAccounts", Catalog.GetString("Учётные записи"), null, null);
		ActionAccounts.ShortLabel = Catalog.GetString("Учётные записи");
		actionGroup.Add(ActionAccounts, null);
		ActionCloudUsers = new Gtk.Action("ActionCloudUsers", Catalog.GetString("Пользователи сервиса"), null, null);
		ActionCloudUsers.ShortLabel = Catalog.GetString("Польватели сервиса");
		actionGroup.Add(ActionCloudUsers, null);
		ActionServers = new Gtk.Action("ActionServers", Catalog.GetString("Серверы"), null, null);
		ActionServers.ShortLabel = Catalog.GetString("Серверы");
		actionGroup.Add(ActionServers, null);
		ActionBases = new Gtk.Action("ActionBases", Catalog.GetString("Базы данных"), null, null);
		ActionBases.ShortLabel = Catalog.GetString("Базы данных");
		actionGroup.Add(ActionBases, null);
		ActionSerialNumbers = new Gtk.Action("ActionSerialNumbers", Catalog.GetString("Серийные номера"), null, null);
		ActionSerialNumbers.ShortLabel = Catalog.GetString("Серийные номера");
		actionGroup.Add(ActionSerialNumbers, null);
		Action7 = new Gtk.Action("Action7", Catalog.GetString("Продукция"), null, null);
		Action7.ShortLabel = Catalog.GetString("Продукция");
		actionGroup.Add(Action7, null);
		ActionProducts = new Gtk.Action("ActionProducts", Catalog.GetString("Продукты"), null, null);
		ActionProducts.ShortLabel = Catalog.GetString("Продукты");
		actionGroup.Add(ActionProducts, null);
		ActionVersions = new Gtk.Action("ActionVersions", Catalog.GetString("Версии"), null, null);
		ActionVersions.ShortLabel = Catalog.GetString("Версии");
		actionGroup.Add(ActionVersions, null);
		ActionSessions = new Gtk.Action("ActionSessions", Catalog.GetString("Сессии пользователей"), null, null);
		ActionSessions.ShortLabel = Catalog.GetString("Сессии пользователей");
		actionGroup.Add(ActionSessions, null);
		ActionVersionsLog = new Gtk.Action("ActionVersionsLog", Catalog.GetString("История версий"), null, null);
		ActionVersionsLog.ShortLabel = Catalog.GetString("История версий");
		actionGroup.Add(ActionVersionsLog, null);
		aboutAction = new Gtk.Action("aboutAction", Catalog.GetString("_О программе"), null, "gtk-about");
		aboutAction.ShortLabel = Catalog.GetString("_О программе");
		actionGroup.Add(aboutAction, null);
		ActionCheckUpdates = new Gtk.Action("ActionCheckUpdates", Catalog.GetString("Проверить обновление"), null, null);
		ActionCheckUpdates.ShortLabel = Catalog.GetString("Проверить обновление");
		actionGroup.Add(ActionCheckUpdates, null);
		// The action group has to be inserted before AddUiFromString, because the UI description
		// looks up its actions by name.
		UIManager.InsertActionGroup(actionGroup, 0);
		// Adds the UI manager's accelerator group so that menu keyboard shortcuts work in this
		// window.
		AddAccelGroup(UIManager.AccelGroup);
		Name = "MainWindow";
		Title = Catalog.GetString("MainWindow");
		WindowPosition = WindowPosition.CenterOnParent;
		// Container child MainWindow.Gtk.Container+ContainerChild
		vbox2 = new VBox();
		vbox2.Name = "vbox2";
		vbox2.Spacing = 6;
		// Container child vbox2.Gtk.Box+BoxChild
		UIManager.AddUiFromString("<ui><menubar name='menubar1'><menu name='Action' action='Action'><separator/><menuitem name='quitAction' action='quitAction'/></menu><menu name='CRMAction' action='CRMAction'><menuitem name='ActionClients' action='ActionClients'/><menuitem name='ActionSerialNumbers' action='ActionSerialNumbers'/></menu><menu name='Action7' action='Action7'><menuitem name='ActionProducts' action='ActionProducts'/><menuitem name='ActionVersions' action='ActionVersions'/></menu><menu name='Action4' action='Action4'><menuitem name='ActionServers' action='ActionServers'/><separator/><menuitem name='ActionSessions' action='ActionSessions'/><separator/><menuitem name='ActionAccounts' action='ActionAccounts'/><menuitem name='ActionCloudUsers' action='ActionCloudUsers'/><menuitem name='ActionBases' action='ActionBases'/></menu><menu name='Action3' action='Action3'><menuitem name='ActionVersionsLog' action='ActionVersionsLog'/><menuitem name='ActionCheckUpdates' action='ActionCheckUpdates'/><menuitem name='aboutAction' action='aboutAction'/></menu></menubar></ui>");
		// The path is "/" followed by the menubar name given in the XML.
		menubar1 = (MenuBar)UIManager.GetWidget("/menubar1");
		menubar1.Name = "menubar1";
		vbox2.Add(menubar1);
		var menubarChild = (Box.BoxChild)vbox2[menubar1];
		menubarChild.Position = 0;
		menubarChild.Expand = false;
		menubarChild.Fill = false;
		// Container child vbox2.Gtk.Box+BoxChild
		table1 = new Table(1, 2, false);
		table1.Name = "table1";
		table1.RowSpacing = 6;
		table1.ColumnSpacing = 6;
		// Container child table1.Gtk.Table+TableChild
		button9 = new Button();
		button9.CanFocus = true;
		button9.Name = "button9";
		button9.UseUnderline = true;
		button9.Label = Catalog.GetString("Ошибки");
		table1.Add(button9);
		var button9Child = (Table.TableChild)table1[button9];
		button9Child.XOptions = AttachOptions.Fill;
		button9Child.YOptions = AttachOptions.Fill;
		// Container child table1.Gtk.Table+TableChild
		buttonTelemetry = new Button();
		buttonTelemetry.CanFocus = true;
		buttonTelemetry.Name = "buttonTelemetry";
		buttonTelemetry.UseUnderline = true;
		buttonTelemetry.Label = Catalog.GetString("Телеметрия");
		table1.Add(buttonTelemetry);
		var telemetryChild = (Table.TableChild)table1[buttonTelemetry];
		// Attaches to column 1, so the telemetry button sits to the right of button9, which keeps
		// the default column 0.
		telemetryChild.LeftAttach = 1;
		telemetryChild.RightAttach = 2;
		telemetryChild.XOptions = AttachOptions.Fill;
		telemetryChild.YOptions = AttachOptions.Fill;
		vbox2.Add(table1);
		var tableChild = (Box.BoxChild)vbox2[table1];
		tableChild.Position = 1;
		tableChild.Expand = false;
		tableChild.Fill = false;
		// Container child vbox2.Gtk.Box+BoxChild
		tdiMain = new TdiNotebook();
		tdiMain.CanFocus = true;
		tdiMain.Name = "tdiMain";
		tdiMain.CurrentPage = 0;
		// Tabs are hidden and cannot be reordered.
		tdiMain.ShowTabs = false;
		tdiMain.Scrollable = true;
		tdiMain.UseTabColors = false;
		tdiMain.KeepColors = false;
		tdiMain.AllowToReorderTabs = false;
		vbox2.Add(tdiMain);
		var tdiChild = (Box.BoxChild)vbox2[tdiMain];
		// This is the only vbox child that keeps Expand, so the notebook takes up the extra
		// height.
		tdiChild.Position = 2;
		// Container child vbox2.Gtk.Box+BoxChild
		progressGlobal = new ProgressWidget();
		progressGlobal.Name = "progressGlobal";
		vbox2.Add(progressGlobal);
		var progressChild = (Box.BoxChild)vbox2[progressGlobal];
		progressChild.Position = 3;
		progressChild.Expand = false;
		progressChild.Fill = false;
		// Container child vbox2.Gtk.Box+BoxChild
		statusbar1 = new StatusBarView();
		statusbar1.Name = "statusbar1";
		statusbar1.Spacing = 6;
		vbox2.Add(statusbar1);
		var statusbarChild = (Box.BoxChild)vbox2[statusbar1];
		statusbarChild.Position = 4;
		statusbarChild.Expand = false;
		Add(vbox2);
		// Child is the vbox2 added just above. ShowAll makes every widget in it visible before the
		// window is shown.
		if(Child != null) {
			Child.ShowAll();
		}
		DefaultWidth = 550;
		DefaultHeight = 380;
		// The window is shown before StartApplication runs, so the progress bar is visible while
		// startup is in progress.
		Show();
		// Handlers are attached after Show(), so events raised during construction do not reach
		// them.
		DeleteEvent += OnDeleteEvent;
		quitAction.Activated += OnQuitActionActivated;
		ActionClients.Activated += OnActionClientsActivated;
		ActionAccounts.Activated += OnActionAccountsActivated;
		ActionCloudUsers.Activated += OnActionCloudUsersActivated;
		ActionServers.Activated += OnActionServersActivated;
		ActionBases.Activated += OnActionBasesActivated;
		ActionSerialNumbers.Activated += OnActionSerialNumbersActivated;
		ActionProducts.Activated += OnActionProductsActivated;
		ActionVersions.Activated += OnActionVersionsActivated;
		ActionSessions.Activated += OnActionSessionsActivated;
		ActionVersionsLog.Activated += OnActionVersionsLogActivated;
		aboutAction.Activated += OnAboutActionActivated;
		ActionCheckUpdates.Activated += OnActionCheckUpdatesActivated;
		buttonTelemetry.Clicked += OnButtonTelemetryClicked;
		button9.Clicked += OnButton9Clicked;
	}
}
