/*
 * Represents one cloud database record: its names, owning account, hosting server, product,
 * per-feature switches, and the child lists of user accesses and API tokens. DatabaseMap persists
 * it to the bases table, so the members are virtual for NHibernate. Apart from plain data it
 * derives two things: a display title, and a MySQL connection string to the real schema on its
 * server, which DatabaseParametersViewModel uses to read that schema directly. Validation checks
 * that a GUID is not shared with another database, but only when the caller supplies a repository
 * in the validation context.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using MySqlConnector;
using QS.DomainModel.Entity;
using QS.Extensions.Observable.Collections.List;
using BRAVEBEX.Cloud.Repositories;
using BRAVEBEX.Inside.Domain.Production;

namespace BRAVEBEX.Inside.Domain.Cloud
{
	[Appellative(
		Gender = GrammaticalGender.Feminine,
		NominativePlural = "базы данных",
		Nominative = "база данных"
		)]
	public class Database : PropertyChangedBase, IDomainObject, IValidatableObject
	{
		/// <summary>
		/// Assigned by the database on insert (see DatabaseMap) and 0 on an unsaved object;
		/// Validate compares it with the Id of a database found by the same GUID.
		/// </summary>
		public virtual int Id { get; set; }

		string baseName;

		[Display(Name = "Имя для пользователя")]
		public virtual string BaseName {
			get => baseName;
			set => SetField(ref baseName, value, () => BaseName);
		}

		string baseTitle;

		[Display(Name = "Отображаемое имя")]
		public virtual string BaseTitle {
			get => baseTitle;
			set => SetField(ref baseTitle, value, () => BaseTitle);
		}

		string realName;

		/// <summary>
		/// The schema name on the server. ServiceConnectionStringBuilder uses this name, not
		/// BaseName or BaseTitle, as the database to open.
		/// </summary>
		[Display(Name = "Реальное имя")]
		public virtual string RealName {
			get => realName;
			set => SetField(ref realName, value, () => RealName);
		}

		Guid? baseGuid;

		/// <summary>
		/// Optional. When set, Validate requires that no other database record carries the same
		/// GUID.
		/// </summary>
		[Display(Name = "Guid базы")]
		public virtual Guid? BaseGuid {
			get => baseGuid;
			set => SetField(ref baseGuid, value, () => BaseGuid);
		}

		string comments;

		[Display(Name = "Комментарий")]
		public virtual string Comments {
			get => comments;
			set => SetField(ref comments, value, () => Comments);
		}

		Account account;

		[Display(Name = "Учетная запись")]
		public virtual Account Account {
			get => account;
			set => SetField(ref account, value, () => Account);
		}

		SqlServer server;

		[Display(Name = "Сервер")]
		public virtual SqlServer Server {
			get => server;
			set => SetField(ref server, value, () => Server);
		}

		Product product;

		[Display(Name = "Продукт")]
		public virtual Product Product {
			get => product;
			set => SetField(ref product, value, () => Product);
		}

		bool enableWearLk;

		[Display(Name = "Личный кабинет сотрудника")]
		public virtual bool EnableWearLk {
			get => enableWearLk;
			set => SetField(ref enableWearLk, value, () => EnableWearLk);
		}

		bool enableSizeEditing;

		[Display(Name = "Редактирование размеров")]
		public virtual bool EnableSizeEditing {
			get => enableSizeEditing;
			set => SetField(ref enableSizeEditing, value, () => EnableSizeEditing);
		}

		bool enableClaimsLk;

		[Display(Name = "Обращения")]
		public virtual bool EnableClaimsLk {
			get => enableClaimsLk;
			set => SetField(ref enableClaimsLk, value, () => EnableClaimsLk);
		}

		bool enableRatingLk;

		[Display(Name = "Отзывы")]
		public virtual bool EnableRatingLk {
			get => enableRatingLk;
			set => SetField(ref enableRatingLk, value, () => EnableRatingLk);
		}

		bool enableStockAvailability;

		[Display(Name = "Показ остатков на складе")]
		public virtual bool EnableStockAvailability {
			get => enableStockAvailability;
			set => SetField(ref enableStockAvailability, value, () => EnableStockAvailability);
		}

		bool enableWashingLk;

		[Display(Name = "Стирка")]
		public virtual bool EnableWashingLk {
			get => enableWashingLk;
			set => SetField(ref enableWashingLk, value, () => EnableWashingLk);
		}

		bool enableSpeccoin;

		[Display(Name = "Спецкойны")]
		public virtual bool EnableSpeccoin {
			get => enableSpeccoin;
			set => SetField(ref enableSpeccoin, value, () => EnableSpeccoin);
		}

		bool enablePostomats;

		[Display(Name = "Постоматы")]
		public virtual bool EnablePostomats {
			get => enablePostomats;
			set => SetField(ref enablePostomats, value, () => EnablePostomats);
		}

		bool enableVisit;

		[Display(Name = "Запись на склад")]
		public virtual bool EnableVisit {
			get => enableVisit;
			set => SetField(ref enableVisit, value, () => EnableVisit);
		}

		bool enablePostamatEmailNotification;

		[Display(Name = "Дублировать уведомления постоматов на Email")]
		public virtual bool EnablePostamatEmailNotification {
			get => enablePostamatEmailNotification;
			set => SetField(ref enablePostamatEmailNotification, value, () => EnablePostamatEmailNotification);
		}

		bool personalDataEnable;

		[Display(Name = "Передача персональных данных")]
		public virtual bool PersonalDataEnable {
			get => personalDataEnable;
			set => SetField(ref personalDataEnable, value, () => PersonalDataEnable);
		}

		bool catalog;

		[Display(Name = "Каталог продукции")]
		public virtual bool Catalog {
			get => catalog;
			set => SetField(ref catalog, value, () => Catalog);
		}

		bool choiceNomenclatureLk;

		[Display(Name = "Выбор номенклатуры")]
		public virtual bool ChoiceNomenclatureLk {
			get => choiceNomenclatureLk;
			set => SetField(ref choiceNomenclatureLk, value, () => ChoiceNomenclatureLk);
		}

		bool headFeaturesLk;

		[Display(Name = "Управление подчинёнными")]
		public virtual bool HeadFeaturesLk {
			get => headFeaturesLk;
			set => SetField(ref headFeaturesLk, value, () => HeadFeaturesLk);
		}

		int numberOfLkClient;

		[Display(Name = "Количество клиентов личного кабинета")]
		public virtual int NumberOfLkClient {
			get => numberOfLkClient;
			set => SetField(ref numberOfLkClient, value, () => NumberOfLkClient);
		}

		int? stockAvailabilityWarehouse;

		[Display(Name = "Склад для показа остатков")]
		public virtual int? StockAvailabilityWarehouse {
			get => stockAvailabilityWarehouse;
			set => SetField(ref stockAvailabilityWarehouse, value, () => StockAvailabilityWarehouse);
		}

		/// <summary>
		/// Starts as an empty list, so a new database never has a null collection. DatabaseMap
		/// cascades saves and orphan deletes from it, and the same holds for Tokens below.
		/// </summary>
		IObservableList<BaseAccess> accesses = new ObservableList<BaseAccess>();

		[Display(Name = "Доступ пользователей")]
		public virtual IObservableList<BaseAccess> Accesses {
			get => accesses;
			set => SetField(ref accesses, value, () => Accesses);
		}

		IObservableList<ApiToken> tokens = new ObservableList<ApiToken>();

		[Display(Name = "Токены API")]
		public virtual IObservableList<ApiToken> Tokens {
			get => tokens;
			set => SetField(ref tokens, value, () => Tokens);
		}

		/// <summary>
		/// BaseTitle wins whenever it is not null: BaseTitle "Main" with BaseName "db1" gives
		/// "Main", and a null BaseTitle gives "db1".
		/// </summary>
		public virtual string Title => BaseTitle ?? BaseName;

		/// <summary>
		/// Builds a new builder on each read from the server's service login, so Server must be
		/// set. ServerAddress is either a host alone or host:port: "host:3307" gives Server "host"
		/// and Port 3307, while a bare "host" leaves the builder's default port.
		/// </summary>
		public virtual MySqlConnectionStringBuilder ServiceConnectionStringBuilder {
			get {
				var address = Server.ServerAddress.Split(':');
				var builder = new MySqlConnectionStringBuilder {
					Server = address[0],
					UserID = Server.ServiceUser,
					Password = Server.ServicePassword,
					Database = RealName
				};
				// A port part that is not a number makes uint.Parse throw, so reading this
				// property fails for such an address.
				if(address.Length > 1)
					builder.Port = uint.Parse(address[1]);
				return builder;
			}
		}

		/// <summary>
		/// Yields at most one error. The uniqueness query runs only when BaseGuid has a value and
		/// the caller put a DatabaseRepository into validationContext.Items under the key
		/// "DatabaseRepository"; otherwise the object passes without any lookup.
		/// </summary>
		public virtual IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
		{
			if(BaseGuid.HasValue
				&& validationContext.Items.TryGetValue("DatabaseRepository", out var repository)
				&& repository is DatabaseRepository databaseRepository) {
				var other = databaseRepository.GetByGuid(BaseGuid.Value);
				// A match with the same Id is this record as already stored, so only a different
				// Id counts as a conflict; the result names the BaseGuid member.
				if(other != null && other.Id != Id)
					yield return new ValidationResult($"GUID {BaseGuid} уже используется базой «{other.Title}» (код {other.Id}).", new[] { nameof(BaseGuid) });
			}
		}
	}
}
