// Stand-in for the QS framework's unit of work over NHibernate (no registry serves it).
using System;
using System.Collections.Generic;
using NHibernate;

namespace QS.DomainModel.UoW
{
	public interface IUnitOfWork : IDisposable
	{
		ISession Session { get; }
		bool IsNew { get; }
		bool HasChanges { get; }
		T GetById<T>(int id);
		IList<T> GetById<T>(IEnumerable<int> ids);
		void Save(object entity);
		void Save();
		void Commit();
	}

	public interface IUnitOfWorkGeneric<TRootEntity> : IUnitOfWork
	{
		TRootEntity Root { get; }
	}

	public interface IUnitOfWorkFactory
	{
		IUnitOfWork CreateWithoutRoot(string title = null);
		IUnitOfWorkGeneric<TEntity> CreateWithNewRoot<TEntity>() where TEntity : class, new();
		IUnitOfWorkGeneric<TEntity> CreateForRoot<TEntity>(int id) where TEntity : class;
	}

	/// <summary>Tells an entity dialog whether it opens an existing entity or creates a new one.</summary>
	public interface IEntityUoWBuilder
	{
		bool IsNewEntity { get; }
		int EntityOpenId { get; }
		IUnitOfWorkGeneric<TEntity> CreateUoW<TEntity>(IUnitOfWorkFactory factory) where TEntity : class, new();
	}

	public class EntityUoWBuilder : IEntityUoWBuilder
	{
		public bool IsNewEntity => EntityOpenId == 0;
		public int EntityOpenId { get; }

		EntityUoWBuilder(int id) { EntityOpenId = id; }

		public static EntityUoWBuilder ForOpen(int id) => new EntityUoWBuilder(id);
		public static EntityUoWBuilder ForCreate() => new EntityUoWBuilder(0);

		public IUnitOfWorkGeneric<TEntity> CreateUoW<TEntity>(IUnitOfWorkFactory factory) where TEntity : class, new()
			=> IsNewEntity ? factory.CreateWithNewRoot<TEntity>() : factory.CreateForRoot<TEntity>(EntityOpenId);
	}

	/// <summary>Holds the unit of work of the dialog open in the current lifetime scope, so that repositories resolved beside it use the same session.</summary>
	public class UnitOfWorkProvider
	{
		public IUnitOfWork UoW { get; set; }
	}
}
