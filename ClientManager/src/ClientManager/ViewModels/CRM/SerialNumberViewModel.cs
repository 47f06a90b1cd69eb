/*
 * Drives the dialog for one stored serial number: it decodes the stored number through two
 * decoders and lets the user build a replacement with a version 2 or version 3 generator. Each
 * field setter writes into the generators only when its value really changes, and CodeVersion
 * picks which generator supplies Number and IsGood. Change notices from the generators and the
 * entity are relayed as this view model's own, keeping the replace command current. FillGenerator
 * seeds fields from the decoded stored number; ReplaceSerial writes the generated number back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Autofac;
using Autofac.Core;
using ClientManager.ViewModels.Production;
using ClientManager.Tools.Serial;
using Insider.Journal.ViewModels.CRM;
using QSOrmProject;
using QSProjectsLib;
using QS.Navigation;
using QS.DomainModel.Entity;
using QS.DomainModel.UoW;
using BRAVEBEX.Project.Domain;
using QS.Serial.Encoding;
using QS.Utilities;
using QS.Validation;
using QS.Bindings;
using QS.ViewModels.Control.EEVM;
using QS.ViewModels.Dialog;
using BRAVEBEX.Project.Services;
using QS.Updater;
using BRAVEBEX.Inside.Domain.CRM;
using BRAVEBEX.Inside.Domain.Production;
using Workwear.Tools.Features;
using Insider.Journal.ViewModels.Production;

namespace Insider.ViewModels.CRM
{
	public class SerialNumberViewModel : EntityDialogViewModelBase<SerialNumber>
	{
		public ILifetimeScope AutofacScope;
		public EntityEntryViewModel<Client> ClientEntryViewModel;
		public EntityEntryViewModel<Product> ProductEntryViewModel;

		public readonly PrivateSNDecoder PrivateDecoder;
		public readonly SerialNumberEncoder OpenDecoder;
		readonly SerialV2Generator serialV2Generator;
		readonly SerialV3Generator serialV3Generator;

		public SerialNumberViewModel (
			IEntityUoWBuilder uowBuilder, 
			IUnitOfWorkFactory unitOfWorkFactory,
			INavigationManager navigation,
			ILifetimeScope autofacScope,
			PrivateSNDecoder privateDecoder,
			SerialNumberEncoder openDecoder,
			SerialV2Generator serialV2Generator,
			SerialV3Generator serialV3Generator,
			IValidator validator = null) : base(uowBuilder, unitOfWorkFactory, navigation, validator)
		{
			AutofacScope = autofacScope ?? throw new ArgumentNullException(nameof(autofacScope));
			PrivateDecoder = privateDecoder ?? throw new ArgumentNullException(nameof(privateDecoder));
			OpenDecoder = openDecoder ?? throw new ArgumentNullException(nameof(openDecoder));
			this.serialV2Generator = serialV2Generator ?? throw new ArgumentNullException(nameof(serialV2Generator));
			this.serialV3Generator = serialV3Generator ?? throw new ArgumentNullException(nameof(serialV3Generator));
			// The command is enabled only while IsGood holds; the handler below re-queries it
			// whenever IsGood is announced, which happens when CodeVersion or a generator's Number
			// changes.
			ReplaceSerialCommand = new DelegateCommand(ReplaceSerial, () => SensitiveReplaceSerial);
			PropertyChanged += (sender, e) => {
				if(e.PropertyName == nameof(IsGood))
					ReplaceSerialCommand.RaiseCanExecuteChanged();
			};

			var entryBuilder = new CommonEEVMBuilderFactory<SerialNumber>(this, Entity, UoW, navigation){
				AutofacScope = AutofacScope
			};

			ClientEntryViewModel = entryBuilder.ForProperty(x => x.Client)
				.UseViewModelJournalAndAutocompleter<ClientJournalViewModel>() 
				.UseViewModelDialog<ClientViewModel>()
				.Finish();

			// This builder binds to the view model itself, so choosing a product goes through the
			// Product setter and reaches both generators instead of being stored on the entity.
			var viewModelEntryBuilder = new CommonEEVMBuilderFactory<SerialNumberViewModel>(this, this, UoW, navigation){
				AutofacScope = AutofacScope
			};

			ProductEntryViewModel = viewModelEntryBuilder.ForProperty(x => x.Product)
				.UseViewModelJournalAndAutocompleter<ProductJournalViewModel>()
				.UseViewModelDialog<ProductViewModel>()
				.Finish();

			// Loading the stored number here lets SensitiveCreateNumber and FillGenerator read its
			// decoded fields from the start.
			PrivateDecoder.Number = OpenDecoder.Number = Entity.Number;
			ClientId = (ushort)(Entity.Client?.Id ?? 0);

			Entity.PropertyChanged += Entity_PropertyChanged;

			this.serialV2Generator.PropertyChanged += SerialGenerator_PropertyChanged;
			this.serialV3Generator.PropertyChanged += SerialGenerator_PropertyChanged;
			// A new serial number starts with product id 2 preselected, which also passes into
			// both generators.
			if (Entity.Id == 0)
				Product = UoW.GetById<Product>(2);
		}

		#region Чекбоксы

		public bool SensitiveCreateNumber {
			get {
				// && binds tighter than ||, so this is true for an empty number, or for one that
				// decodes validly as version 2 or 3.
				return String.IsNullOrWhiteSpace(Entity.Number) || PrivateDecoder.IsValid && ( PrivateDecoder.CodeVersion == 2 || PrivateDecoder.CodeVersion == 3 );
			}
		}

		public DelegateCommand ReplaceSerialCommand { get; }

		public bool SensitiveReplaceSerial {
			get {
				return IsGood;
			}
		}

		bool changingNumber;
		///<summary>
		///Учитывая, что действия на форме разбиты на 2 части, требуется активировать генератор
		///при переключении на необходимую страницу с чекбокса вручную. Это поле и исполнит эту роль.
		///</summary>
		public virtual bool ChangingNumber {
			get { return changingNumber;} 
			set { 
				SetField(ref changingNumber, value, () => ChangingNumber);
				// Only switching on fills the fields; switching off leaves the generators as they
				// are.
				if (value)
					FillGenerator();
			}
		}

		#endregion Чекбоксы

		#region Работа с данными

		private int codeVersion = 3;

		[PropertyChangedAlso(nameof(VisibleEmployees))]
		[PropertyChangedAlso(nameof(VisiblePaidFeatures))]
		[PropertyChangedAlso(nameof(Number))]
		[PropertyChangedAlso(nameof(IsGood))]
		public int CodeVersion {
			get { return codeVersion;} 
			set { SetField (ref codeVersion, value, () => CodeVersion); }
		}

		public IList<ProductEdition> Editions => Product?.Editions;

		public bool IsNotify {
			get => Entity.IsNotify;
			set => Entity.IsNotify = value;
		}

		public int NotifyByDays {
			get => Entity.NotifyByDays;
			set => Entity.NotifyByDays = value;
		}

		public bool VisibleEmployees => CodeVersion == 3;
		public bool VisiblePaidFeatures => CodeVersion == 3;

		private ushort clientId;

		public ushort ClientId {
			get { return clientId; }
			set
			{
				// SetField returns true only on a real change, so generators are written only
				// then; Employees and PaidFeatures below go only to the version 3 generator, which
				// alone has them.
				if(SetField(ref clientId, value, () => ClientId))
					serialV2Generator.ClientId = serialV3Generator.ClientId = value;
			}
		}

		Product product;
		[PropertyChangedAlso(nameof(Editions))]
		public Product Product
		{
			get { return product; }
			set {
				if(SetField(ref product, value, () => Product))
					serialV2Generator.Product = serialV3Generator.Product = value;
			}
		}

		ProductEdition productEdition;
		public ProductEdition ProductEdition {
			get { return productEdition;}
			set {
				if (SetField(ref productEdition, value, () => ProductEdition))
					serialV2Generator.ProductEdition = serialV3Generator.ProductEdition = value;
			}
		}

		byte instance;
		public byte Instance {
			get { return instance;}
			set {
				if(SetField(ref instance, value, () => Instance))
					serialV2Generator.Instance = serialV3Generator.Instance = value;
			}
		}

		ushort employees;
		public ushort Employees {
			get => employees; 
			set {
				if(SetField (ref employees, value, () => Employees))
					serialV3Generator.Employees = value;
			}
		}

		ushort users;
		public ushort Users {
			get { return users;}
			set {
				if(SetField (ref users, value, () => Users))
					serialV2Generator.Users = serialV3Generator.Users = value;
			}
		}

		DateTime createDate;
		public DateTime CreateDate {
			get { return createDate;}
			set {
				if(SetField (ref createDate, value, () => CreateDate))
					serialV2Generator.CreateDate = serialV3Generator.CreateDate = value;
			}
		}

		DateTime? expiryDate;
		public DateTime? ExpiryDate {
			get { return expiryDate;}
			set {
				if(SetField (ref expiryDate, value, () => ExpiryDate))
					serialV2Generator.ExpiryDate = serialV3Generator.ExpiryDate = value;
			}
		}

		IList<PaidFeatures> paidFeatures = new List<PaidFeatures>();
		public IList<PaidFeatures> PaidFeatures {
			get => paidFeatures;
			set {
				// Only assigning a new list updates the generator; adding to the current list does
				// not. The flag values are summed, so features worth 1 and 4 give 5.
				if(SetField (ref paidFeatures, value, () => PaidFeatures))
					serialV3Generator.PaidFeatures = (uint)paidFeatures.Sum(x => (long)x);
			}
		}

		public string Number {
			// Any version other than 2 uses the version 3 generator.
			get => CodeVersion == 2 ? serialV2Generator.Number : serialV3Generator.Number;
		}

		public bool IsGood {
			get => CodeVersion == 2 ? serialV2Generator.IsGood : serialV3Generator.IsGood;
		}

		#endregion Работа с данными

		#region Обработчики изменения данных

		void SerialGenerator_PropertyChanged (object sender, PropertyChangedEventArgs e)
		{
			// Both generators feed this handler, so a change in the inactive one also raises these
			// notices.
			if(e.PropertyName == "Number")
			{
				OnPropertyChanged(nameof(SensitiveReplaceSerial));
				OnPropertyChanged(nameof(IsGood));
				OnPropertyChanged(nameof(Number));
			}
		}

		private void Entity_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if(e.PropertyName == "Number")
			{
				PrivateDecoder.Number = OpenDecoder.Number = Entity.Number;
				OnPropertyChanged(nameof(SensitiveCreateNumber));
			}
			// IsNotify and NotifyByDays share names with the entity's properties, so the notice is
			// relayed under the same name.
			if(e.PropertyName == nameof(Entity.IsNotify) || e.PropertyName == nameof(Entity.NotifyByDays))
				OnPropertyChanged(e.PropertyName);
			if(e.PropertyName == "Client"){
				// A new client changes both the client id and the instance, and both are pushed to
				// the generators.
				ClientId = (ushort)(Entity.Client?.Id ?? 0);
				Instance = GetInstanceForClient();
			}
		}

		#endregion Обработчики изменения данных

		#region Работа с классом генератора

		///<summary>
		/// Данные в движке будут перезаписаны при каждом включении радиокнопки, либо перегенерации.
		/// Потому пока нет смысла сохранять связь с данными генератора. 
		///</summary>
		void FillGenerator()
		{
			ClientId = (ushort)(Entity.Client?.Id ?? 0);
			// A decodable stored number keeps its register date, instance and user count;
			// otherwise today, the next free instance and zero users are used.
			CreateDate = (PrivateDecoder.IsValid) ? PrivateDecoder.RegisterDate : DateTime.Today;
			Instance = (PrivateDecoder.IsValid) ? PrivateDecoder.Instance : GetInstanceForClient();
			Users = (ushort)(PrivateDecoder.IsValid ? PrivateDecoder.Users : 0);;
		}

		byte GetInstanceForClient()
		{
			// No client gives 0, which IsGood rejects; a client without numbers starts at 1; a
			// number already in the client's list keeps its instance; otherwise the largest plus
			// one, so 1 and 3 give 4, and 255 wraps to 0 through the byte cast.
			if (Entity.Client == null)
				return 0;
			if (!Entity.Client.SerialNumbers.Any())
				return 1;
			var me = Entity.Client.SerialNumbers.FirstOrDefault(x => x.Id == Entity.Id);
			if (me != null)
				return me.Instance;
			return (byte)(Entity.Client.SerialNumbers.Max(x => x.Instance) + 1);
		}

		///<summary>
		///Заменяет введённый номер на новый, как основную лицензию
		///</summary>
		public void ReplaceSerial()
		{
			Entity.Number = Number;
			Entity.Instance = Instance;
			// An existing end date is kept; an empty one becomes one year after the create date.
			if(!Entity.ActiveUntil.HasValue)
				Entity.ActiveUntil = CreateDate.AddYears(1);
		}

		///<summary>
		///Заполняет поля информацией из старого номера. Реализован только
		///для прав доступа пользователя
		///</summary>
		public void CopyFrom(int serialNumberId)
		{
			var number = UoW.GetById<SerialNumber>(serialNumberId);
			// Switching on first fills from the current stored number; the user count set there is
			// overwritten below by the copied number's value, while the create date stays.
			ChangingNumber = true;
			// If the entity announces this change, Entity_PropertyChanged updates ClientId and
			// Instance.
			Entity.Client = number.Client;
			// A separate decoder reads the copied number so the dialog's own decoders keep the
			// stored one.
			var decoder = new PrivateSNDecoder();
			decoder.Number = number.Number;
			Product = UoW.GetById<Product>(decoder.ProductId);
			ProductEdition = Product?.Editions.FirstOrDefault(x => x.CodeNumber == decoder.EditionId);
			Users = decoder.Users;
			Employees = decoder.Employees;
			// Each nonzero enum member whose bits are set in the copied flags is chosen, so flags
			// 5 select the members worth 1 and 4; assigning the list recomputes the generator's
			// sum.
			PaidFeatures = Enum.GetValues(typeof(PaidFeatures)).Cast<PaidFeatures>().Where(f => f != 0 && (decoder.PaidFeaturesFlags & (uint)f) != 0).ToList();
		}
	}
	#endregion Работа с классом генератора
}
