/*
 * Maps Database to the bases table. Every scalar property gets its own column, and the account,
 * server and product are foreign keys.
 */
using FluentNHibernate.Mapping;
using BRAVEBEX.Inside.Domain.Cloud;

namespace BRAVEBEX.Inside.HibernateMapping.Cloud
{
	public class DatabaseMap : ClassMap<Database>
	{
		public DatabaseMap()
		{
			Table("bases");
			Id(x => x.Id).Column("id").GeneratedBy.Native();
			Map(x => x.BaseName).Column("base_name");
			Map(x => x.BaseTitle).Column("base_title");
			Map(x => x.RealName).Column("real_name");
			Map(x => x.BaseGuid).Column("base_guid");
			Map(x => x.Comments).Column("comments").CustomSqlType("text");
			// Each feature switch of Database is a separate boolean column, so a new switch needs
			// both a property and a line here.
			Map(x => x.EnableWearLk).Column("enable_wear_lk");
			Map(x => x.EnableSizeEditing).Column("enable_size_editing");
			Map(x => x.EnableClaimsLk).Column("enable_claims_lk");
			Map(x => x.EnableRatingLk).Column("enable_rating_lk");
			Map(x => x.EnableStockAvailability).Column("enable_stock_availability");
			Map(x => x.EnableWashingLk).Column("enable_washing_lk");
			Map(x => x.EnableSpeccoin).Column("enable_speccoin");
			Map(x => x.EnablePostomats).Column("enable_postomats");
			Map(x => x.EnableVisit).Column("enable_visit");
			Map(x => x.EnablePostamatEmailNotification).Column("enable_postamat_email_notification");
			Map(x => x.PersonalDataEnable).Column("personal_data_enable");
			Map(x => x.Catalog).Column("catalog");
			Map(x => x.ChoiceNomenclatureLk).Column("choice_nomenclature_lk");
			Map(x => x.HeadFeaturesLk).Column("head_features_lk");
			Map(x => x.NumberOfLkClient).Column("number_of_lk_client");
			// Nullable in the entity, so a database without a stock warehouse stores null here.
			Map(x => x.StockAvailabilityWarehouse).Column("stock_availability_warehouse");
			References(x => x.Account).Column("account_id");
			References(x => x.Server).Column("server_id");
			References(x => x.Product).Column("product_id");
			// Both lists hang off base_id and are inverse: each BaseAccess or ApiToken row writes
			// its own base_id. AllDeleteOrphan deletes a row once it leaves the list or once its
			// database is deleted.
			HasMany(x => x.Accesses).KeyColumn("base_id").Inverse().Cascade.AllDeleteOrphan();
			HasMany(x => x.Tokens).KeyColumn("base_id").Inverse().Cascade.AllDeleteOrphan();
		}
	}
}
