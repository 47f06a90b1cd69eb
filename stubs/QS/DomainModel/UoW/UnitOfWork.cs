// Stand-in for the QS framework's unit of work over NHibernate (no registry serves it).
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using NHibernate.Criterion;
using QS.DomainModel.Entity;

namespace QS.DomainModel.UoW
{
	public class UnitOfWork<TRootEntity> : IUnitOfWorkGeneric<TRootEntity> where TRootEntity : class
	{
		ITransaction transaction;
		readonly List<object> toSave = new List<object>();

		public ISession Session { get; }
		public bool IsNew { get; private set; }
		public TRootEntity Root { get; private set; }
		public bool HasChanges => IsNew || toSave.Any() || Session.IsDirty();

		public UnitOfWork(ISessionFactory sessionFactory, TRootEntity root, bool isNew)
		{
			Session = sessionFactory.OpenSession();
			Session.FlushMode = FlushMode.Commit;
			transaction = Session.BeginTransaction();
			IsNew = isNew;
			Root = root;
		}

		public UnitOfWork(ISessionFactory sessionFactory, int id) : this(sessionFactory, null, false)
		{
			Root = Session.Get<TRootEntity>(id);
		}

		public T GetById<T>(int id) => Session.Get<T>(id);

		public IList<T> GetById<T>(IEnumerable<int> ids)
		{
			var idList = ids.ToArray();
			if(idList.Length == 0)
				return new List<T>();
			return Session.CreateCriteria(typeof(T)).Add(Restrictions.In("Id", idList)).List<T>();
		}

		public void Save(object entity)
		{
			Session.SaveOrUpdate(entity);
			if(!toSave.Contains(entity))
				toSave.Add(entity);
		}

		public void Save()
		{
			if(Root != null)
				Save(Root);
			Commit();
		}

		public void Commit()
		{
			try {
				transaction.Commit();
				IsNew = Root is IDomainObject domainObject && domainObject.Id == 0;
				toSave.Clear();
			}
			finally {
				transaction.Dispose();
				transaction = Session.BeginTransaction();
			}
		}

		public void Dispose()
		{
			transaction?.Dispose();
			Session.Dispose();
		}
	}

	public class DefaultUnitOfWorkFactory : IUnitOfWorkFactory
	{
		readonly ISessionFactory sessionFactory;

		public DefaultUnitOfWorkFactory(ISessionFactory sessionFactory)
		{
			this.sessionFactory = sessionFactory;
		}

		public IUnitOfWork CreateWithoutRoot(string title = null) => new UnitOfWork<object>(sessionFactory, null, false);

		public IUnitOfWorkGeneric<TEntity> CreateWithNewRoot<TEntity>() where TEntity : class, new()
			=> new UnitOfWork<TEntity>(sessionFactory, new TEntity(), true);

		public IUnitOfWorkGeneric<TEntity> CreateForRoot<TEntity>(int id) where TEntity : class
			=> new UnitOfWork<TEntity>(sessionFactory, id);
	}
}
