/*
 * Generic SQLite repository that runs each operation through the connection of the persistence
 * context it was given. Every operation holds the static RepositoryLock, which
 * PersistenceContextBase also holds while it creates or migrates the store, so all repositories
 * and the store setup run one at a time. When the context has no connection, each operation does
 * nothing, Load returns null and LoadAll returns an empty list.
 */
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MelvoVan.Core.Entities;
using MelvoVan.Core.Persistence.ContextMgmt;
using MelvoVan.Core.Persistence.ContextMgmt.SQLite;
using MelvoVan.Core.Diagnostics;
using ISQLiteConnection = MelvoVan.Core.Persistence.ContextMgmt.SQLite.ISQLiteConnection;

namespace MelvoVan.Core.Persistence.Repositories.SQLite
{
	public abstract class RepositoryBase<T> : IRepository<T> where T : EntityBase, new()
	{
		readonly IPersistenceContext _context;

		protected ISQLiteConnection Connection => _context.Connection;

		protected RepositoryBase(IPersistenceContext context)
		{
			_context = context ?? throw new ArgumentNullException(nameof(context), "Persistence context must not be NULL.");

			// A missing connection only logs a warning, and construction still succeeds.
			if (context.Connection == null)
				Trace.TraceWarning("SQLite connection is NULL. Check persistence context.");
		}

		public void Add(T newEntity)
		{
			lock (PersistenceContextBase.RepositoryLock)
			{
				this.Connection?.Insert(newEntity);
			}
		}

		public void Update(T changedEntity)
		{
			lock (PersistenceContextBase.RepositoryLock)
			{
				this.Connection?.Update(changedEntity);
			}
		}

		public void AddOrUpdate(T newOrChangedEntity)
		{
			lock (PersistenceContextBase.RepositoryLock)
			{
				// Existence is checked by Uuid, not by the Guid primary key. With a null
				// connection the count is null, which does not compare as greater than zero.
				var exists = this.Connection?.Table<T>().Where(e => e.Uuid == newOrChangedEntity.Uuid).Count();

				if (exists > 0)
				{
					// Object already exists, do an UPDATE
					this.Connection?.Update(newOrChangedEntity);
				}
				else
				{
					// Object is new, do an INSERT
					this.Connection?.Insert(newOrChangedEntity);
				}
			}
		}

		public void Remove(T obsoleteEntity)
		{
			lock (PersistenceContextBase.RepositoryLock)
			{
				this.Connection?.Delete(obsoleteEntity);
			}
		}

		public void RemoveById(Guid id)
		{
			lock (PersistenceContextBase.RepositoryLock)
			{
				this.Connection?.Delete<T>(id);
			}
		}

		public void Truncate()
		{
			lock (PersistenceContextBase.RepositoryLock)
			{
				// The table name comes from the sqlite-net mapping for T, and the DELETE statement
				// runs through Query<T>.
				var tableName = this.Connection?.Table<T>()?.Table?.TableName;
				this.Connection?.Query<T>($"DELETE FROM {tableName}");
			}
		}

        /// <summary>
        /// The query runs while the lock is held; the caller gets a materialized result.
        /// </summary>
        public IEnumerable<T> Load(Expression<Func<T, bool>> predicate)
		{
			lock (PersistenceContextBase.RepositoryLock)
			{
				var result = this.Connection?.Table<T>()?.Where(predicate).ToList();
				return result;
			}
		}

		public void DeleteByPredicate(Expression<Func<T, bool>> predicate)
		{
			lock (PersistenceContextBase.RepositoryLock)
			{
				var result = this.Connection?.Table<T>();
				result?.Where(predicate).Delete();
			}
		}

		public IEnumerable<T> LoadAll()
		{
			lock (PersistenceContextBase.RepositoryLock)
			{
				// Rows are copied into a list while the lock is held, so the caller never
				// enumerates the live query.
				var result = (this.Connection?.Table<T>())?.GetEnumerator();

				var list = new List<T>();
				while (result?.MoveNext() ?? false)
				{
					list.Add(result.Current);
				}
				result?.Dispose();

				return list;
			}
		}

	}
}
