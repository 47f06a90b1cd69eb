/*
 * Builds a GTK editing form for a Client and connects its fields to that entity. The constructor
 * first calls Build, which creates every widget, puts a button row above a notebook and leaves the
 * view itself hidden. ConfigureDlg then binds the name, city, e-mail, notification e-mail and
 * comment widgets to the matching Client properties through the Entity given by the base view, and
 * CommonButtonSubscription is called last. Build and ConfigureDlg share the widget fields, so
 * their order in the constructor matters. The notebook has two pages, but its tabs are hidden and
 * page 0 is selected, so only the information table is reachable.
 */
using System;

using QS.Views.Dialog;
using Insider.ViewModels.CRM;
using NLog;
using BRAVEBEX.Inside.Domain.CRM;
using BRAVEBEX.Project.Domain;
using QS.Widgets;
using Gamma.GtkWidgets;
using Gtk;
using Mono.Unix;

namespace Insider.Views.CRM
{
    /// <summary>
    /// The generic arguments tie this view to ClientViewModel and Client, so the Entity used in
    /// ConfigureDlg is a Client and the binding lambdas read its properties directly.
    /// </summary>
    public class ClientView : EntityDialogViewBase<ClientViewModel, Client>
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        private VBox vbox2;
        private HBox hbox1;
        private Button buttonSave;
        private Button buttonCancel;
        private VSeparator vseparator1;
        private Notebook notebook1;
        private Table table1;
        /// <summary>
        /// ValidatedEntry carries a ValidationMode, which yEntry does not; ConfigureDlg sets this
        /// one to multiemail.
        /// </summary>
        private ValidatedEntry entryEmailNotify;
        private ScrolledWindow GtkScrolledWindow;
        private yTextView ytextComments;
        private Label label4;
        private Label labelCity;
        private Label labelEmail;
        private Label labelEmailNotification;
        private Label labelName;
        private yEntry yentryCity;
        private ValidatedEntry yentryEmail;
        private yEntry yentryName;
        private Label label1;
        private Label label2;

        public ClientView(ClientViewModel viewModel) : base(viewModel)
        {
            // Build must come before ConfigureDlg, because every widget field stays null until
            // Build assigns it, and binding first would throw NullReferenceException.
            this.Build();

            ConfigureDlg();
            CommonButtonSubscription();
        }

        /// <summary>
        /// Each binding links one Client property to one widget property, and InitializeFromSource
        /// copies the entity's current value into the widget, so an existing client opens with its
        /// data shown.
        /// </summary>
        private void ConfigureDlg()
        {
            yentryName.Binding.AddBinding(Entity, e => e.Name, w => w.Text).InitializeFromSource();
            yentryCity.Binding.AddBinding(Entity, e => e.City, w => w.Text).InitializeFromSource();

            // The main e-mail uses the single-address mode, while the notification field below
            // uses multiemail, so it can hold more than one address.
            yentryEmail.ValidationMode = ValidationType.email;
            yentryEmail.Binding.AddBinding(Entity, e => e.Email, w => w.Text).InitializeFromSource();
            entryEmailNotify.ValidationMode = ValidationType.multiemail;
            entryEmailNotify.Binding.AddBinding(Entity, e => e.EmailNotification, w => w.Text).InitializeFromSource();
            
            // The comment view binds through Buffer.Text, because a GTK TextView keeps its content
            // in a TextBuffer, not in a Text property of its own.
            ytextComments.Binding.AddBinding(Entity, e => e.Comments, w => w.Buffer.Text).InitializeFromSource();

            // Page 0 is selected again after binding, and the tabs are hidden, so the user has no
            // control for switching to the second page.
            notebook1.CurrentPage = 0;
            notebook1.ShowTabs = false;
        }

        /// <summary>
        /// Widgets created in GTK# start invisible; nothing here is shown until ShowAll near the
        /// end, and the Stetic initialisation calls run before any widget is created.
        /// </summary>
        protected virtual void Build()
        {
            Stetic.Gui.Initialize(this);
            Stetic.BinContainer.Attach(this);
            this.Name = "Insider.Views.CRM.ClientView";
            // Container child Insider.Views.CRM.ClientView.Gtk.Container+ContainerChild
            this.vbox2 = new VBox();
            this.vbox2.Name = "vbox2";
            // Spacing 6 puts six pixels between the button row and the notebook.
            this.vbox2.Spacing = 6;
            // Container child vbox2.Gtk.Box+BoxChild
            this.hbox1 = new HBox();
            this.hbox1.Name = "hbox1";
            this.hbox1.Spacing = 6;
            // Container child hbox1.Gtk.Box+BoxChild
            this.buttonSave = new Button();
            this.buttonSave.CanFocus = true;
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.UseUnderline = true;
            this.buttonSave.Label = Catalog.GetString("Сохранить");
            Image saveImage = new Image();
            saveImage.Pixbuf = Stetic.IconLoader.LoadIcon(this, "gtk-floppy", IconSize.Menu);
            this.buttonSave.Image = saveImage;
            this.hbox1.Add(this.buttonSave);
            // Indexing the box with a widget returns its packing child, through which Position,
            // Expand and Fill are set after Add. Expand and Fill set to false keep the button at
            // its natural width.
            Box.BoxChild saveChild = ((Box.BoxChild)(this.hbox1[this.buttonSave]));
            saveChild.Position = 0;
            saveChild.Expand = false;
            saveChild.Fill = false;
            // Container child hbox1.Gtk.Box+BoxChild
            this.buttonCancel = new Button();
            this.buttonCancel.CanFocus = true;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseUnderline = true;
            this.buttonCancel.Label = Catalog.GetString("Отмена");
            Image cancelImage = new Image();
            cancelImage.Pixbuf = Stetic.IconLoader.LoadIcon(this, "gtk-revert-to-saved", IconSize.Menu);
            this.buttonCancel.Image = cancelImage;
            this.hbox1.Add(this.buttonCancel);
            Box.BoxChild cancelChild = ((Box.BoxChild)(this.hbox1[this.buttonCancel]));
            cancelChild.Position = 1;
            // Fill is left at its default, but with Expand false the box gives this button no
            // spare width, so it also keeps its natural size.
            cancelChild.Expand = false;
            // Container child hbox1.Gtk.Box+BoxChild
            this.vseparator1 = new VSeparator();
            this.vseparator1.Name = "vseparator1";
            this.hbox1.Add(this.vseparator1);
            Box.BoxChild separatorChild = ((Box.BoxChild)(this.hbox1[this.vseparator1]));
            // PackType.End packs the separator from the right edge of the row, apart from the two
            // buttons packed from the left.
            separatorChild.PackType = PackType.End;
            separatorChild.Position = 3;
            separatorChild.Expand = false;
            separatorChild.Fill = false;
            this.vbox2.Add(this.hbox1);
            Box.BoxChild buttonsChild = ((Box.BoxChild)(this.vbox2[this.hbox1]));
            buttonsChild.Position = 0;
            // Expand false keeps the button row at its natural height, and the notebook packed
            // below takes the remaining height.
            buttonsChild.Expand = false;
            buttonsChild.Fill = false;
            // Container child vbox2.Gtk.Box+BoxChild
            this.notebook1 = new Notebook();
            this.notebook1.CanFocus = true;
            this.notebook1.Name = "notebook1";
            this.notebook1.CurrentPage = 0;
            // Container child notebook1.Gtk.Notebook+NotebookChild
            this.table1 = new Table(5, 2, false);
            this.table1.Name = "table1";
            this.table1.RowSpacing = 6;
            this.table1.ColumnSpacing = 6;
            this.table1.BorderWidth = 3;
            // Container child table1.Gtk.Table+TableChild
            this.entryEmailNotify = new ValidatedEntry();
            this.entryEmailNotify.CanFocus = true;
            this.entryEmailNotify.Name = "entryEmailNotify";
            this.entryEmailNotify.IsEditable = true;
            // This field accepts up to 200 characters, against 45 for the single e-mail field.
            this.entryEmailNotify.MaxLength = 200;
            this.entryEmailNotify.InvisibleChar = '●';
            this.table1.Add(this.entryEmailNotify);
            Table.TableChild emailNotifyChild = ((Table.TableChild)(this.table1[this.entryEmailNotify]));
            // Top 3, Bottom 4, Left 1 and Right 2 give row 3 in the second column, beside the
            // notification label placed on the same rows in column 0.
            emailNotifyChild.TopAttach = 3;
            emailNotifyChild.BottomAttach = 4;
            emailNotifyChild.LeftAttach = 1;
            emailNotifyChild.RightAttach = 2;
            // Without Expand, this cell does not grow when the window is resized.
            emailNotifyChild.XOptions = AttachOptions.Fill;
            emailNotifyChild.YOptions = AttachOptions.Fill;
            // Container child table1.Gtk.Table+TableChild
            this.GtkScrolledWindow = new ScrolledWindow();
            this.GtkScrolledWindow.Name = "GtkScrolledWindow";
            this.GtkScrolledWindow.ShadowType = ShadowType.In;
            // Container child GtkScrolledWindow.Gtk.Container+ContainerChild
            this.ytextComments = new yTextView();
            this.ytextComments.CanFocus = true;
            this.ytextComments.Name = "ytextComments";
            this.GtkScrolledWindow.Add(this.ytextComments);
            this.table1.Add(this.GtkScrolledWindow);
            Table.TableChild commentsChild = ((Table.TableChild)(this.table1[this.GtkScrolledWindow]));
            // This cell sets no XOptions or YOptions, so it keeps the Table defaults of Expand and
            // Fill and is the only cell that grows with the window.
            commentsChild.TopAttach = 4;
            commentsChild.BottomAttach = 5;
            commentsChild.LeftAttach = 1;
            commentsChild.RightAttach = 2;
            // Container child table1.Gtk.Table+TableChild
            this.label4 = new Label();
            this.label4.Name = "label4";
            // Xalign 1 right-aligns each label, so its text ends next to the editor column.
            this.label4.Xalign = 1F;
            // Yalign 0 keeps this label at the top of its tall row, level with the first line of
            // the comment text.
            this.label4.Yalign = 0F;
            this.label4.LabelProp = Catalog.GetString("Комментарий:");
            this.table1.Add(this.label4);
            Table.TableChild commentsLabelChild = ((Table.TableChild)(this.table1[this.label4]));
            commentsLabelChild.TopAttach = 4;
            commentsLabelChild.BottomAttach = 5;
            commentsLabelChild.XOptions = AttachOptions.Fill;
            commentsLabelChild.YOptions = AttachOptions.Fill;
            // Container child table1.Gtk.Table+TableChild
            this.labelCity = new Label();
            this.labelCity.Name = "labelCity";
            this.labelCity.Xalign = 1F;
            this.labelCity.LabelProp = Catalog.GetString("Город:");
            this.table1.Add(this.labelCity);
            Table.TableChild cityLabelChild = ((Table.TableChild)(this.table1[this.labelCity]));
            // Rows 1 to 2 are table row 1 in column 0, next to the city entry placed on the same
            // rows in column 1.
            cityLabelChild.TopAttach = 1;
            cityLabelChild.BottomAttach = 2;
            cityLabelChild.XOptions = AttachOptions.Fill;
            cityLabelChild.YOptions = AttachOptions.Fill;
            // Container child table1.Gtk.Table+TableChild
            this.labelEmail = new Label();
            this.labelEmail.Name = "labelEmail";
            this.labelEmail.Xalign = 1F;
            this.labelEmail.LabelProp = Catalog.GetString("E-mail:");
            this.table1.Add(this.labelEmail);
            Table.TableChild emailLabelChild = ((Table.TableChild)(this.table1[this.labelEmail]));
            emailLabelChild.TopAttach = 2;
            emailLabelChild.BottomAttach = 3;
            emailLabelChild.XOptions = AttachOptions.Fill;
            emailLabelChild.YOptions = AttachOptions.Fill;
            // Container child table1.Gtk.Table+TableChild
            this.labelEmailNotification = new Label();
            this.labelEmailNotification.Name = "labelEmailNotification";
            this.labelEmailNotification.Xalign = 1F;
            this.labelEmailNotification.LabelProp = Catalog.GetString("E-mail для уведомлений:");
            this.table1.Add(this.labelEmailNotification);
            Table.TableChild emailNotificationLabelChild = ((Table.TableChild)(this.table1[this.labelEmailNotification]));
            emailNotificationLabelChild.TopAttach = 3;
            emailNotificationLabelChild.BottomAttach = 4;
            emailNotificationLabelChild.XOptions = AttachOptions.Fill;
            emailNotificationLabelChild.YOptions = AttachOptions.Fill;
            // Container child table1.Gtk.Table+TableChild
            this.labelName = new Label();
            this.labelName.Name = "labelName";
            this.labelName.Xalign = 1F;
            this.labelName.LabelProp = Catalog.GetString("Название:");
            this.table1.Add(this.labelName);
            Table.TableChild nameLabelChild = ((Table.TableChild)(this.table1[this.labelName]));
            // No attach edges are set, so the defaults of Add place this label at row 0, column 0.
            nameLabelChild.XOptions = AttachOptions.Fill;
            nameLabelChild.YOptions = AttachOptions.Fill;
            // Container child table1.Gtk.Table+TableChild
            this.yentryCity = new yEntry();
            this.yentryCity.CanFocus = true;
            this.yentryCity.Name = "yentryCity";
            this.yentryCity.IsEditable = true;
            this.yentryCity.MaxLength = 45;
            this.yentryCity.InvisibleChar = '●';
            this.table1.Add(this.yentryCity);
            Table.TableChild cityChild = ((Table.TableChild)(this.table1[this.yentryCity]));
            cityChild.TopAttach = 1;
            cityChild.BottomAttach = 2;
            cityChild.LeftAttach = 1;
            cityChild.RightAttach = 2;
            cityChild.XOptions = AttachOptions.Fill;
            cityChild.YOptions = AttachOptions.Fill;
            // Container child table1.Gtk.Table+TableChild
            this.yentryEmail = new ValidatedEntry();
            this.yentryEmail.CanFocus = true;
            this.yentryEmail.Name = "yentryEmail";
            this.yentryEmail.IsEditable = true;
            this.yentryEmail.MaxLength = 45;
            this.yentryEmail.InvisibleChar = '●';
            this.table1.Add(this.yentryEmail);
            Table.TableChild emailChild = ((Table.TableChild)(this.table1[this.yentryEmail]));
            emailChild.TopAttach = 2;
            emailChild.BottomAttach = 3;
            emailChild.LeftAttach = 1;
            emailChild.RightAttach = 2;
            emailChild.XOptions = AttachOptions.Fill;
            emailChild.YOptions = AttachOptions.Fill;
            // Container child table1.Gtk.Table+TableChild
            this.yentryName = new yEntry();
            this.yentryName.CanFocus = true;
            this.yentryName.Name = "yentryName";
            this.yentryName.IsEditable = true;
            // The name accepts up to 300 characters, the largest limit among the text entries.
            this.yentryName.MaxLength = 300;
            this.yentryName.InvisibleChar = '●';
            this.table1.Add(this.yentryName);
            Table.TableChild nameChild = ((Table.TableChild)(this.table1[this.yentryName]));
            // Top and Bottom keep their defaults of 0 and 1, so the name entry takes row 0 beside
            // its label.
            nameChild.LeftAttach = 1;
            nameChild.RightAttach = 2;
            nameChild.XOptions = AttachOptions.Fill;
            nameChild.YOptions = AttachOptions.Fill;
            // Adding the table first makes it notebook page 0, the page ConfigureDlg selects.
            this.notebook1.Add(this.table1);
            // Notebook tab
            this.label1 = new Label();
            this.label1.Name = "label1";
            this.label1.LabelProp = Catalog.GetString("Информация");
            // SetTabLabel replaces the default tab text with this label, though ConfigureDlg later
            // hides the tabs.
            this.notebook1.SetTabLabel(this.table1, this.label1);
            this.label1.ShowAll();
            // Notebook tab
            Label cloudPage = new Label();
            cloudPage.Visible = true;
            this.notebook1.Add(cloudPage);
            this.label2 = new Label();
            this.label2.Name = "label2";
            this.label2.LabelProp = Catalog.GetString("Учетки Облако");
            this.notebook1.SetTabLabel(cloudPage, this.label2);
            this.label2.ShowAll();
            this.vbox2.Add(this.notebook1);
            Box.BoxChild notebookChild = ((Box.BoxChild)(this.vbox2[this.notebook1]));
            // Only Position is set, so the notebook keeps the Box defaults of Expand and Fill and
            // takes the height the button row leaves free.
            notebookChild.Position = 1;
            this.Add(this.vbox2);
            // ShowAll makes the whole widget tree visible, and Hide then hides only this view,
            // leaving it to the code that shows this view to decide when it appears.
            if ((this.Child != null))
            {
                this.Child.ShowAll();
            }
            this.Hide();
        }
    }
}
