/*
 * Builds a GTK dialog for editing one Database entity and connects its widgets to that entity and
 * to DatabaseViewModel. The constructor checks the view resolver, then Build creates and lays out
 * every widget, then ConfigureDlg adds the data bindings, the entity pickers, the GUID check and
 * three extra notebook pages, and only then does CommonButtonSubscription run. The order matters
 * because ConfigureDlg uses fields that only Build assigns. Entity values flow into the widgets
 * through bindings that are filled from the source at once. The view model's visibility and
 * sensitivity flags decide which feature switches appear and which can be changed, and the
 * parameters page loads its data through its own command when its tab is selected.
 */
using Gtk;
using QS.Extensions.Observable.Collections.List;
using QS.ViewModels.Control.EEVM;
using QS.Views.Dialog;
using QS.Views.Resolve;
using Insider.ViewModels.Cloud;
using System;
using Gamma.Binding.Converters;
using Gamma.GtkWidgets;
using BRAVEBEX.Inside.Domain.Cloud;
using QS.Views.Control;

namespace Insider.Views.Cloud {
    /// <summary>
    /// Entity dialog view for a Database. The Entity and ViewModel properties it binds against come
    /// from EntityDialogViewBase through the generic arguments.
    /// </summary>
    public class DatabaseView : EntityDialogViewBase<DatabaseViewModel, Database>
    {
        /// <summary>
        /// Used only in ConfigureDlg, to turn the users, API tokens and parameters view models into
        /// widgets that become notebook pages.
        /// </summary>
        private readonly IGtkViewResolver viewResolver;

        /// <summary>
        /// Build assigns every widget field below. Until it has run they are null, so nothing may
        /// touch them earlier.
        /// </summary>
        private Gtk.VBox vbox2;
        private Gtk.HBox hbox1;
        private Gtk.Button buttonSave;
        private Gtk.Button buttonCancel;
        private Gtk.VSeparator vseparator1;
        private yNotebook notebookMain;
        private Gtk.Table table1;
        private EntityEntry entityAccount;
        private EntityEntry entityProduct;
        private EntityEntry entityServer;
        private yEntry entryBaseTitle;
        private Gtk.ScrolledWindow GtkScrolledWindow;
        private yTextView textComment;
        private yHBox hboxLkFeatures;
        private yCheckButton checkClaimsLK;
        private yCheckButton checkRatingLK;
        private yCheckButton checkWashing;
        private yCheckButton checkSpeccoin;
        private yCheckButton checkVisit;
        private yCheckButton checkCatalog;
        private yCheckButton checkChoiceNomenclatureLk;
        private yCheckButton checkHeadFeaturesLk;
        private yCheckButton checkPersonalDataEnable;
        private Gtk.Label label1;
        private Gtk.Label label4;
        private Gtk.Label label5;
        private Gtk.Label labelRealName;
        private Gtk.Label labelName;
        private yLabel labelPostomats;
        private yLabel labelWearLk;
        private yEntry yentryName;
        private yEntry yentryRealName;
        private yHBox yhbox1;
        private yEntry entryBaseGuid;
        private yButton buttonGetGuidFromBase;
        private yHBox yhbox2;
        private yCheckButton checkWearLk;
        private ySpinButton yspinWearLk;
        private yCheckButton checkLkSizeEditing;
        private yCheckButton checkStockAvailability;
        private ySpinButton spinStockAvailabilityWarehouse;
        private yHBox yhbox3;
        private yCheckButton checkPostomats;
        private yCheckButton checkPostomatEmailNotification;
        private yLabel ylabel1;
        private yLabel ylabel2;
        private yLabel ylabel3;
        private Gtk.Label label3;

        /// <summary>
        /// The steps run in a fixed order: validate the resolver, create the widgets, bind them,
        /// then subscribe the common buttons. Moving ConfigureDlg before Build would dereference
        /// null widget fields.
        /// </summary>
        public DatabaseView(DatabaseViewModel viewModel, IGtkViewResolver viewResolver) : base(viewModel)
        {
            // A null resolver fails here with ArgumentNullException, before any widget is built,
            // so no half-built view is left behind.
            this.viewResolver = viewResolver ?? throw new ArgumentNullException(nameof(viewResolver));
            Build();
            ConfigureDlg();
            // Called last, so every widget, binding and extra page already exists when it runs.
            CommonButtonSubscription();
        }

        /// <summary>
        /// Connects the widgets made by Build to Entity and ViewModel. Each chain ends in
        /// InitializeFromSource, so the widgets show the current entity and view-model values as
        /// soon as this method returns. It also assigns the entity-picker view models and appends
        /// the three resolved child pages after the main page.
        /// </summary>
        private void ConfigureDlg()
        {
            // Each text binding links one entity string property to an entry's Text. The form
            // opens with the stored value and edits are written to that property.
            yentryName.Binding
				.AddBinding(Entity, e => e.BaseName, w => w.Text)
				.InitializeFromSource();
            
            entryBaseTitle.Binding
							  .AddBinding(Entity, e => e.BaseTitle, w => w.Text)
							  .InitializeFromSource();
            
            yentryRealName.Binding
				.AddBinding(Entity, e => e.RealName, w => w.Text)
				.InitializeFromSource();

			// GuidToStringConverter sits between the entity's Guid and the entry's text, so the
			// property holds a Guid while the user types characters.
			entryBaseGuid.Binding
				.AddBinding(Entity, e => e.BaseGuid, w => w.Text, new GuidToStringConverter())
				.InitializeFromSource();
			// Attached after InitializeFromSource, so it reacts only to later text changes and not
			// to the initial fill. The colour is therefore first set on the next edit, either by
			// typing or by another write to the text.
			entryBaseGuid.Changed += (sender, args) => {
				// Guid.TryParse decides the colour. A 36-character hyphenated value or 32 bare hex
				// digits parse and restore the default colour through null, while text such as
				// "abc" or a half-typed value turns red. The colour only marks the text and does
				// not block input.
				entryBaseGuid.TextColor = System.Guid.TryParse(entryBaseGuid.Text, out _) ? null : "red";
			};

			// The row label, the feature strip and every workwear switch below share
			// VisibleWorkwearFeatures, so one view-model flag shows or hides the personal-account
			// and postomat sections together.
			labelWearLk.Binding
				.AddBinding(ViewModel, v => v.VisibleWorkwearFeatures, w => w.Visible)
				.InitializeFromSource();
			
            labelPostomats.Binding
				.AddBinding(ViewModel, v => v.VisibleWorkwearFeatures, w => w.Visible)
				.InitializeFromSource();
			
            hboxLkFeatures.Binding
				.AddBinding(ViewModel, v => v.VisibleWorkwearFeatures, w => w.Visible)
				.InitializeFromSource();
			
            // Only the main switch carries no sensitivity binding. The widgets after it take their
            // sensitivity from SensitiveWearLkFunc and SensitiveStockAvailability.
            checkWearLk.Binding
				.AddBinding(Entity, e => e.EnableWearLk, w => w.Active)
				.AddBinding(ViewModel, v => v.VisibleWorkwearFeatures, w => w.Visible)
				.InitializeFromSource();
			
            // The client count is bound through ValueAsInt, so the entity receives whole numbers.
            // Like the switches after it, the spin button is greyed out whenever
            // SensitiveWearLkFunc is false.
            yspinWearLk.Binding
				.AddBinding(Entity, e => e.NumberOfLkClient, w => w.ValueAsInt)
				.AddBinding(ViewModel, v => v.VisibleWorkwearFeatures, w => w.Visible)
				.AddBinding(ViewModel, v => v.SensitiveWearLkFunc, w => w.Sensitive)
				.InitializeFromSource();
			
            checkLkSizeEditing.Binding
				.AddBinding(Entity, e => e.EnableSizeEditing, w => w.Active)
				.AddBinding(ViewModel, v => v.VisibleWorkwearFeatures, w => w.Visible)
				.AddBinding(ViewModel, v => v.SensitiveWearLkFunc, w => w.Sensitive)
				.InitializeFromSource();
			
            // The feature switches in this group each repeat one pattern: Active mirrors a bool on
            // the entity, Visible follows VisibleWorkwearFeatures, and Sensitive follows
            // SensitiveWearLkFunc. With SensitiveWearLkFunc false, they still show the stored
            // values but cannot be toggled.
            checkClaimsLK.Binding
				.AddBinding(Entity, e => e.EnableClaimsLk, w => w.Active)
				.AddBinding(ViewModel, v => v.VisibleWorkwearFeatures, w => w.Visible)
				.AddBinding(ViewModel, v => v.SensitiveWearLkFunc, w => w.Sensitive)
				.InitializeFromSource();
			
            checkRatingLK.Binding
				.AddBinding(Entity, e => e.EnableRatingLk, w => w.Active)
				.AddBinding(ViewModel, v => v.VisibleWorkwearFeatures, w => w.Visible)
				.AddBinding(ViewModel, v => v.SensitiveWearLkFunc, w => w.Sensitive)
				.InitializeFromSource();
			
            checkStockAvailability.Binding
				.AddBinding(Entity, e => e.EnableStockAvailability, w => w.Active)
				.AddBinding(ViewModel, v => v.VisibleWorkwearFeatures, w => w.Visible)
				.AddBinding(ViewModel, v => v.SensitiveWearLkFunc, w => w.Sensitive)
				.InitializeFromSource();
			
            // NullToZeroConverter lets a null StockAvailabilityWarehouse appear as 0, which the
            // tooltip set in Build describes as all warehouses. This spin button follows
            // SensitiveStockAvailability instead of SensitiveWearLkFunc, so the view model can
            // lock it separately from its checkbox.
            spinStockAvailabilityWarehouse.Binding
				.AddBinding(Entity, e => e.StockAvailabilityWarehouse, w => w.ValueAsInt, new NullToZeroConverter())
				.AddBinding(ViewModel, v => v.VisibleWorkwearFeatures, w => w.Visible)
				.AddBinding(ViewModel, v => v.SensitiveStockAvailability, w => w.Sensitive)
				.InitializeFromSource();
			
            checkWashing.Binding
				.AddBinding(Entity, e => e.EnableWashingLk, w => w.Active)
				.AddBinding(ViewModel, v => v.VisibleWorkwearFeatures, w => w.Visible)
				.AddBinding(ViewModel, v => v.SensitiveWearLkFunc, w => w.Sensitive)
				.InitializeFromSource();
			
            checkSpeccoin.Binding
				.AddBinding(Entity, e => e.EnableSpeccoin, w => w.Active)
				.AddBinding(ViewModel, v => v.VisibleWorkwearFeatures, w => w.Visible)
				.AddBinding(ViewModel, v => v.SensitiveWearLkFunc, w => w.Sensitive)
				.InitializeFromSource();
			
            // This switch has no Sensitive binding, so it keeps the sensitivity Build gave it,
            // which is the default, and stays editable whenever it is visible.
            checkPostomats.Binding
				.AddBinding(Entity, e => e.EnablePostomats, w => w.Active)
				.AddBinding(ViewModel, v => v.VisibleWorkwearFeatures, w => w.Visible)
				.InitializeFromSource();
			
            checkVisit.Binding
				.AddBinding(Entity, e => e.EnableVisit, w => w.Active)
				.AddBinding(ViewModel, v => v.VisibleWorkwearFeatures, w => w.Visible)
				.AddBinding(ViewModel, v => v.SensitiveWearLkFunc, w => w.Sensitive)
				.InitializeFromSource();
		
			// Unlike the postomat switch beside it, email duplication is gated by
			// SensitivePostamatFunc, so the view model can disable it on its own.
			checkPostomatEmailNotification.Binding
				.AddBinding(Entity, e => e.EnablePostamatEmailNotification, w => w.Active)
				.AddBinding(ViewModel, v => v.SensitivePostamatFunc, w => w.Sensitive)
				.AddBinding(ViewModel, v => v.VisibleWorkwearFeatures, w => w.Visible)
				.InitializeFromSource();

			// Personal data transfer has its own sensitivity flag and is not tied to
			// SensitiveWearLkFunc like its neighbours.
			checkPersonalDataEnable.Binding.AddBinding(Entity, e => e.PersonalDataEnable, w => w.Active)
				.AddBinding(ViewModel, v => v.SensitivePersonalDataFunc, w => w.Sensitive)
				.AddBinding(ViewModel, v => v.VisibleWorkwearFeatures, w => w.Visible)
				.InitializeFromSource();
			
			checkCatalog.Binding
				.AddBinding(Entity, e => e.Catalog, w => w.Active)
				.AddBinding(ViewModel, v => v.VisibleWorkwearFeatures, w => w.Visible)
				.AddBinding(ViewModel, v => v.SensitiveWearLkFunc, w => w.Sensitive)
				.InitializeFromSource();
			
			checkChoiceNomenclatureLk.Binding
				.AddBinding(Entity, e => e.ChoiceNomenclatureLk, w => w.Active)
				.AddBinding(ViewModel, v => v.VisibleWorkwearFeatures, w => w.Visible)
				.AddBinding(ViewModel, v => v.SensitiveWearLkFunc, w => w.Sensitive)
				.InitializeFromSource();
			
			checkHeadFeaturesLk.Binding
				.AddBinding(Entity, e => e.HeadFeaturesLk, w => w.Active)
				.AddBinding(ViewModel, v => v.VisibleWorkwearFeatures, w => w.Visible)
				.AddBinding(ViewModel, v => v.SensitiveWearLkFunc, w => w.Sensitive)
				.InitializeFromSource();

            // The binding targets the buffer's Text, a nested property path. The comment text is
            // stored through the text view's buffer and not on the widget itself.
            textComment.Binding
				.AddBinding(Entity, e => e.Comments, w => w.Buffer.Text)
				.InitializeFromSource();

            // Each picker gets its view model from DatabaseViewModel, so choosing the account,
            // server and product is handled there and not in this view.
            entityAccount.ViewModel = ViewModel.AccountEntryViewModel;
			entityServer.ViewModel = ViewModel.ServerEntryViewModel;
			entityProduct.ViewModel = ViewModel.ProductEntryViewModel;

			// The resolver maps each child view model to its widget. Appending after Build leaves
			// the main table as page 0, followed by users (1), API tokens (2) and parameters (3).
			var accessView = viewResolver.Resolve(ViewModel.DatabaseAccessViewModel);
			notebookMain.AppendPage(accessView, new Gtk.Label("Пользователи"));
			// Needed because Build's ShowAll ran before this page existed, and a notebook does not
			// display a page whose child widget is hidden.
			accessView.Show();
			// The button has no click handler of its own. Clicking runs GetGuidFromBaseCommand on
			// the view model, and any new GUID reaches the entry through the BaseGuid binding.
			buttonGetGuidFromBase.BindCommand(ViewModel.GetGuidFromBaseCommand);
			
			var tokensView = viewResolver.Resolve(ViewModel.DatabaseTokensViewModel);
			notebookMain.AppendPage(tokensView, new Gtk.Label("Токены API"));
			tokensView.Show();
			
			// The parameters widget is kept in a local variable so that the SwitchPage handler
			// below can find its page by reference.
			var parametersView = viewResolver.Resolve(ViewModel.DatabaseParametersViewModel);
			notebookMain.AppendPage(parametersView, new Gtk.Label("Параметры"));
			parametersView.Show();
			//загрузим настройки если вкладка выбрана
			notebookMain.SwitchPage += (o, args) =>
			{
				// The page is found by comparing widget references rather than a fixed index, so
				// the check still holds if pages are reordered. The handler runs on every switch,
				// so entering the parameters tab twice executes LoadCommand twice.
				if(notebookMain.GetNthPage((int)args.PageNum) == parametersView)
					ViewModel.DatabaseParametersViewModel.LoadCommand.Execute();
			};
		}

		/// <summary>
		/// Creates the widget tree: a button row at the top and, below it, a notebook whose first
		/// page is an 11-row, 2-column table of labels and editors. It ends by showing the contents
		/// and hiding the view itself. ConfigureDlg depends on every field being assigned here.
		/// </summary>
		protected virtual void Build()
		{
			Stetic.Gui.Initialize(this);
			Stetic.BinContainer.Attach(this);
			Name = "Insider.Views.Cloud.DatabaseView";
			// These two locals are reused for each widget's packing properties. Every cast indexes
			// the parent with the child just added to reach that child's position, expand and fill
			// settings.
			Gtk.Box.BoxChild boxChild;
			Gtk.Table.TableChild tableChild;

			vbox2 = new Gtk.VBox();
			vbox2.Name = "vbox2";
			vbox2.Spacing = 6;

			hbox1 = new Gtk.HBox();
			hbox1.Name = "hbox1";
			hbox1.Spacing = 6;

			// Save and Cancel are created here with labels and icons only. No click handler is
			// attached in this method.
			buttonSave = new Gtk.Button();
			buttonSave.CanFocus = true;
			buttonSave.Name = "buttonSave";
			buttonSave.UseUnderline = true;
			buttonSave.Label = Mono.Unix.Catalog.GetString("Сохранить");
			var imageSave = new Gtk.Image();
			imageSave.Pixbuf = Stetic.IconLoader.LoadIcon(this, "gtk-floppy", Gtk.IconSize.Menu);
			buttonSave.Image = imageSave;
			hbox1.Add(buttonSave);
			// Position 0 with Expand and Fill off keeps the button at its natural width at the
			// start of the row.
			boxChild = (Gtk.Box.BoxChild)hbox1[buttonSave];
			boxChild.Position = 0;
			boxChild.Expand = false;
			boxChild.Fill = false;

			buttonCancel = new Gtk.Button();
			buttonCancel.CanFocus = true;
			buttonCancel.Name = "buttonCancel";
			buttonCancel.UseUnderline = true;
			buttonCancel.Label = Mono.Unix.Catalog.GetString("Отмена");
			var imageCancel = new Gtk.Image();
			imageCancel.Pixbuf = Stetic.IconLoader.LoadIcon(this, "gtk-revert-to-saved", Gtk.IconSize.Menu);
			buttonCancel.Image = imageCancel;
			hbox1.Add(buttonCancel);
			boxChild = (Gtk.Box.BoxChild)hbox1[buttonCancel];
			boxChild.Position = 1;
			boxChild.Expand = false;

			vseparator1 = new Gtk.VSeparator();
			vseparator1.Name = "vseparator1";
			hbox1.Add(vseparator1);
			boxChild = (Gtk.Box.BoxChild)hbox1[vseparator1];
			// Packed from the end of the row, the separator sits on the right side, away from the
			// two buttons at the start.
			boxChild.PackType = Gtk.PackType.End;
			boxChild.Position = 3;
			boxChild.Expand = false;
			boxChild.Fill = false;

			// Expand and Fill off keep the button row at its natural height, so any extra vertical
			// space goes to the notebook below.
			vbox2.Add(hbox1);
			boxChild = (Gtk.Box.BoxChild)vbox2[hbox1];
			boxChild.Position = 0;
			boxChild.Expand = false;
			boxChild.Fill = false;

			notebookMain = new yNotebook();
			notebookMain.CanFocus = true;
			notebookMain.Name = "notebookMain";
			notebookMain.CurrentPage = 0;

			// Rows 0 to 10 and columns 0 to 1, not homogeneous. Column 0 holds the right-aligned
			// captions and column 1 the editors: row 0 account, 1 display title, 2 user name, 3
			// server, 4 real name, 5 GUID, 6 product, 7 personal account, 8 feature strip, 9
			// postomats, 10 comment.
			table1 = new Gtk.Table(11, 2, false);
			table1.Name = "table1";
			table1.RowSpacing = 6;
			table1.ColumnSpacing = 6;
			table1.BorderWidth = 3;

			entityAccount = new EntityEntry();
			// Limits the picker's event mask to button presses.
			entityAccount.Events = Gdk.EventMask.ButtonPressMask;
			entityAccount.Name = "entityAccount";
			// TopAttach is never set for the account picker, so it stays at its default of 0 and
			// fills row 0, column 1, beside the caption label4.
			table1.Add(entityAccount);
			tableChild = (Gtk.Table.TableChild)table1[entityAccount];
			tableChild.LeftAttach = 1;
			tableChild.RightAttach = 2;
			tableChild.XOptions = Gtk.AttachOptions.Fill;
			tableChild.YOptions = Gtk.AttachOptions.Fill;

			entityProduct = new EntityEntry();
			entityProduct.Events = Gdk.EventMask.ButtonPressMask;
			entityProduct.Name = "entityProduct";
			table1.Add(entityProduct);
			tableChild = (Gtk.Table.TableChild)table1[entityProduct];
			tableChild.TopAttach = 6;
			tableChild.BottomAttach = 7;
			tableChild.LeftAttach = 1;
			tableChild.RightAttach = 2;
			tableChild.XOptions = Gtk.AttachOptions.Fill;
			tableChild.YOptions = Gtk.AttachOptions.Fill;

			entityServer = new EntityEntry();
			entityServer.Events = Gdk.EventMask.ButtonPressMask;
			entityServer.Name = "entityServer";
			table1.Add(entityServer);
			tableChild = (Gtk.Table.TableChild)table1[entityServer];
			tableChild.TopAttach = 3;
			tableChild.BottomAttach = 4;
			tableChild.LeftAttach = 1;
			tableChild.RightAttach = 2;
			tableChild.XOptions = Gtk.AttachOptions.Fill;
			tableChild.YOptions = Gtk.AttachOptions.Fill;

			entryBaseTitle = new yEntry();
			entryBaseTitle.TooltipMarkup = "Название базы отображается в новом лаунчере. Название может быть на русском и с пробелами.";
			entryBaseTitle.CanFocus = true;
			entryBaseTitle.Name = "entryBaseTitle";
			entryBaseTitle.IsEditable = true;
			entryBaseTitle.InvisibleChar = '●';
			table1.Add(entryBaseTitle);
			tableChild = (Gtk.Table.TableChild)table1[entryBaseTitle];
			tableChild.TopAttach = 1;
			tableChild.BottomAttach = 2;
			tableChild.LeftAttach = 1;
			tableChild.RightAttach = 2;
			tableChild.XOptions = Gtk.AttachOptions.Fill;
			tableChild.YOptions = Gtk.AttachOptions.Fill;

			GtkScrolledWindow = new Gtk.ScrolledWindow();
			GtkScrolledWindow.Name = "GtkScrolledWindow";
			GtkScrolledWindow.ShadowType = Gtk.ShadowType.In;
			textComment = new yTextView();
			textComment.CanFocus = true;
			textComment.Name = "textComment";
			GtkScrolledWindow.Add(textComment);
			// X and Y options are never set for the comment window, so it keeps the table's
			// default of expand and fill. That makes the comment row the only row that grows when
			// the dialog is enlarged.
			table1.Add(GtkScrolledWindow);
			tableChild = (Gtk.Table.TableChild)table1[GtkScrolledWindow];
			tableChild.TopAttach = 10;
			tableChild.BottomAttach = 11;
			tableChild.LeftAttach = 1;
			tableChild.RightAttach = 2;

			// The feature strip goes in row 8 of column 1 with no caption in column 0, so it reads
			// as a continuation of the personal-account row above it.
			hboxLkFeatures = new yHBox();
			hboxLkFeatures.Name = "hboxLkFeatures";
			hboxLkFeatures.Spacing = 6;

			checkClaimsLK = new yCheckButton();
			// These switches start out insensitive. ConfigureDlg later replaces this through the
			// SensitiveWearLkFunc binding, so the value only matters until binding runs.
			checkClaimsLK.Sensitive = false;
			checkClaimsLK.CanFocus = true;
			checkClaimsLK.Name = "checkClaimsLK";
			checkClaimsLK.Label = Mono.Unix.Catalog.GetString("Обращения");
			checkClaimsLK.DrawIndicator = true;
			checkClaimsLK.UseUnderline = true;
			hboxLkFeatures.Add(checkClaimsLK);
			boxChild = (Gtk.Box.BoxChild)hboxLkFeatures[checkClaimsLK];
			boxChild.Position = 0;
			boxChild.Expand = false;
			boxChild.Fill = false;

			checkRatingLK = new yCheckButton();
			checkRatingLK.Sensitive = false;
			checkRatingLK.CanFocus = true;
			checkRatingLK.Name = "checkRatingLK";
			checkRatingLK.Label = Mono.Unix.Catalog.GetString("Отзывы");
			checkRatingLK.DrawIndicator = true;
			checkRatingLK.UseUnderline = true;
			hboxLkFeatures.Add(checkRatingLK);
			boxChild = (Gtk.Box.BoxChild)hboxLkFeatures[checkRatingLK];
			boxChild.Position = 1;
			boxChild.Expand = false;
			boxChild.Fill = false;

			checkWashing = new yCheckButton();
			checkWashing.Sensitive = false;
			checkWashing.CanFocus = true;
			checkWashing.Name = "checkWashing";
			checkWashing.Label = Mono.Unix.Catalog.GetString("Стирка");
			checkWashing.DrawIndicator = true;
			checkWashing.UseUnderline = true;
			hboxLkFeatures.Add(checkWashing);
			boxChild = (Gtk.Box.BoxChild)hboxLkFeatures[checkWashing];
			boxChild.Position = 2;
			boxChild.Expand = false;
			boxChild.Fill = false;

			checkSpeccoin = new yCheckButton();
			checkSpeccoin.Sensitive = false;
			checkSpeccoin.CanFocus = true;
			checkSpeccoin.Name = "checkSpeccoin";
			checkSpeccoin.Label = Mono.Unix.Catalog.GetString("Спецкойны");
			checkSpeccoin.DrawIndicator = true;
			checkSpeccoin.UseUnderline = true;
			hboxLkFeatures.Add(checkSpeccoin);
			boxChild = (Gtk.Box.BoxChild)hboxLkFeatures[checkSpeccoin];
			boxChild.Position = 3;
			boxChild.Expand = false;
			boxChild.Fill = false;

			checkVisit = new yCheckButton();
			checkVisit.Sensitive = false;
			checkVisit.CanFocus = true;
			checkVisit.Name = "checkVisit";
			checkVisit.Label = Mono.Unix.Catalog.GetString("Запись на склад");
			checkVisit.DrawIndicator = true;
			checkVisit.UseUnderline = true;
			hboxLkFeatures.Add(checkVisit);
			boxChild = (Gtk.Box.BoxChild)hboxLkFeatures[checkVisit];
			boxChild.Position = 4;
			boxChild.Expand = false;
			boxChild.Fill = false;

			// The catalog, nomenclature-choice and subordinate-management switches have no initial
			// Sensitive value here. Their sensitivity comes entirely from the SensitiveWearLkFunc
			// binding in ConfigureDlg.
			checkCatalog = new yCheckButton();
			checkCatalog.TooltipMarkup = "Включает возможность использования каталога продукции в базе";
			checkCatalog.CanFocus = true;
			checkCatalog.Name = "checkCatalog";
			checkCatalog.Label = Mono.Unix.Catalog.GetString("Каталог продукции");
			checkCatalog.DrawIndicator = true;
			checkCatalog.UseUnderline = true;
			hboxLkFeatures.Add(checkCatalog);
			boxChild = (Gtk.Box.BoxChild)hboxLkFeatures[checkCatalog];
			boxChild.Position = 5;
			boxChild.Expand = false;
			boxChild.Fill = false;

			checkChoiceNomenclatureLk = new yCheckButton();
			checkChoiceNomenclatureLk.TooltipMarkup = "Позволяет сотрудникам в мобильном кабинете выбирать номенклатуру";
			checkChoiceNomenclatureLk.CanFocus = true;
			checkChoiceNomenclatureLk.Name = "checkChoiceNomenclatureLk";
			checkChoiceNomenclatureLk.Label = Mono.Unix.Catalog.GetString("Выбор  номенклатуры");
			checkChoiceNomenclatureLk.DrawIndicator = true;
			checkChoiceNomenclatureLk.UseUnderline = true;
			hboxLkFeatures.Add(checkChoiceNomenclatureLk);
			boxChild = (Gtk.Box.BoxChild)hboxLkFeatures[checkChoiceNomenclatureLk];
			boxChild.Position = 6;
			boxChild.Expand = false;
			boxChild.Fill = false;

			checkHeadFeaturesLk = new yCheckButton();
			checkHeadFeaturesLk.TooltipMarkup = "Включает функциональность управления подчинёнными в мобильном кабинете";
			checkHeadFeaturesLk.CanFocus = true;
			checkHeadFeaturesLk.Name = "checkHeadFeaturesLk";
			checkHeadFeaturesLk.Label = Mono.Unix.Catalog.GetString("Управление подчинёнными");
			checkHeadFeaturesLk.DrawIndicator = true;
			checkHeadFeaturesLk.UseUnderline = true;
			hboxLkFeatures.Add(checkHeadFeaturesLk);
			boxChild = (Gtk.Box.BoxChild)hboxLkFeatures[checkHeadFeaturesLk];
			boxChild.Position = 7;
			boxChild.Expand = false;
			boxChild.Fill = false;

			table1.Add(hboxLkFeatures);
			tableChild = (Gtk.Table.TableChild)table1[hboxLkFeatures];
			tableChild.TopAttach = 8;
			tableChild.BottomAttach = 9;
			tableChild.LeftAttach = 1;
			tableChild.RightAttach = 2;
			tableChild.XOptions = Gtk.AttachOptions.Fill;
			tableChild.YOptions = Gtk.AttachOptions.Fill;

			// Captions use Xalign 1 so their text aligns right, next to the editors in column 1.
			label1 = new Gtk.Label();
			label1.Name = "label1";
			label1.Xalign = 1F;
			label1.LabelProp = Mono.Unix.Catalog.GetString("Сервер:");
			table1.Add(label1);
			tableChild = (Gtk.Table.TableChild)table1[label1];
			tableChild.TopAttach = 3;
			tableChild.BottomAttach = 4;
			tableChild.XOptions = Gtk.AttachOptions.Fill;
			tableChild.YOptions = Gtk.AttachOptions.Fill;

			label4 = new Gtk.Label();
			label4.Name = "label4";
			label4.Xalign = 1F;
			label4.LabelProp = Mono.Unix.Catalog.GetString("Учетная запись:");
			table1.Add(label4);
			tableChild = (Gtk.Table.TableChild)table1[label4];
			// No attach values are set for this caption, so it defaults to row 0, column 0, which
			// pairs it with the account picker.
			tableChild.XOptions = Gtk.AttachOptions.Fill;
			tableChild.YOptions = Gtk.AttachOptions.Fill;

			label5 = new Gtk.Label();
			label5.Name = "label5";
			label5.Xalign = 1F;
			label5.LabelProp = Mono.Unix.Catalog.GetString("Продукт:");
			table1.Add(label5);
			tableChild = (Gtk.Table.TableChild)table1[label5];
			tableChild.TopAttach = 6;
			tableChild.BottomAttach = 7;
			tableChild.XOptions = Gtk.AttachOptions.Fill;
			tableChild.YOptions = Gtk.AttachOptions.Fill;

			labelRealName = new Gtk.Label();
			labelRealName.Name = "labelRealName";
			labelRealName.Xalign = 1F;
			labelRealName.LabelProp = Mono.Unix.Catalog.GetString("Реальное имя:");
			table1.Add(labelRealName);
			tableChild = (Gtk.Table.TableChild)table1[labelRealName];
			tableChild.TopAttach = 4;
			tableChild.BottomAttach = 5;
			tableChild.XOptions = Gtk.AttachOptions.Fill;
			tableChild.YOptions = Gtk.AttachOptions.Fill;

			// Row 2 pairs this caption with yentryName. Both widgets carry the same tooltip, so
			// hovering over either one explains the field.
			labelName = new Gtk.Label();
			labelName.TooltipMarkup = "Имя базы вводимое пользователем. Использовалась с старом облачном сервисе, до GRPC, оставлено для совместимости со старыми программами.";
			labelName.Name = "labelName";
			labelName.Xalign = 1F;
			labelName.LabelProp = Mono.Unix.Catalog.GetString("Имя для пользователя⚰:");
			table1.Add(labelName);
			tableChild = (Gtk.Table.TableChild)table1[labelName];
			tableChild.TopAttach = 2;
			tableChild.BottomAttach = 3;
			tableChild.XOptions = Gtk.AttachOptions.Fill;
			tableChild.YOptions = Gtk.AttachOptions.Fill;

			labelPostomats = new yLabel();
			labelPostomats.Name = "labelPostomats";
			labelPostomats.Xalign = 1F;
			labelPostomats.LabelProp = Mono.Unix.Catalog.GetString("Постоматы:");
			table1.Add(labelPostomats);
			tableChild = (Gtk.Table.TableChild)table1[labelPostomats];
			tableChild.TopAttach = 9;
			tableChild.BottomAttach = 10;
			tableChild.XOptions = Gtk.AttachOptions.Fill;
			tableChild.YOptions = Gtk.AttachOptions.Fill;

			labelWearLk = new yLabel();
			labelWearLk.Name = "labelWearLk";
			labelWearLk.Xalign = 1F;
			labelWearLk.LabelProp = Mono.Unix.Catalog.GetString("Личный кабинет сотрудника:");
			table1.Add(labelWearLk);
			tableChild = (Gtk.Table.TableChild)table1[labelWearLk];
			tableChild.TopAttach = 7;
			tableChild.BottomAttach = 8;
			tableChild.XOptions = Gtk.AttachOptions.Fill;
			tableChild.YOptions = Gtk.AttachOptions.Fill;

			yentryName = new yEntry();
			yentryName.TooltipMarkup = "Имя базы вводимое пользователем. Использовалась с старом облачном сервисе, до GRPC, оставлено для совместимости со старыми программами.";
			yentryName.CanFocus = true;
			yentryName.Name = "yentryName";
			yentryName.IsEditable = true;
			// MaxLength stops typing after 45 characters. It does not limit the BaseName value
			// itself.
			yentryName.MaxLength = 45;
			yentryName.InvisibleChar = '●';
			table1.Add(yentryName);
			tableChild = (Gtk.Table.TableChild)table1[yentryName];
			tableChild.TopAttach = 2;
			tableChild.BottomAttach = 3;
			tableChild.LeftAttach = 1;
			tableChild.RightAttach = 2;
			tableChild.XOptions = Gtk.AttachOptions.Fill;
			tableChild.YOptions = Gtk.AttachOptions.Fill;

			yentryRealName = new yEntry();
			yentryRealName.CanFocus = true;
			yentryRealName.Name = "yentryRealName";
			yentryRealName.IsEditable = true;
			// The real-name entry accepts at most 64 typed characters.
			yentryRealName.MaxLength = 64;
			yentryRealName.InvisibleChar = '●';
			table1.Add(yentryRealName);
			tableChild = (Gtk.Table.TableChild)table1[yentryRealName];
			tableChild.TopAttach = 4;
			tableChild.BottomAttach = 5;
			tableChild.LeftAttach = 1;
			tableChild.RightAttach = 2;
			tableChild.XOptions = Gtk.AttachOptions.Fill;
			tableChild.YOptions = Gtk.AttachOptions.Fill;

			yhbox1 = new yHBox();
			yhbox1.Name = "yhbox1";
			yhbox1.Spacing = 6;

			entryBaseGuid = new yEntry();
			entryBaseGuid.CanFocus = true;
			entryBaseGuid.Name = "entryBaseGuid";
			entryBaseGuid.IsEditable = true;
			// 36 characters fit the hyphenated GUID form: 32 hex digits plus 4 hyphens. Both the
			// visible width and the typing limit match that length, so brace-wrapped forms, which
			// need 38 characters, cannot be typed in full.
			entryBaseGuid.WidthChars = 36;
			entryBaseGuid.MaxLength = 36;
			entryBaseGuid.InvisibleChar = '●';
			yhbox1.Add(entryBaseGuid);
			boxChild = (Gtk.Box.BoxChild)yhbox1[entryBaseGuid];
			// Expand and Fill are left at their defaults for the GUID entry, so it takes the spare
			// width of row 5 and the button after it stays at its natural size.
			boxChild.Position = 0;

			buttonGetGuidFromBase = new yButton();
			buttonGetGuidFromBase.CanFocus = true;
			buttonGetGuidFromBase.Name = "buttonGetGuidFromBase";
			buttonGetGuidFromBase.UseUnderline = true;
			buttonGetGuidFromBase.Label = Mono.Unix.Catalog.GetString("Из базы");
			var imageGetGuid = new Gtk.Image();
			imageGetGuid.Pixbuf = Stetic.IconLoader.LoadIcon(this, "gtk-revert-to-saved", Gtk.IconSize.Menu);
			buttonGetGuidFromBase.Image = imageGetGuid;
			yhbox1.Add(buttonGetGuidFromBase);
			boxChild = (Gtk.Box.BoxChild)yhbox1[buttonGetGuidFromBase];
			boxChild.Position = 1;
			boxChild.Expand = false;
			boxChild.Fill = false;

			table1.Add(yhbox1);
			tableChild = (Gtk.Table.TableChild)table1[yhbox1];
			tableChild.TopAttach = 5;
			tableChild.BottomAttach = 6;
			tableChild.LeftAttach = 1;
			tableChild.RightAttach = 2;
			tableChild.XOptions = Gtk.AttachOptions.Fill;
			tableChild.YOptions = Gtk.AttachOptions.Fill;

			// Row 7 holds the personal-account controls: the master switch, the client count, size
			// editing, stock display with its warehouse picker, and personal data transfer.
			yhbox2 = new yHBox();
			yhbox2.Name = "yhbox2";
			yhbox2.Spacing = 6;

			// The master switch is created sensitive and gets no Sensitive binding, so it stays
			// usable while the controls after it depend on view-model flags.
			checkWearLk = new yCheckButton();
			checkWearLk.CanFocus = true;
			checkWearLk.Name = "checkWearLk";
			checkWearLk.Label = Mono.Unix.Catalog.GetString("Включен");
			checkWearLk.DrawIndicator = true;
			checkWearLk.UseUnderline = true;
			yhbox2.Add(checkWearLk);
			boxChild = (Gtk.Box.BoxChild)yhbox2[checkWearLk];
			boxChild.Position = 0;
			boxChild.Expand = false;
			boxChild.Fill = false;

			// The arguments are minimum 0, maximum 1000000 and step 100, so the client count must
			// lie between 0 and 1000000.
			yspinWearLk = new ySpinButton(0D, 1000000D, 100D);
			yspinWearLk.Sensitive = false;
			yspinWearLk.CanFocus = true;
			yspinWearLk.Name = "yspinWearLk";
			yspinWearLk.Adjustment.PageIncrement = 10D;
			yspinWearLk.ClimbRate = 1D;
			yspinWearLk.Numeric = true;
			// Each of these assignments writes an initial value, and InitializeFromSource in
			// ConfigureDlg then sets ValueAsInt from NumberOfLkClient. The values set here are
			// only what the widget holds before binding.
			yspinWearLk.Value = 400D;
			yspinWearLk.ValueAsDecimal = 0m;
			yspinWearLk.ValueAsInt = 0;
			yhbox2.Add(yspinWearLk);
			boxChild = (Gtk.Box.BoxChild)yhbox2[yspinWearLk];
			boxChild.Position = 1;
			boxChild.Expand = false;
			boxChild.Fill = false;

			checkLkSizeEditing = new yCheckButton();
			checkLkSizeEditing.Sensitive = false;
			checkLkSizeEditing.CanFocus = true;
			checkLkSizeEditing.Name = "checkLkSizeEditing";
			checkLkSizeEditing.Label = Mono.Unix.Catalog.GetString("Редактирование размеров");
			checkLkSizeEditing.DrawIndicator = true;
			checkLkSizeEditing.UseUnderline = true;
			yhbox2.Add(checkLkSizeEditing);
			boxChild = (Gtk.Box.BoxChild)yhbox2[checkLkSizeEditing];
			boxChild.Position = 2;
			boxChild.Expand = false;
			boxChild.Fill = false;

			checkStockAvailability = new yCheckButton();
			checkStockAvailability.Sensitive = false;
			checkStockAvailability.CanFocus = true;
			checkStockAvailability.Name = "checkStockAvailability";
			checkStockAvailability.Label = Mono.Unix.Catalog.GetString("Показ остатков на складе");
			checkStockAvailability.DrawIndicator = true;
			checkStockAvailability.UseUnderline = true;
			yhbox2.Add(checkStockAvailability);
			boxChild = (Gtk.Box.BoxChild)yhbox2[checkStockAvailability];
			boxChild.Position = 3;
			boxChild.Expand = false;
			boxChild.Fill = false;

			// The range is 0 to 100 with step 1, so only warehouse ids 0 to 100 can be chosen, and
			// 0 is the all-warehouses choice named in the tooltip.
			spinStockAvailabilityWarehouse = new ySpinButton(0D, 100D, 1D);
			spinStockAvailabilityWarehouse.TooltipMarkup = "Id склада, который показывать. 0 все склады.";
			spinStockAvailabilityWarehouse.Sensitive = false;
			spinStockAvailabilityWarehouse.CanFocus = true;
			spinStockAvailabilityWarehouse.Name = "spinStockAvailabilityWarehouse";
			spinStockAvailabilityWarehouse.Adjustment.PageIncrement = 10D;
			spinStockAvailabilityWarehouse.ClimbRate = 1D;
			spinStockAvailabilityWarehouse.Numeric = true;
			spinStockAvailabilityWarehouse.ValueAsDecimal = 0m;
			spinStockAvailabilityWarehouse.ValueAsInt = 0;
			yhbox2.Add(spinStockAvailabilityWarehouse);
			boxChild = (Gtk.Box.BoxChild)yhbox2[spinStockAvailabilityWarehouse];
			boxChild.Position = 4;
			boxChild.Expand = false;
			boxChild.Fill = false;

			// Created sensitive. ConfigureDlg then gives it its own SensitivePersonalDataFunc
			// binding, so it does not follow SensitiveWearLkFunc like the neighbouring switches.
			checkPersonalDataEnable = new yCheckButton();
			checkPersonalDataEnable.TooltipMarkup = "Разрешает передачу персональных данных на постоматы и в мобильное приложение.";
			checkPersonalDataEnable.CanFocus = true;
			checkPersonalDataEnable.Name = "checkPersonalDataEnable";
			checkPersonalDataEnable.Label = Mono.Unix.Catalog.GetString("Передача персональных данных");
			checkPersonalDataEnable.DrawIndicator = true;
			checkPersonalDataEnable.UseUnderline = true;
			yhbox2.Add(checkPersonalDataEnable);
			boxChild = (Gtk.Box.BoxChild)yhbox2[checkPersonalDataEnable];
			boxChild.Position = 5;
			boxChild.Expand = false;
			boxChild.Fill = false;

			// Shares row 7 with labelWearLk. Both widgets are bound to VisibleWorkwearFeatures, so
			// the caption and its controls hide together.
			table1.Add(yhbox2);
			tableChild = (Gtk.Table.TableChild)table1[yhbox2];
			tableChild.TopAttach = 7;
			tableChild.BottomAttach = 8;
			tableChild.LeftAttach = 1;
			tableChild.RightAttach = 2;
			tableChild.XOptions = Gtk.AttachOptions.Fill;
			tableChild.YOptions = Gtk.AttachOptions.Fill;

			// Row 9 holds the postomat switch and the email duplication switch beside the
			// labelPostomats caption.
			yhbox3 = new yHBox();
			yhbox3.Name = "yhbox3";
			yhbox3.Spacing = 6;

			checkPostomats = new yCheckButton();
			checkPostomats.CanFocus = true;
			checkPostomats.Name = "checkPostomats";
			checkPostomats.Label = Mono.Unix.Catalog.GetString("Включены");
			checkPostomats.DrawIndicator = true;
			checkPostomats.UseUnderline = true;
			yhbox3.Add(checkPostomats);
			boxChild = (Gtk.Box.BoxChild)yhbox3[checkPostomats];
			boxChild.Position = 0;
			boxChild.Expand = false;
			boxChild.Fill = false;

			// No initial Sensitive value is set. Whether this switch is usable depends only on
			// SensitivePostamatFunc once ConfigureDlg has run.
			checkPostomatEmailNotification = new yCheckButton();
			checkPostomatEmailNotification.CanFocus = true;
			checkPostomatEmailNotification.Name = "checkPostomatEmailNotification";
			checkPostomatEmailNotification.Label = Mono.Unix.Catalog.GetString("Дублировать уведомления на Email");
			checkPostomatEmailNotification.DrawIndicator = true;
			checkPostomatEmailNotification.UseUnderline = true;
			yhbox3.Add(checkPostomatEmailNotification);
			boxChild = (Gtk.Box.BoxChild)yhbox3[checkPostomatEmailNotification];
			boxChild.Position = 1;
			boxChild.Expand = false;
			boxChild.Fill = false;

			table1.Add(yhbox3);
			tableChild = (Gtk.Table.TableChild)table1[yhbox3];
			tableChild.TopAttach = 9;
			tableChild.BottomAttach = 10;
			tableChild.LeftAttach = 1;
			tableChild.RightAttach = 2;
			tableChild.XOptions = Gtk.AttachOptions.Fill;
			tableChild.YOptions = Gtk.AttachOptions.Fill;

			// Caption for row 1, the display title. It carries the same tooltip as entryBaseTitle.
			ylabel1 = new yLabel();
			ylabel1.TooltipMarkup = "Название базы отображается в новом лаунчере. Название может быть на русском и с пробелами.";
			ylabel1.Name = "ylabel1";
			ylabel1.Xalign = 1F;
			ylabel1.LabelProp = Mono.Unix.Catalog.GetString("Отображаемое имя:");
			table1.Add(ylabel1);
			tableChild = (Gtk.Table.TableChild)table1[ylabel1];
			tableChild.TopAttach = 1;
			tableChild.BottomAttach = 2;
			tableChild.XOptions = Gtk.AttachOptions.Fill;
			tableChild.YOptions = Gtk.AttachOptions.Fill;

			ylabel2 = new yLabel();
			ylabel2.Name = "ylabel2";
			ylabel2.Xalign = 1F;
			ylabel2.LabelProp = Mono.Unix.Catalog.GetString("Guid базы:");
			table1.Add(ylabel2);
			tableChild = (Gtk.Table.TableChild)table1[ylabel2];
			tableChild.TopAttach = 5;
			tableChild.BottomAttach = 6;
			tableChild.XOptions = Gtk.AttachOptions.Fill;
			tableChild.YOptions = Gtk.AttachOptions.Fill;

			ylabel3 = new yLabel();
			ylabel3.Name = "ylabel3";
			ylabel3.Xalign = 1F;
			// Yalign 0 places the caption at the top of the tall comment row instead of its
			// vertical middle, so it lines up with the first line of text.
			ylabel3.Yalign = 0F;
			ylabel3.LabelProp = Mono.Unix.Catalog.GetString("Комментарий:");
			table1.Add(ylabel3);
			tableChild = (Gtk.Table.TableChild)table1[ylabel3];
			tableChild.TopAttach = 10;
			tableChild.BottomAttach = 11;
			tableChild.XOptions = Gtk.AttachOptions.Fill;
			tableChild.YOptions = Gtk.AttachOptions.Fill;

			// The table is the first child added to the notebook, which makes it page 0. The pages
			// appended in ConfigureDlg come after it.
			notebookMain.Add(table1);
			label3 = new Gtk.Label();
			label3.Name = "label3";
			label3.LabelProp = Mono.Unix.Catalog.GetString("Основное");
			// Sets the table page's tab caption. ShowAll then makes that caption widget visible on
			// its tab.
			notebookMain.SetTabLabel(table1, label3);
			label3.ShowAll();

			// Position 1 puts the notebook under the button row. Expand and Fill keep their
			// defaults, so the notebook takes the remaining height.
			vbox2.Add(notebookMain);
			boxChild = (Gtk.Box.BoxChild)vbox2[notebookMain];
			boxChild.Position = 1;

			Add(vbox2);
			// Shows the whole tree built so far. Pages appended later in ConfigureDlg are not
			// covered by this call, which is why each of them calls Show itself.
			if(Child != null)
				Child.ShowAll();
			// The view itself is left hidden, so it becomes visible only when something else shows
			// it, even though its contents are already shown.
			Hide();
		}
	}
}
