/*
 * Builds a dialog for marking bug reports as fixed, with an entry for the fixing version, a
 * description box, an optional frame listing users to notify, and confirm and cancel buttons.
 * Build creates the widgets and must run first, because the constructor uses the widget fields it
 * fills. The constructor binds the version and description to MarkAsFixedViewModel and ties the
 * buttons to its commands. It reads CanNotifyUsers once: when that flag is false, the recipients
 * frame is hidden and the nested list never gets a view model.
 */
using System;
using Gamma.GtkWidgets;
using Gdk;
using Gtk;
using Insider.ViewModels.Bug;
using QS.Bindings;
using Stetic;
using QS.ViewModels.Control;
using QS.Views.Control;
using QS.Views.Dialog;

namespace Insider.Views.Bug
{
	public class MarkAsFixedView : DialogViewBase<MarkAsFixedViewModel>
	{
		private global::Gamma.GtkWidgets.yVBox yvboxMain;

		private global::Gamma.GtkWidgets.yHBox yhboxVersion;

		private global::Gamma.GtkWidgets.yLabel ylabelVersion;

		private global::Gamma.GtkWidgets.yEntry yentryVersion;

		private global::Gamma.GtkWidgets.yLabel ylabelProblemDescription;

		private global::Gtk.ScrolledWindow scrolledwindowProblemDescription;

		private global::Gamma.GtkWidgets.yTextView ytextviewProblemDescription;

		private global::Gtk.Frame yframeRecipients;

		private global::QS.Views.Control.ChoiceListView choiceRecipientsView;

		private global::Gamma.GtkWidgets.yHBox yhboxButtons;

		private global::Gamma.GtkWidgets.yButton ybuttonConfirm;

		private global::Gamma.GtkWidgets.yButton ybuttonCancel;

		/// <summary>
		/// Lays out rows at positions 0 to 4: version row, description label, scrolled description,
		/// recipients frame and button row. The scrolled description (2) and the recipients frame
		/// (3) keep the default expand and fill, so they share any extra dialog height while the
		/// other rows keep their natural size.
		/// </summary>
		protected virtual void Build()
		{
			global::Stetic.Gui.Initialize(this);
			// Widget Insider.Views.Bug.MarkAsFixedView
			global::Stetic.BinContainer.Attach(this);
			this.Name = "Insider.Views.Bug.MarkAsFixedView";
			// Container child Insider.Views.Bug.MarkAsFixedView.Gtk.Container+ContainerChild
			this.yvboxMain = new global::Gamma.GtkWidgets.yVBox();
			this.yvboxMain.Name = "yvboxMain";
			this.yvboxMain.Spacing = 6;
			this.yvboxMain.BorderWidth = ((uint)(10));
			// Container child yvboxMain.Gtk.Box+BoxChild
			this.yhboxVersion = new global::Gamma.GtkWidgets.yHBox();
			this.yhboxVersion.Name = "yhboxVersion";
			this.yhboxVersion.Spacing = 6;
			// Container child yhboxVersion.Gtk.Box+BoxChild
			this.ylabelVersion = new global::Gamma.GtkWidgets.yLabel();
			this.ylabelVersion.Name = "ylabelVersion";
			// No Xalign is set on this caption, unlike the description label below, so it keeps
			// the label's default alignment.
			this.ylabelVersion.LabelProp = global::Mono.Unix.Catalog.GetString("Версия исправления:");
			this.yhboxVersion.Add(this.ylabelVersion);
			global::Gtk.Box.BoxChild w1 = ((global::Gtk.Box.BoxChild)(this.yhboxVersion[this.ylabelVersion]));
			w1.Position = 0;
			w1.Expand = false;
			w1.Fill = false;
			// Container child yhboxVersion.Gtk.Box+BoxChild
			this.yentryVersion = new global::Gamma.GtkWidgets.yEntry();
			this.yentryVersion.CanFocus = true;
			this.yentryVersion.Name = "yentryVersion";
			this.yhboxVersion.Add(this.yentryVersion);
			global::Gtk.Box.BoxChild w2 = ((global::Gtk.Box.BoxChild)(this.yhboxVersion[this.yentryVersion]));
			// The entry keeps the default expand, so it fills the row's width left over after the
			// caption.
			w2.Position = 1;
			this.yvboxMain.Add(this.yhboxVersion);
			global::Gtk.Box.BoxChild w3 = ((global::Gtk.Box.BoxChild)(this.yvboxMain[this.yhboxVersion]));
			w3.Position = 0;
			w3.Expand = false;
			w3.Fill = false;
			// Container child yvboxMain.Gtk.Box+BoxChild
			this.ylabelProblemDescription = new global::Gamma.GtkWidgets.yLabel();
			this.ylabelProblemDescription.Name = "ylabelProblemDescription";
			this.ylabelProblemDescription.Xalign = 0F;
			this.ylabelProblemDescription.LabelProp = global::Mono.Unix.Catalog.GetString("Описание проблемы:");
			this.yvboxMain.Add(this.ylabelProblemDescription);
			global::Gtk.Box.BoxChild w4 = ((global::Gtk.Box.BoxChild)(this.yvboxMain[this.ylabelProblemDescription]));
			w4.Position = 1;
			w4.Expand = false;
			w4.Fill = false;
			// Container child yvboxMain.Gtk.Box+BoxChild
			this.scrolledwindowProblemDescription = new global::Gtk.ScrolledWindow();
			// Gives the description area a minimum height of 100 pixels.
			this.scrolledwindowProblemDescription.HeightRequest = 100;
			this.scrolledwindowProblemDescription.Name = "scrolledwindowProblemDescription";
			this.scrolledwindowProblemDescription.ShadowType = global::Gtk.ShadowType.In;
			// Container child scrolledwindowProblemDescription.Gtk.Container+ContainerChild
			this.ytextviewProblemDescription = new global::Gamma.GtkWidgets.yTextView();
			this.ytextviewProblemDescription.CanFocus = true;
			this.ytextviewProblemDescription.Name = "ytextviewProblemDescription";
			this.ytextviewProblemDescription.WrapMode = global::Gtk.WrapMode.WordChar;
			this.scrolledwindowProblemDescription.Add(this.ytextviewProblemDescription);
			this.yvboxMain.Add(this.scrolledwindowProblemDescription);
			global::Gtk.Box.BoxChild w6 = ((global::Gtk.Box.BoxChild)(this.yvboxMain[this.scrolledwindowProblemDescription]));
			w6.Position = 2;
			// Container child yvboxMain.Gtk.Box+BoxChild
			this.yframeRecipients = new global::Gtk.Frame();
			this.yframeRecipients.Name = "yframeRecipients";
			this.yframeRecipients.Label = global::Mono.Unix.Catalog.GetString("Уведомить пользователей:");
			// Container child yframeRecipients.Gtk.Container+ContainerChild
			this.choiceRecipientsView = new global::QS.Views.Control.ChoiceListView();
			// Adds the button-press event mask so the choice list receives mouse clicks.
			this.choiceRecipientsView.Events = global::Gdk.EventMask.ButtonPressMask;
			this.choiceRecipientsView.Name = "choiceRecipientsView";
			this.yframeRecipients.Add(this.choiceRecipientsView);
			this.yvboxMain.Add(this.yframeRecipients);
			global::Gtk.Box.BoxChild w8 = ((global::Gtk.Box.BoxChild)(this.yvboxMain[this.yframeRecipients]));
			w8.Position = 3;
			// Container child yvboxMain.Gtk.Box+BoxChild
			this.yhboxButtons = new global::Gamma.GtkWidgets.yHBox();
			this.yhboxButtons.Name = "yhboxButtons";
			this.yhboxButtons.Spacing = 6;
			// Container child yhboxButtons.Gtk.Box+BoxChild
			this.ybuttonConfirm = new global::Gamma.GtkWidgets.yButton();
			this.ybuttonConfirm.CanFocus = true;
			this.ybuttonConfirm.Name = "ybuttonConfirm";
			this.ybuttonConfirm.UseUnderline = true;
			this.ybuttonConfirm.Label = global::Mono.Unix.Catalog.GetString("Подтвердить");
			global::Gtk.Image w9 = new global::Gtk.Image();
			w9.Pixbuf = global::Stetic.IconLoader.LoadIcon(this, "gtk-apply", global::Gtk.IconSize.Menu);
			this.ybuttonConfirm.Image = w9;
			this.yhboxButtons.Add(this.ybuttonConfirm);
			global::Gtk.Box.BoxChild w10 = ((global::Gtk.Box.BoxChild)(this.yhboxButtons[this.ybuttonConfirm]));
			// Both buttons are packed from the end, so confirm (position 0) sits at the far right
			// with cancel (position 1) to its left.
			w10.PackType = global::Gtk.PackType.End;
			w10.Position = 0;
			w10.Expand = false;
			w10.Fill = false;
			// Container child yhboxButtons.Gtk.Box+BoxChild
			this.ybuttonCancel = new global::Gamma.GtkWidgets.yButton();
			this.ybuttonCancel.CanFocus = true;
			this.ybuttonCancel.Name = "ybuttonCancel";
			this.ybuttonCancel.UseUnderline = true;
			this.ybuttonCancel.Label = global::Mono.Unix.Catalog.GetString("Отменить");
			global::Gtk.Image w11 = new global::Gtk.Image();
			w11.Pixbuf = global::Stetic.IconLoader.LoadIcon(this, "gtk-cancel", global::Gtk.IconSize.Menu);
			this.ybuttonCancel.Image = w11;
			this.yhboxButtons.Add(this.ybuttonCancel);
			global::Gtk.Box.BoxChild w12 = ((global::Gtk.Box.BoxChild)(this.yhboxButtons[this.ybuttonCancel]));
			w12.PackType = global::Gtk.PackType.End;
			w12.Position = 1;
			w12.Expand = false;
			w12.Fill = false;
			this.yvboxMain.Add(this.yhboxButtons);
			global::Gtk.Box.BoxChild w13 = ((global::Gtk.Box.BoxChild)(this.yvboxMain[this.yhboxButtons]));
			w13.Position = 4;
			w13.Expand = false;
			w13.Fill = false;
			this.Add(this.yvboxMain);
			// ShowAll makes every child visible, and the view itself is then hidden until its host
			// shows it. Because of this, the constructor's later Visible setting on the frame is
			// what decides whether the frame appears.
			if((this.Child != null)) {
				this.Child.ShowAll();
			}
			this.Hide();
		}

		public MarkAsFixedView(MarkAsFixedViewModel viewModel) : base(viewModel) {
			Build();

			// InitializeFromSource puts the view model's current FixedInVersion into the entry as
			// soon as the dialog is built.
			yentryVersion.Binding.AddBinding(ViewModel, vm => vm.FixedInVersion, w => w.Text).InitializeFromSource();
			// Binds the description to the text view's buffer text, starting from the view model's
			// current ProblemDescription.
			ytextviewProblemDescription.Binding.AddBinding(ViewModel, vm => vm.ProblemDescription, w => w.Buffer.Text).InitializeFromSource();

			// Clicks only run the view model's commands, so confirming and cancelling are handled
			// in MarkAsFixedViewModel.
			ybuttonConfirm.BindCommand(ViewModel.ConfirmCommand);
			ybuttonCancel.BindCommand(ViewModel.CancelCommand);

			// This must come after Build, because Build's ShowAll would otherwise make the frame
			// visible again. The flag is read only here, so a later change to CanNotifyUsers does
			// not show or hide the frame.
			yframeRecipients.Visible = ViewModel.CanNotifyUsers;
			// The recipient list gets its view model only when notification is allowed, so with
			// the flag off the hidden list is left without one.
			if(ViewModel.CanNotifyUsers)
				choiceRecipientsView.ViewModel = ViewModel.RecipientsViewModel;
		}
	}
}
