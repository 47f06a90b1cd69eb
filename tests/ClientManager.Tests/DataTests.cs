/*
 * Checks the NHibernate mappings and deletion rules against a test database resolved from an
 * Autofac container. SaveGraph creates one instance of every mapped class, points each entity
 * reference at the graph's instance of the referenced class and fills plain properties with sample
 * values. It then saves the entities in dependency order and fills collections last. The
 * round-trip test reloads every entity and compares each property, while the deletion tests run
 * DeleteCore on one entity of a graph and then check, class by class, which instances are gone and
 * which links became null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using BRAVEBEX.Inside;
using BRAVEBEX.Inside.Domain.Bug;
using BRAVEBEX.Inside.Domain.CRM;
using BRAVEBEX.Inside.Domain.Cloud;
using BRAVEBEX.Inside.Domain.Production;
using NHibernate;
using NHibernate.Metadata;
using NUnit.Framework;
using QS.Deletion;
using QS.DomainModel.UoW;

namespace ClientManager.Tests
{
	[TestFixture]
	public class DataTests
	{
		IContainer container;
		ISessionFactory sessionFactory;
		IUnitOfWorkFactory unitOfWorkFactory;
		/// <summary>
		/// Keeps sample strings distinct across every graph saved in this fixture, so two graphs in
		/// one test get different text values.
		/// </summary>
		int counter;

		[OneTimeSetUp]
		public void OneTimeSetUp()
		{
			container = TestDatabase.Create();
			sessionFactory = container.Resolve<ISessionFactory>();
			unitOfWorkFactory = container.Resolve<IUnitOfWorkFactory>();
			Configure.ConfigureDeletion();
		}

		[OneTimeTearDown]
		public void OneTimeTearDown() => container.Dispose();

		IEnumerable<IClassMetadata> Classes => sessionFactory.GetAllClassMetadata().Values;

		/// <summary>
		/// The identifier is read through the metadata of the entity's real class, which
		/// NHibernateUtil.GetClass returns even for a proxy.
		/// </summary>
		object Id(object entity) => sessionFactory.GetClassMetadata(NHibernateUtil.GetClass(entity)).GetIdentifier(entity);

		object Sample(Type type)
		{
			// Nullable types are reduced to their underlying type first, so nullable columns get a
			// value too; any type not matched below gets 7 converted to it, e.g. 7 for int or 7m
			// for decimal, and enums get their last declared value.
			type = Nullable.GetUnderlyingType(type) ?? type;
			if(type == typeof(string))
				return "Т" + ++counter;
			if(type == typeof(bool))
				return true;
			if(type == typeof(DateTime))
				return new DateTime(2024, 5, 6);
			if(type == typeof(Guid))
				return Guid.NewGuid();
			if(type.IsEnum)
				return Enum.GetValues(type).Cast<object>().Last();
			return Convert.ChangeType(7, type);
		}

		/// <summary>Saves one entity of every mapped class: each reference points at the graph's entity of its type, each collection holds it.</summary>
		Dictionary<Type, object> SaveGraph()
		{
			// The nonPublic flag lets classes that have only a non-public parameterless
			// constructor be created; one instance per class means every reference to a type
			// points at the same object.
			var graph = Classes.ToDictionary(m => m.MappedClass, m => Activator.CreateInstance(m.MappedClass, true));
			foreach(var meta in Classes)
				for(int i = 0; i < meta.PropertyNames.Length; i++) {
					var type = meta.PropertyTypes[i];
					// References take the graph's instance of the referenced class; collections
					// are skipped here and filled after saving.
					if(type.IsEntityType)
						meta.SetPropertyValue(graph[meta.MappedClass], meta.PropertyNames[i], graph[type.ReturnedClass]);
					else if(!type.IsCollectionType)
						meta.SetPropertyValue(graph[meta.MappedClass], meta.PropertyNames[i], Sample(type.ReturnedClass));
				}
			using(var uow = unitOfWorkFactory.CreateWithoutRoot()) {
				var saved = new HashSet<Type>();
				// Each pass saves every unsaved class whose references all lead to itself or to
				// saved classes; if references form a cycle such as A to B and B to A, neither
				// becomes ready and the assertion fails once the pass count reaches the class
				// count.
				for(int pass = 0; saved.Count < graph.Count; pass++) {
					Assert.Less(pass, graph.Count, "cyclic references");
					foreach(var meta in Classes.Where(m => !saved.Contains(m.MappedClass)
						&& m.PropertyTypes.Where(t => t.IsEntityType).All(t => t.ReturnedClass == m.MappedClass || saved.Contains(t.ReturnedClass)))) {
						uow.Session.Save(graph[meta.MappedClass]);
						saved.Add(meta.MappedClass);
					}
				}
				foreach(var meta in Classes)
					for(int i = 0; i < meta.PropertyNames.Length; i++) {
						if(!meta.PropertyTypes[i].IsCollectionType)
							continue;
						// The element type is the first generic argument of the collection's
						// declared type; a null collection is replaced by a new List of it, and
						// the graph's single instance of that type is added.
						var elementType = meta.PropertyTypes[i].ReturnedClass.GetGenericArguments()[0];
						var list = (IList)meta.GetPropertyValue(graph[meta.MappedClass], meta.PropertyNames[i]);
						if(list == null) {
							list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
							meta.SetPropertyValue(graph[meta.MappedClass], meta.PropertyNames[i], list);
						}
						list.Add(graph[elementType]);
					}
				// The collections were filled while the entities were still attached to this
				// session, so the commit stores them too.
				uow.Commit();
			}
			return graph;
		}

		[Test]
		public void EveryMap_RoundTripsItsEntity()
		{
			var graph = SaveGraph();
			using(var uow = unitOfWorkFactory.CreateWithoutRoot())
				foreach(var meta in Classes) {
					var expected = graph[meta.MappedClass];
					var actual = uow.Session.Get(meta.MappedClass, Id(expected));
					for(int i = 0; i < meta.PropertyNames.Length; i++) {
						var type = meta.PropertyTypes[i];
						var message = $"{meta.MappedClass.Name}.{meta.PropertyNames[i]}";
						var expectedValue = meta.GetPropertyValue(expected, meta.PropertyNames[i]);
						var actualValue = meta.GetPropertyValue(actual, meta.PropertyNames[i]);
						// References and collection members are compared by identifier, so loaded
						// proxies never have to be initialized; all other properties are compared
						// by value.
						if(type.IsEntityType)
							Assert.AreEqual(Id(expectedValue), uow.Session.GetIdentifier(actualValue), message);
						else if(type.IsCollectionType)
							CollectionAssert.AreEquivalent(((IEnumerable)expectedValue).Cast<object>().Select(Id),
								((IEnumerable)actualValue).Cast<object>().Select(uow.Session.GetIdentifier), message);
						else
							Assert.AreEqual(expectedValue, actualValue, message);
					}
				}
		}

		void Delete(object entity)
		{
			var core = new DeleteCore(unitOfWorkFactory);
			// The id is cast to int, so this helper only works for entities with integer keys.
			core.Prepare(NHibernateUtil.GetClass(entity), (int)Id(entity));
			core.Execute();
		}

		void AssertDeleted(Dictionary<Type, object> graph, params Type[] deleted)
		{
			// Each class's instance must be missing exactly when its type is listed; with no
			// types, as in AssertDeleted(other), every instance must remain.
			using(var uow = unitOfWorkFactory.CreateWithoutRoot())
				foreach(var pair in graph)
					Assert.AreEqual(deleted.Contains(pair.Key), uow.Session.Get(pair.Key, Id(pair.Value)) == null, pair.Key.Name);
		}

		CloudSession LoadSession(Dictionary<Type, object> graph, IUnitOfWork uow) => uow.GetById<CloudSession>((int)Id(graph[typeof(CloudSession)]));

		[Test]
		public void DeletingProduct_TakesEverythingMadeForIt()
		{
			var graph = SaveGraph();
			Delete(graph[typeof(Product)]);
			// Everything that depends on the product is removed, while the cloud session remains
			// with its database link set to null.
			AssertDeleted(graph, typeof(Product), typeof(ProductEdition), typeof(ProductVersion), typeof(Database), typeof(ApiToken),
				typeof(BaseAccess), typeof(UpdateRequest), typeof(BugReport), typeof(BugReportMessage));
			using(var uow = unitOfWorkFactory.CreateWithoutRoot())
				Assert.IsNull(LoadSession(graph, uow).Database);
		}

		[Test]
		public void DeletingClient_TakesAccountsAndSerialsAndUnlinksCloudUsers()
		{
			var graph = SaveGraph();
			// A second graph supplies a cloud user that is then re-pointed at the first graph's
			// client; deleting that client must unlink this user, whereas the first graph's own
			// user is deleted.
			var other = SaveGraph();
			var otherUserId = (int)Id(other[typeof(CloudUser)]);
			using(var uow = unitOfWorkFactory.CreateWithoutRoot()) {
				uow.GetById<CloudUser>(otherUserId).Client = uow.GetById<Client>((int)Id(graph[typeof(Client)]));
				uow.Commit();
			}
			Delete(graph[typeof(Client)]);
			AssertDeleted(graph, typeof(Client), typeof(Account), typeof(SerialNumber), typeof(CloudUser), typeof(Database),
				typeof(BaseAccess), typeof(ApiToken));
			AssertDeleted(other);
			using(var uow = unitOfWorkFactory.CreateWithoutRoot()) {
				Assert.IsNull(uow.GetById<CloudUser>(otherUserId).Client);
				var session = LoadSession(graph, uow);
				Assert.IsNull(session.Account);
				Assert.IsNull(session.User);
				Assert.IsNull(session.Database);
			}
		}

		[Test]
		public void DeletingCloudUser_KeepsItsSessions()
		{
			var graph = SaveGraph();
			// Deleting the user also removes its base access but keeps the session, whose User
			// becomes null.
			Delete(graph[typeof(CloudUser)]);
			AssertDeleted(graph, typeof(CloudUser), typeof(BaseAccess));
			using(var uow = unitOfWorkFactory.CreateWithoutRoot())
				Assert.IsNull(LoadSession(graph, uow).User);
		}
	}
}
