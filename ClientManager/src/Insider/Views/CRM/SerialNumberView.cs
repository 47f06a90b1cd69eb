/*
 * Edits a serial number record. After the generated layout is built, ConfigureDlg binds widgets
 * either to the entity (number, recall flag, expiry, comment) or to the view model (notification
 * settings, decoded components and the fields for composing a new number). The client and product
 * pickers take child view models supplied by the parent view model. The code-version radios are
 * set once from the view model and report back through their toggle handlers.
 */
using System;
using Gamma.Binding;
using Gamma.Binding.Converters;
using Gamma.Widgets;
using Gamma.Widgets.Additions;
using Insider.ViewModels.CRM;
using Mono.Unix;
using QS.Serial.Encoding;
using QS.Views.Dialog;
using Workwear.Tools.Features;
using BRAVEBEX.Inside.Domain.Production;
using Insider.Tools.Serial;

namespace Insider.Views.CRM
{
	public partial class SerialNumberView : EntityDialogViewBase<SerialNumberViewModel, BRAVEBEX.Inside.Domain.CRM.SerialNumber>
	{
		public SerialNumberView(SerialNumberViewModel viewModel) : base(viewModel)
		{
			// Build creates every widget that ConfigureDlg dereferences, so it has to run first.
			this.Build();
			ConfigureDlg();
			CommonButtonSubscription();
		}

		void ConfigureDlg()
		{
			yentryNumber.Binding.AddBinding(Entity, e => e.Number, w => w.Text).InitializeFromSource();
			
			ycheckRecall.Binding.AddBinding(Entity, e => e.Recall, w => w.Active).InitializeFromSource();
			dateActiveUntil.Binding.AddBinding(Entity, e => e.ActiveUntil, w => w.DateOrNull).InitializeFromSource();
			checkNotify.Binding.AddBinding(ViewModel, v => v.IsNotify, w => w.Active).InitializeFromSource();
			// The day count is enabled only while notification is on, so unticking IsNotify greys
			// the spin out.
			spinNotifyByDays.Binding
				.AddSource(ViewModel)
				.AddBinding(v => v.NotifyByDays, w => w.ValueAsInt)
				.AddBinding(v => v.IsNotify, w => w.Sensitive)
				.InitializeFromSource();
			
			entityClient.ViewModel = ViewModel.ClientEntryViewModel;
			
			textComment.Binding.AddBinding(Entity, v => v.Comment, w => w.Buffer.Text).InitializeFromSource();
			
			#region Разбор номера 

			// Both labels bind to the decoder objects rather than to the view model, so
			// OpenDecoder and PrivateDecoder must already exist when the dialog is built.
			ylabelOpenInfo.Binding.AddBinding(ViewModel.OpenDecoder, v => v.ComponentsText, w => w.Text)
			              .InitializeFromSource();

			ylabelPrivateInfo.Binding.AddBinding(ViewModel.PrivateDecoder, v => v.ComponentsText, w => w.Text)
			                 .InitializeFromSource();

			#endregion

			#region HT-версия

			// The radios are not bound, only initialised here; if the toggle handlers are already
			// connected, they just write the same value back.
			radioV2.Active = ViewModel.CodeVersion == 2;
			radioV3.Active = ViewModel.CodeVersion == 3;

			#endregion

			#region Создание записи номера

			ycheckCreateNumber.Binding.AddSource(ViewModel)
			                  .AddBinding(v => v.ChangingNumber, w => w.Active)
			                  .AddBinding(v => v.SensitiveCreateNumber, w => w.Sensitive)
			                  .InitializeFromSource();

			// One converter instance serves all three spin buttons, adapting their Value to the
			// view model's numeric properties.
			var intconv = new NumbersTypeConverter();
			yspinInstance.Binding.AddBinding(ViewModel, s => s.Instance, w => w.Value, intconv).InitializeFromSource();
			yspinUsers.Binding.AddBinding(ViewModel, s => s.Users, w => w.Value, intconv).InitializeFromSource();

			labelEmployee.Binding.AddBinding(ViewModel, v => v.VisibleEmployees, w => w.Visible).InitializeFromSource();
			spinEmployees.Binding
			             .AddSource(ViewModel)
			             .AddBinding(v => v.Employees, w => w.Value, intconv)
			             .AddBinding(v => v.VisibleEmployees, w => w.Visible)
			             .InitializeFromSource();

			dateCreate.Binding.AddBinding(ViewModel, s => s.CreateDate, w => w.Date).InitializeFromSource();
			dateEnd.Binding.AddBinding(ViewModel, s => s.ExpiryDate, w => w.DateOrNull).InitializeFromSource();

			entityProduct.ViewModel = ViewModel.ProductEntryViewModel;
			
			comboEdition.SetRenderTextFunc<ProductEdition>(x => x.Name);
			comboEdition.Binding.AddSource(ViewModel)
			            .AddBinding(v => v.Editions, w => w.ItemsList)
			            .AddBinding(s => s.ProductEdition, w => w.SelectedItem)
			            .InitializeFromSource();

			labelPaidFeatures.Binding.AddBinding(ViewModel, v => v.VisiblePaidFeatures, w => w.Visible).InitializeFromSource();
			checklistPaidFeatures.EnumType = typeof(PaidFeatures);
			// NONE is hidden so it cannot be ticked as an ordinary list item.
			checklistPaidFeatures.AddEnumToHideList(PaidFeatures.NONE);
			checklistPaidFeatures.Binding
			                     .AddSource(ViewModel)
			                     .AddBinding(v => v.VisiblePaidFeatures, w => w.Visible)
			                     .AddBinding(v => v.PaidFeatures, w => w.SelectedValuesList,
			                                 new EnumsListConverter<PaidFeatures>())
			                     .InitializeFromSource();

			// This binding runs one way only: a number that is not good is wrapped in a red span,
			// so "ABC" becomes <span foreground="red">ABC</span>.
			ylabelGeneratedNumber.Binding.AddFuncBinding(ViewModel,
			                                             g => g.IsGood
				                                             ? g.Number
				                                             : String.Format("<span foreground=\"red\">{0}</span>", g.Number),
			                                             w => w.LabelProp).InitializeFromSource();

			ybuttonReplaceSN.BindCommand(ViewModel.ReplaceSerialCommand);
			
			#endregion
		}
		protected void OnYcheckCreateNumberClicked(object sender, EventArgs e)
		{
			// The generation table's visibility is set from the checkbox state on each click.
			tableSerialV2.Visible = ycheckCreateNumber.Active;
		}


		protected void OnRadioV2Toggled(object sender, EventArgs e)
		{
			// Switching radios fires toggled on both buttons, including the one being deactivated,
			// so the Active check lets only the newly selected button set CodeVersion.
			if (radioV2.Active)
				ViewModel.CodeVersion = 2;
		}

		protected void OnRadioV3Toggled(object sender, EventArgs e)
		{
			if (radioV3.Active)
				ViewModel.CodeVersion = 3;
		}
	}
}
