/*
 * Builds a dialog for changing the status of a batch of bug reports, with a line showing how many
 * reports will change, a combo for the new status, a comment box and confirm and cancel buttons.
 * Build creates and lays out the widgets, and the constructor calls it first because every widget
 * field is null until it runs. The constructor then writes the count into the info label and binds
 * the status combo and comment text to ChangeStatusViewModel, filling each widget from the view
 * model's current value. The buttons only trigger the view model's commands.
 */
using System;
using Gamma.GtkWidgets;
using Gdk;
using Gtk;
using Insider.ViewModels.Bug;
using Stetic;
using QS.Bindings;
using QS.Views.Dialog;

namespace Insider.Views.Bug
{
	public class ChangeStatusView : DialogViewBase<ChangeStatusViewModel>
	{
		private global::Gamma.GtkWidgets.yVBox yvboxMain;

		private global::Gamma.GtkWidgets.yLabel ylabelInfo;

		private global::Gamma.GtkWidgets.yHBox yhboxStatus;

		private global::Gamma.GtkWidgets.yLabel ylabelStatus;

		private global::Gamma.Widgets.yEnumComboBox comboStatus;

		private global::Gamma.GtkWidgets.yLabel ylabelComment;

		private global::Gtk.ScrolledWindow scrolledwindowComment;

		private global::Gamma.GtkWidgets.yTextView textviewComment;

		private global::Gamma.GtkWidgets.yHBox yhboxButtons;

		private global::Gamma.GtkWidgets.yButton ybuttonConfirm;

		private global::Gamma.GtkWidgets.yButton ybuttonCancel;

		/// <summary>
		/// Stacks five rows in a vertical box at positions 0 to 4: info label, status row, comment
		/// label, scrolled comment view and button row. Only the scrolled comment at position 3
		/// keeps the box's default expand and fill, so any extra dialog height goes to the comment
		/// box.
		/// </summary>
		protected virtual void Build()
		{
			global::Stetic.Gui.Initialize(this);
			// Widget Insider.Views.Bug.ChangeStatusView
			global::Stetic.BinContainer.Attach(this);
			this.Name = "Insider.Views.Bug.ChangeStatusView";
			// Container child Insider.Views.Bug.ChangeStatusView.Gtk.Container+ContainerChild
			this.yvboxMain = new global::Gamma.GtkWidgets.yVBox();
			this.yvboxMain.Name = "yvboxMain";
			this.yvboxMain.Spacing = 6;
			this.yvboxMain.BorderWidth = ((uint)(10));
			// Container child yvboxMain.Gtk.Box+BoxChild
			this.ylabelInfo = new global::Gamma.GtkWidgets.yLabel();
			this.ylabelInfo.Name = "ylabelInfo";
			// Xalign 0 left-aligns the text in its row.
			this.ylabelInfo.Xalign = 0F;
			this.ylabelInfo.LabelProp = global::Mono.Unix.Catalog.GetString("Будет изменено заявок:");
			this.yvboxMain.Add(this.ylabelInfo);
			global::Gtk.Box.BoxChild w1 = ((global::Gtk.Box.BoxChild)(this.yvboxMain[this.ylabelInfo]));
			w1.Position = 0;
			w1.Expand = false;
			w1.Fill = false;
			// Container child yvboxMain.Gtk.Box+BoxChild
			this.yhboxStatus = new global::Gamma.GtkWidgets.yHBox();
			this.yhboxStatus.Name = "yhboxStatus";
			this.yhboxStatus.Spacing = 6;
			// Container child yhboxStatus.Gtk.Box+BoxChild
			this.ylabelStatus = new global::Gamma.GtkWidgets.yLabel();
			this.ylabelStatus.Name = "ylabelStatus";
			// Xalign 1 right-aligns the caption against the combo beside it.
			this.ylabelStatus.Xalign = 1F;
			this.ylabelStatus.LabelProp = global::Mono.Unix.Catalog.GetString("Новый статус:");
			this.yhboxStatus.Add(this.ylabelStatus);
			global::Gtk.Box.BoxChild w2 = ((global::Gtk.Box.BoxChild)(this.yhboxStatus[this.ylabelStatus]));
			w2.Position = 0;
			w2.Expand = false;
			w2.Fill = false;
			// Container child yhboxStatus.Gtk.Box+BoxChild
			this.comboStatus = new global::Gamma.Widgets.yEnumComboBox();
			this.comboStatus.Name = "comboStatus";
			// These settings leave the combo with only the enum's own values, with no special
			// catch-all or negation entries.
			this.comboStatus.ShowSpecialStateAll = false;
			this.comboStatus.ShowSpecialStateNot = false;
			this.comboStatus.UseShortTitle = false;
			this.comboStatus.DefaultFirst = false;
			this.yhboxStatus.Add(this.comboStatus);
			global::Gtk.Box.BoxChild w3 = ((global::Gtk.Box.BoxChild)(this.yhboxStatus[this.comboStatus]));
			// Expand and fill are left at their defaults here, so the combo takes whatever width
			// the caption does not use.
			w3.Position = 1;
			this.yvboxMain.Add(this.yhboxStatus);
			global::Gtk.Box.BoxChild w4 = ((global::Gtk.Box.BoxChild)(this.yvboxMain[this.yhboxStatus]));
			w4.Position = 1;
			w4.Expand = false;
			w4.Fill = false;
			// Container child yvboxMain.Gtk.Box+BoxChild
			this.ylabelComment = new global::Gamma.GtkWidgets.yLabel();
			this.ylabelComment.Name = "ylabelComment";
			this.ylabelComment.Xalign = 0F;
			this.ylabelComment.LabelProp = global::Mono.Unix.Catalog.GetString("Комментарий:");
			this.yvboxMain.Add(this.ylabelComment);
			global::Gtk.Box.BoxChild w5 = ((global::Gtk.Box.BoxChild)(this.yvboxMain[this.ylabelComment]));
			w5.Position = 2;
			w5.Expand = false;
			w5.Fill = false;
			// Container child yvboxMain.Gtk.Box+BoxChild
			this.scrolledwindowComment = new global::Gtk.ScrolledWindow();
			// Gives the comment area a minimum height of 120 pixels even while it is empty.
			this.scrolledwindowComment.HeightRequest = 120;
			this.scrolledwindowComment.Name = "scrolledwindowComment";
			this.scrolledwindowComment.ShadowType = global::Gtk.ShadowType.In;
			// Container child scrolledwindowComment.Gtk.Container+ContainerChild
			this.textviewComment = new global::Gamma.GtkWidgets.yTextView();
			this.textviewComment.CanFocus = true;
			this.textviewComment.Name = "textviewComment";
			// WordChar wraps at word boundaries and falls back to breaking inside a word that is
			// too long for one line.
			this.textviewComment.WrapMode = global::Gtk.WrapMode.WordChar;
			this.scrolledwindowComment.Add(this.textviewComment);
			this.yvboxMain.Add(this.scrolledwindowComment);
			global::Gtk.Box.BoxChild w7 = ((global::Gtk.Box.BoxChild)(this.yvboxMain[this.scrolledwindowComment]));
			w7.Position = 3;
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
			global::Gtk.Image w8 = new global::Gtk.Image();
			w8.Pixbuf = global::Stetic.IconLoader.LoadIcon(this, "gtk-apply", global::Gtk.IconSize.Menu);
			this.ybuttonConfirm.Image = w8;
			this.yhboxButtons.Add(this.ybuttonConfirm);
			global::Gtk.Box.BoxChild w9 = ((global::Gtk.Box.BoxChild)(this.yhboxButtons[this.ybuttonConfirm]));
			// Both buttons are packed from the end, so position 0 puts confirm at the far right
			// and cancel (position 1) just to its left.
			w9.PackType = global::Gtk.PackType.End;
			w9.Position = 0;
			w9.Expand = false;
			w9.Fill = false;
			// Container child yhboxButtons.Gtk.Box+BoxChild
			this.ybuttonCancel = new global::Gamma.GtkWidgets.yButton();
			this.ybuttonCancel.CanFocus = true;
			this.ybuttonCancel.Name = "ybuttonCancel";
			this.ybuttonCancel.UseUnderline = true;
			this.ybuttonCancel.Label = global::Mono.Unix.Catalog.GetString("Отменить");
			global::Gtk.Image w10 = new global::Gtk.Image();
			w10.Pixbuf = global::Stetic.IconLoader.LoadIcon(this, "gtk-cancel", global::Gtk.IconSize.Menu);
			this.ybuttonCancel.Image = w10;
			this.yhboxButtons.Add(this.ybuttonCancel);
			global::Gtk.Box.BoxChild w11 = ((global::Gtk.Box.BoxChild)(this.yhboxButtons[this.ybuttonCancel]));
			w11.PackType = global::Gtk.PackType.End;
			w11.Position = 1;
			w11.Expand = false;
			w11.Fill = false;
			this.yvboxMain.Add(this.yhboxButtons);
			global::Gtk.Box.BoxChild w12 = ((global::Gtk.Box.BoxChild)(this.yvboxMain[this.yhboxButtons]));
			w12.Position = 4;
			w12.Expand = false;
			w12.Fill = false;
			this.Add(this.yvboxMain);
			// ShowAll marks the whole widget tree visible, but the view itself is then hidden and
			// stays so until its dialog host shows it.
			if((this.Child != null)) {
				this.Child.ShowAll();
			}
			this.Hide();
		}

		public ChangeStatusView(ChangeStatusViewModel viewModel) : base(viewModel) {
			Build();

			// Overwrites the design-time caption once with the count, so a BugCount of 3 ends the
			// text with "3". This is not a binding, so a later change to BugCount does not update
			// the label.
			ylabelInfo.LabelProp = $"Будет изменено заявок: {ViewModel.BugCount}";

			// The enum type must be set before the binding below, so the combo already has items
			// when InitializeFromSource pushes the current Status into it.
			comboStatus.ItemsEnum = typeof(BRAVEBEX.Inside.Domain.Bug.BugStatus);
			// Binds Status to the selection, which may be null. InitializeFromSource copies the
			// view model's value into the combo now instead of waiting for a change.
			comboStatus.Binding.AddBinding(viewModel, vm => vm.Status, w => w.SelectedItemOrNull).InitializeFromSource();

			// Binds the comment to the text view's buffer text and loads the current Comment into
			// it.
			textviewComment.Binding.AddBinding(viewModel, vm => vm.Comment, w => w.Buffer.Text).InitializeFromSource();

			// Clicks run the view model's commands, so confirm and cancel behaviour lives entirely
			// in ChangeStatusViewModel.
			ybuttonConfirm.BindCommand(viewModel.ConfirmCommand);
			ybuttonCancel.BindCommand(viewModel.CancelCommand);
		}
	}
}
