/*
 * Drives the production screens: the product journal and dialog, the version journal and the
 * version dialog. The program is started once per fixture. Each test seeds its own product under a
 * distinct internal name, so rows left by other tests don't change its results. It then works
 * through view models opened with the navigation manager and checks journal rows or database rows
 * read with Dapper.
 */
using System;
using System.Linq;
using BRAVEBEX.Inside.Domain.Production;
using ClientManager.ViewModels.Production;
using Dapper;
using Insider.Journal.ViewModels.Production;
using NUnit.Framework;
using QS.DomainModel.UoW;
using QS.Navigation;

using static ClientManager.Tests.TestProgram;

namespace ClientManager.Tests
{
	[TestFixture]
	public class ProductionTests
	{
		static INavigationManager Navigation => TestProgram.Window.NavigationManager;

		[OneTimeSetUp]
		public void Start() => TestProgram.Start();

		/// <summary>
		/// Every product gets the same notify value and a name built from its internal name; the
		/// value Insert returns is used as the product id.
		/// </summary>
		static int InsertProduct(string internalName)
			=> Insert("INSERT INTO products (name, internal_name, telegram_for_notify) VALUES (@name, @internalName, '@chat_prod')",
				new { name = "Продукт " + internalName, internalName });

		static int InsertVersion(int productId, string version, DateTime date, int channel = 0, bool disabled = false, string modification = null)
		{
			var parts = Version.Parse(version);
			return Insert("INSERT INTO product_versions (product_id, version_major, version_minor, version_build, version_revision, channel, modification, release_date, comment, disabled) "
				+ "VALUES (@productId, @Major, @Minor, @Build, @Revision, @channel, @modification, @date, 'к', @disabled)",
				new { productId, parts.Major, parts.Minor, parts.Build, parts.Revision, channel, modification, date, disabled });
		}

		[Test]
		public void ProductsJournalListsAndFindsProduct()
		{
			InsertProduct("prodjournal");
			var page = Navigation.OpenViewModel<ProductJournalViewModel>(null);
			var journal = page.ViewModel;
			journal.Refresh();
			var node = journal.Items.Single(n => n.InternalName == "prodjournal");
			Assert.That((node.Name, node.TelegramForNotify), Is.EqualTo(("Продукт prodjournal", "@chat_prod")));

			// Search ignores case, and with several words all must match: adding a word no product
			// has leaves the list empty.
			journal.Search.SearchText = "PRODJOURN";
			Assert.That(journal.Items.Select(n => n.Id), Is.EqualTo(new[] { node.Id }));
			journal.Search.SearchText = "prodjournal нет-такого";
			Assert.That(journal.Items, Is.Empty);
			Navigation.ForceClosePage(page);
		}

		[Test]
		public void AddEditionNumbersEditionsAndProductSavesWithThem()
		{
			var page = Navigation.OpenViewModel<ProductViewModel, IEntityUoWBuilder>(null, EntityUoWBuilder.ForCreate());
			var dialog = page.ViewModel;
			dialog.Entity.Name = "Продукт prodeditions";
			dialog.Entity.InternalName = "prodeditions";
			// Three editions get codes 1, 2 and 3; after deleting code 2 the next one gets 4, one
			// above the highest code left, so code 2 is not reused.
			dialog.AddEdition();
			dialog.AddEdition();
			dialog.AddEdition();
			dialog.DeleteEdition(dialog.Entity.Editions[1]);
			dialog.AddEdition();
			foreach(var edition in dialog.Entity.Editions)
				edition.Name = "Редакция " + edition.CodeNumber;
			Assert.That(dialog.Entity.Editions.Select(e => (int)e.CodeNumber), Is.EqualTo(new[] { 1, 3, 4 }));
			Assert.That(dialog.Save(), Is.True);
			var id = dialog.Entity.Id;
			Navigation.ForceClosePage(page);

			page = Navigation.OpenViewModel<ProductViewModel, IEntityUoWBuilder>(null, EntityUoWBuilder.ForOpen(id));
			// Reopened from the database: removing code 1 and adding again gives 5, one above the
			// highest code 4, and the new edition is left unnamed, so the stored rows are 3, 4 and
			// 5 with a null name.
			page.ViewModel.DeleteEdition(page.ViewModel.Entity.Editions.Single(e => e.CodeNumber == 1));
			page.ViewModel.AddEdition();
			Assert.That(page.ViewModel.Save(), Is.True);
			Navigation.ForceClosePage(page);

			using(var connection = TestProgram.Connect())
				Assert.That(connection.Query<(int, string)>("SELECT code_number, name FROM product_editions WHERE product_id = @id ORDER BY code_number", new { id }),
					Is.EqualTo(new[] { (3, "Редакция 3"), (4, "Редакция 4"), (5, (string)null) }));
		}

		[Test]
		public void VersionsJournalCountsUpdateRequestsPerVersionAndFilters()
		{
			var productId = InsertProduct("prodversions");
			var otherId = InsertProduct("prodother");
			var recent = InsertVersion(productId, "1.2.3.0", new DateTime(2024, 3, 10));
			var old = InsertVersion(productId, "2.0.0.0", new DateTime(2020, 1, 1), (int)UpdateChannel.Stable, true);
			// Same version number under another product, whose statistics must not be counted for
			// this one.
			InsertVersion(otherId, "1.2.3.0", new DateTime(2024, 3, 10));
			foreach(var (product, version, ip, serial) in new[] {
				(productId, "1.2.3.0", "10.0.0.1", "S1"), (productId, "1.2.3.0", "10.0.0.2", "S1"), (productId, "1.2.3.0", "10.0.0.2", "S2"),
				(productId, "1.2.3.0", "10.0.0.3", null), (productId, "2.0.0.0", "10.0.0.1", "S1"), (otherId, "1.2.3.0", "10.0.0.9", "S9") })
				Insert("INSERT INTO update_statistics (date, product_id, client_version, client_ip, serial_number) VALUES (NOW(), @product, @version, @ip, @serial)",
					new { product, version, ip, serial });

			var page = Navigation.OpenViewModel<ProductVersionJournalViewModel>(null);
			var journal = page.ViewModel;
			// Setting the filter updates Items without a Refresh call; the expected rows put the
			// newer release first.
			journal.Filter.Product = journal.UoW.GetById<Product>(productId);
			Assert.That(journal.Items.Select(n => (n.Id, n.FullVersion, n.RequestsCount, n.UniqueIps, n.UniqueSerials, n.Disabled)),
				Is.EqualTo(new[] { (recent, "1.2.3.0", 4, 3, 2, false), (old, "2.0.0.0", 1, 1, 1, true) }));

			// A start date keeps only the later release; an end date before that release keeps
			// only the old one.
			journal.Filter.StartDate = new DateTime(2024, 1, 1);
			Assert.That(journal.Items.Select(n => n.Id), Is.EqualTo(new[] { recent }));
			journal.Filter.StartDate = null;
			journal.Filter.EndDate = new DateTime(2024, 3, 9);
			Assert.That(journal.Items.Select(n => n.Id), Is.EqualTo(new[] { old }));
			Navigation.ForceClosePage(page);
		}

		[Test]
		public void VersionTextSetsVersionPartsOrIsMarkedWrong()
		{
			var productId = InsertProduct("prodversiontext");
			var page = Navigation.OpenViewModel<ProductVersionViewModel, IEntityUoWBuilder>(null, EntityUoWBuilder.ForCreate());
			var dialog = page.ViewModel;
			dialog.Entity.Product = dialog.UoW.GetById<Product>(productId);
			dialog.Entity.ReleaseDate = new DateTime(2024, 5, 6);
			// Three-part text is stored as four parts with revision 0; invalid text then only
			// lowers VersionIsCorrect and leaves the last good version, which is what Save stores.
			dialog.VersionText = "1.2.3";
			Assert.That((dialog.Entity.TextVersion, dialog.VersionIsCorrect), Is.EqualTo(("1.2.3.0", true)));
			dialog.VersionText = "1.x";
			Assert.That((dialog.Entity.TextVersion, dialog.VersionIsCorrect), Is.EqualTo(("1.2.3.0", false)));
			Assert.That(dialog.Save(), Is.True);
			Navigation.ForceClosePage(page);

			using(var connection = TestProgram.Connect())
				Assert.That(connection.QuerySingle<(int, int, int, int)>("SELECT version_major, version_minor, version_build, version_revision FROM product_versions WHERE product_id = @productId", new { productId }),
					Is.EqualTo((1, 2, 3, 0)));
		}

		[Test]
		public void CopyProductVersionFromTakesOverAnotherVersion()
		{
			var productId = InsertProduct("prodcopy");
			var source = InsertVersion(productId, "3.4.5.6", new DateTime(2023, 1, 2), (int)UpdateChannel.Stable, modification: "мод");
			var page = Navigation.OpenViewModel<ProductVersionViewModel, IEntityUoWBuilder>(null, EntityUoWBuilder.ForCreate());
			var dialog = page.ViewModel;
			// Invalid text is set first so the copy must both replace the text and restore
			// VersionIsCorrect.
			dialog.VersionText = "неверно";
			dialog.CopyProductVersionFrom(source);
			var entity = dialog.Entity;
			Assert.That((entity.Product.Id, entity.Channel, entity.Modification, dialog.VersionText, dialog.VersionIsCorrect),
				Is.EqualTo((productId, UpdateChannel.Stable, "мод", "3.4.5.6", true)));
			Navigation.ForceClosePage(page);
		}
	}
}
