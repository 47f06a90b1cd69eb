// Stand-in for the QS framework's deletion service (no registry serves it).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using NHibernate;
using NHibernate.Criterion;
using QS.DomainModel.Entity;
using QS.DomainModel.UoW;

namespace QS.Deletion
{
	public enum DeleteOperationKind { Delete, Clear }

	public class DeleteOperation
	{
		public object Entity;
		public string Title;
		public DeleteOperationKind Kind;
	}

	public class DeleteCore
	{
		class Item
		{
			public DeleteOperation Operation;
			public Type Type;
			public object Id;
			public int Depth;
			public readonly List<PropertyInfo> ClearProperties = new List<PropertyInfo>();
		}

		readonly IUnitOfWorkFactory unitOfWorkFactory;
		readonly List<Item> items = new List<Item>();

		public DeleteCore(IUnitOfWorkFactory unitOfWorkFactory)
		{
			this.unitOfWorkFactory = unitOfWorkFactory;
		}

		public IList<DeleteOperation> Prepare(Type entityType, int id)
		{
			items.Clear();
			using(var uow = unitOfWorkFactory.CreateWithoutRoot()) {
				var root = uow.Session.Get(entityType, id) ?? throw new InvalidOperationException($"Объект {entityType.Name} с кодом {id} не найден.");
				AddDelete(uow.Session, root, 0);
				items.RemoveAll(x => x.Operation.Kind == DeleteOperationKind.Clear
					&& items.Any(d => d.Operation.Kind == DeleteOperationKind.Delete && d.Operation.Entity == x.Operation.Entity));
			}
			return items.Select(x => x.Operation).ToList();
		}

		void AddDelete(ISession session, object entity, int depth)
		{
			var item = Find(entity, DeleteOperationKind.Delete);
			if(item != null) {
				if(item.Depth >= depth)
					return;
				item.Depth = depth;
			}
			else
				item = Add(session, entity, DeleteOperationKind.Delete, depth);

			if(!DeleteConfig.ClassInfos.TryGetValue(item.Type, out var info))
				throw new InvalidOperationException($"Для {item.Type.Name} не настроены правила удаления.");
			foreach(var dependence in info.Dependences) {
				var dependents = session.CreateCriteria(dependence.EntityType)
					.Add(Restrictions.Eq(dependence.Property.Name, entity))
					.List();
				foreach(var dependent in dependents) {
					if(dependence.Kind == DeleteOperationKind.Delete)
						AddDelete(session, dependent, depth + 1);
					else {
						var clear = Find(dependent, DeleteOperationKind.Clear) ?? Add(session, dependent, DeleteOperationKind.Clear, depth + 1);
						if(!clear.ClearProperties.Contains(dependence.Property))
							clear.ClearProperties.Add(dependence.Property);
					}
				}
			}
		}

		Item Find(object entity, DeleteOperationKind kind)
			=> items.FirstOrDefault(x => x.Operation.Entity == entity && x.Operation.Kind == kind);

		Item Add(ISession session, object entity, DeleteOperationKind kind, int depth)
		{
			var item = new Item {
				Operation = new DeleteOperation { Entity = entity, Title = DomainHelper.GetTitle(entity), Kind = kind },
				Type = session.SessionFactory.GetClassMetadata(session.GetEntityName(entity)).MappedClass,
				Id = session.GetIdentifier(entity),
				Depth = depth
			};
			items.Add(item);
			return item;
		}

		public void Execute()
		{
			using(var uow = unitOfWorkFactory.CreateWithoutRoot()) {
				foreach(var item in items.Where(x => x.Operation.Kind == DeleteOperationKind.Clear)) {
					var entity = uow.Session.Get(item.Type, item.Id);
					foreach(var property in item.ClearProperties)
						property.SetValue(entity, null);
				}
				foreach(var item in items.Where(x => x.Operation.Kind == DeleteOperationKind.Delete).OrderByDescending(x => x.Depth))
					uow.Session.Delete(uow.Session.Get(item.Type, item.Id));
				uow.Commit();
			}
		}
	}
}
