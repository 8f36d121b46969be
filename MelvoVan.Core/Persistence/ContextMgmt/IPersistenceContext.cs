/*
 * Declares a disposable persistence unit over an SQLite connection. It checks for, creates or
 * deletes the data store, hands out a typed repository for any EntityBase type, saves batches of
 * entities and checks whether a table has a column.
 */
using MelvoVan.Core.Persistence.ContextMgmt.SQLite;
using MelvoVan.Core.Persistence.Repositories;
using System;
using System.Collections.Generic;
using MelvoVan.Core.Entities;

namespace MelvoVan.Core.Persistence.ContextMgmt
{
    public interface IPersistenceContext : IDisposable
    {
        IRepository<T> CreateRepositoryFor<T>() where T : EntityBase, new();

        ISQLiteConnection Connection { get; }

        bool HasDataStore();

        void DeleteDataStore();

        void InitializeDataStore();

        void SaveChanges(IEnumerable<EntityBase> entities);

        bool HasColumn(string tableName, string columnName);
    }
}
