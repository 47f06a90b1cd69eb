/*
 * Drives the CRM screens of the running program end to end: client journal search and editing, the
 * serial number journal and dialog, and client deletion. OneTimeSetUp starts the program once and
 * seeds one product with two editions (code numbers 1 and 4) and one client, whose ids the tests
 * share through productId and clientId. Each test opens a page through the window's navigation
 * manager and acts on its view model or on private widgets fetched by field name. It then asserts
 * on journal rows or on values read back with Dapper. Serial numbers are built with
 * SerialV3Generator and checked by decoding them back with PrivateSNDecoder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRAVEBEX.Inside.Domain.CRM;
using BRAVEBEX.Inside.Domain.Production;
using ClientManager.Tools.Serial;
using Dapper;
using Gamma.GtkWidgets;
using Insider.Journal.ViewModels.CRM;
using Insider.ViewModels.CRM;
using Insider.Views.CRM;
using NUnit.Framework;
using QS.Deletion.Views;
using QS.DomainModel.UoW;
using QS.Navigation;
using QS.Widgets;
using Workwear.Tools.Features;

using static ClientManager.Tests.TestProgram;

namespace ClientManager.Tests
{
	[TestFixture]
	public class CrmTests
	{
		static INavigationManager Navigation => TestProgram.Window.NavigationManager;

		/// <summary>
		/// Events are pumped first so that a tab opened by the preceding action has become the
		/// notebook's current page; callers cast the result to the view type they expect.
		/// </summary>
		static Gtk.Widget CurrentTab()
		{
			TestProgram.ProcessEvents();
			return Notebook.GetNthPage(Notebook.CurrentPage);
		}

		/// <summary>
		/// Opens a fresh connection for each call and disposes it, so the value comes from the
		/// database rather than from any view model's unit of work.
		/// </summary>
		static T Scalar<T>(string sql, object values)
		{
			using(var connection = TestProgram.Connect())
				return connection.ExecuteScalar<T>(sql, values);
		}

		/// <summary>
		/// Ids of the rows seeded once in OneTimeSetUp; tests that change or delete a client insert
		/// their own rows instead, leaving these intact.
		/// </summary>
		int productId, clientId;

		[OneTimeSetUp]
		public void OneTimeSetUp()
		{
			TestProgram.Start();
			productId = Insert("INSERT INTO products (name, internal_name) VALUES ('CRM Продукт', 'crm')");
			// The serial tests use code number 4, so the journal test expects the name of this
			// second edition.
			Insert("INSERT INTO product_editions (product_id, code_number, name) VALUES (@productId, 1, 'CRM Базовая'), (@productId, 4, 'CRM Проф')", new { productId });
			clientId = Insert("INSERT INTO clients (name, city, email) VALUES ('CRM Клиент', 'Тверь', 'crm.client@example.ru')");
		}

		/// <summary>A V3 number of the client: instance 1, 5 users, 120 employees, edition 4, barcodes, created 2024-03-01.</summary>
		int InsertSerial(int client, bool recall = false, DateTime? activeUntil = null)
		{
			// The number is generated in code so that it encodes the product id seeded here; only
			// the client id varies between calls, and the row's instance column is 1, matching the
			// generator's Instance.
			var generator = new SerialV3Generator {
				ClientId = (ushort)client, Instance = 1, Users = 5, Employees = 120, CreateDate = new DateTime(2024, 3, 1),
				Product = new Product { Id = productId }, ProductEdition = new ProductEdition { CodeNumber = 4 }, PaidFeatures = (uint)PaidFeatures.Barcodes
			};
			// recall and activeUntil are stored only in the row's columns, not in the encoded
			// number.
			return Insert("INSERT INTO serial_numbers (number, client_id, instance, recall, active_until) VALUES (@number, @client, 1, @recall, @activeUntil)",
				new { number = generator.Number, client, recall, activeUntil });
		}

		[Test]
		public void ClientJournal_SearchFindsClientByEmail()
		{
			// Items is read right after setting SearchText, with no Refresh, so the search must
			// update the list by itself; the email fragment matches only the seeded client, hence
			// one expected name.
			var page = Navigation.OpenViewModel<ClientJournalViewModel>(null);
			page.ViewModel.Search.SearchText = "crm.client@";
			var names = page.ViewModel.Items.Select(x => x.Name).ToList();
			Navigation.ForceClosePage(page);
			Assert.That(names, Is.EqualTo(new[] { "CRM Клиент" }));
		}

		[Test]
		public void ClientView_SavesEditsIntoJournal_AndMarksInvalidEmail()
		{
			var id = Insert("INSERT INTO clients (name, email) VALUES ('CRM Правка', 'old@example.ru')");
			var page = Navigation.OpenViewModel<ClientJournalViewModel>(null);
			page.ViewModel.Refresh();
			// Activating the row opens the client's edit dialog as a new tab, which CurrentTab
			// then returns.
			page.ViewModel.RowActivated(new object[] { page.ViewModel.Items.First(x => x.Id == id) });
			var view = (ClientView)CurrentTab();

			Field<yEntry>(view, "yentryName").Text = "CRM Правка сохранена";
			var email = Field<ValidatedEntry>(view, "yentryEmail");
			email.Text = "не адрес";
			// Validity is read from the entry's normal text colour: a full red channel
			// (ushort.MaxValue) marks a rejected value, and a valid address must clear it.
			Assert.That(email.Style.Text(Gtk.StateType.Normal).Red, Is.EqualTo(ushort.MaxValue));
			email.Text = "new@example.ru";
			Assert.That(email.Style.Text(Gtk.StateType.Normal).Red, Is.Not.EqualTo(ushort.MaxValue));
			Field<Gtk.Button>(view, "buttonSave").Click();

			// The journal row shows both edits without a Refresh call.
			Assert.That(page.ViewModel.Items.First(x => x.Id == id), Has.Property("Name").EqualTo("CRM Правка сохранена").And.Property("Email").EqualTo("new@example.ru"));
			Navigation.ForceClosePage(page);
		}

		[Test]
		public void SerialJournal_DecodesStoredV3Number()
		{
			// Recalled and expired as of yesterday, so the row is expected gray and its
			// active-until cell red.
			var id = InsertSerial(clientId, true, DateTime.Today.AddDays(-1));
			var page = Navigation.OpenViewModel<SerialNumberJournalViewModel>(null);
			page.ViewModel.Refresh();
			var node = page.ViewModel.Items.First(x => x.Id == id);
			// Users, employees and edition come from the stored number (5, 120 and code 4, shown
			// as the seeded edition's name); the client name comes from the client row.
			Assert.That(new[] { node.UsersText, node.EmployeesText, node.Edition, node.Name, node.ActiveUntilColor, node.RowColor },
				Is.EqualTo(new[] { "5", "120", "CRM Проф", "CRM Клиент", "red", "gray" }));
			Navigation.ForceClosePage(page);
		}

		[Test]
		public void SerialDialog_GeneratesV3AndV2NumbersThatDecodeBack()
		{
			var page = Navigation.OpenViewModel<SerialNumberViewModel, IEntityUoWBuilder>(null, EntityUoWBuilder.ForCreate());
			var view = (SerialNumberView)CurrentTab();
			var vm = page.ViewModel;
			vm.Entity.Client = vm.UoW.GetById<Client>(clientId);
			Field<yCheckButton>(view, "ycheckCreateNumber").Click();
			vm.Product = vm.UoW.GetById<Product>(productId);
			vm.ProductEdition = vm.Editions.First(x => x.CodeNumber == 4);
			vm.Users = 7;
			vm.Employees = 33;
			vm.CreateDate = new DateTime(2024, 3, 1);
			var expiry = Field<Gtk.Entry>(Field<QS.Widgets.GtkUI.DatePicker>(view, "dateEnd"), "entry");
			// The expiry date is typed key by key into the date picker's private entry, with
			// events pumped after each key; the decoder below must return the same date.
			foreach(var key in "01.03.2026") {
				var position = expiry.Text.Length;
				expiry.InsertText(key.ToString(), ref position);
				TestProgram.ProcessEvents();
			}
			vm.PaidFeatures = new List<PaidFeatures> { PaidFeatures.Barcodes, PaidFeatures.Postomats };

			// The default format must decode back every field set above, including both paid
			// feature flags combined with OR.
			var decoder = new PrivateSNDecoder { Number = vm.Number };
			Assert.That(new object[] { decoder.IsValid, decoder.CodeVersion, decoder.ClientId, decoder.Instance, decoder.Users, decoder.Employees,
				decoder.RegisterDate, decoder.ExpiryDate, decoder.ProductId, decoder.EditionId, decoder.PaidFeaturesFlags },
				Is.EqualTo(new object[] { true, 3, clientId, vm.Instance, 7, 33, vm.CreateDate, new DateTime(2026, 3, 1), productId, 4, (uint)(PaidFeatures.Barcodes | PaidFeatures.Postomats) }));

			// After switching to V2 through the radio button, the employee count decodes as 0;
			// instance, expiry and paid features are not compared.
			Field<yRadioButton>(view, "radioV2").Active = true;
			var number = vm.Number;
			decoder.Number = number;
			Assert.That(new object[] { decoder.IsValid, decoder.CodeVersion, decoder.ClientId, decoder.Users, decoder.Employees, decoder.RegisterDate, decoder.ProductId, decoder.EditionId },
				Is.EqualTo(new object[] { true, 2, clientId, 7, 0, vm.CreateDate, productId, 4 }));

			// With ChangingNumber off, Users is reset to 0 and the saved V2 text is typed into the
			// number entry; once ChangingNumber is on again, vm.Number must still equal the typed
			// text.
			vm.ChangingNumber = false;
			vm.Users = 0;
			Field<yEntry>(view, "yentryNumber").Text = number;
			vm.ChangingNumber = true;
			Assert.That(vm.Number, Is.EqualTo(number));
			Navigation.ForceClosePage(page);
		}

		[Test]
		public void SerialDialog_CopyFromMakesGoodNumber_ReplaceSetsYearAhead_SaveStores()
		{
			var sourceId = InsertSerial(clientId);
			var page = Navigation.OpenViewModel<SerialNumberViewModel, IEntityUoWBuilder>(null, EntityUoWBuilder.ForCreate());
			var view = (SerialNumberView)CurrentTab();
			var vm = page.ViewModel;
			var replace = Field<yButton>(view, "ybuttonReplaceSN");
			// Before anything is copied, replacing must be unavailable both in the command and on
			// the button.
			Assert.That(vm.ReplaceSerialCommand.CanExecute(null) || replace.Sensitive, Is.False);

			// CopyFrom takes the stored row's client and the values encoded by InsertSerial:
			// product, edition 4, 5 users, 120 employees and Barcodes as the only feature.
			vm.CopyFrom(sourceId);
			Assert.That(new object[] { vm.Entity.Client.Id, vm.Product.Id, vm.ProductEdition.CodeNumber, vm.Users, vm.Employees, vm.PaidFeatures.Single() },
				Is.EqualTo(new object[] { clientId, productId, 4, 5, 120, PaidFeatures.Barcodes }));
			Assert.That(replace.Sensitive, Is.True);

			replace.Click();
			Assert.That(vm.Entity.Number, Is.EqualTo(vm.Number));
			// Replacing stores the regenerated number in the entity and sets active-until one year
			// after the create date.
			Assert.That(vm.Entity.ActiveUntil, Is.EqualTo(vm.CreateDate.AddYears(1)));
			Field<Gtk.Button>(view, "buttonSave").Click();
			// The saved row is found by its new number; its instance is expected to be 2, while
			// the copied row had instance 1.
			Assert.That(Scalar<int>("SELECT instance FROM serial_numbers WHERE number = @number", new { number = vm.Number }), Is.EqualTo(2));
		}

		[Test]
		public void DeletingClientFromJournal_RemovesItsSerialNumbers()
		{
			var id = Insert("INSERT INTO clients (name) VALUES ('CRM Удаляемый')");
			InsertSerial(id);
			var page = Navigation.OpenViewModel<ClientJournalViewModel>(null);
			page.ViewModel.Refresh();
			// The journal's delete action, found by its title, opens a deletion view whose
			// operations must include exactly one serial number.
			page.ViewModel.Actions.First(x => x.Title == "Удалить").Execute(new object[] { page.ViewModel.Items.First(x => x.Id == id) });
			var view = (DeletionView)CurrentTab();
			Assert.That(view.ViewModel.Operations.Count(x => x.Entity is SerialNumber), Is.EqualTo(1));

			// Confirming with the view's button of the same label removes the client's serial rows
			// and its journal row.
			Widgets(view).OfType<Gtk.Button>().First(x => x.Label == "Удалить").Click();
			Assert.That(Scalar<int>("SELECT COUNT(*) FROM serial_numbers WHERE client_id = @id", new { id }), Is.Zero);
			Assert.That(page.ViewModel.Items.Any(x => x.Id == id), Is.False);
			Navigation.ForceClosePage(page);
		}
	}
}
