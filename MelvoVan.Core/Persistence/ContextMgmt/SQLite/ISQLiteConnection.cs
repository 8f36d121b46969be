/*
 * Declares the part of the sqlite-net connection API that the persistence code calls: creating
 * tables and indexes, raw commands and queries, inserting, updating and deleting objects,
 * transactions with savepoints, and typed table queries. It uses the library's own types
 * (TableMapping, SQLiteCommand, TableQuery, the sqlite3 handle), so anything that implements it
 * can stand in for a real connection while callers keep the library's behaviour.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SQLite;
using SQLitePCL;

namespace MelvoVan.Core.Persistence.ContextMgmt.SQLite
{
    /// <summary>
    /// The sqlite-net connection as the persistence code sees it; SQLiteConnectionWrapper
    /// implements it. Disposing it closes the connection.
    /// </summary>
    public interface ISQLiteConnection : IDisposable
    {
        /// <summary>
        /// The new() constraint lets the library create mapped instances of T when it reads rows
        /// back.
        /// </summary>
        int CreateTable<T>(CreateFlags createFlags = CreateFlags.None) where T : new();
        int CreateTable(Type ty, CreateFlags createFlags = CreateFlags.None);
        TableMapping GetMapping(Type type, CreateFlags createFlags = CreateFlags.None);
        int CreateIndex(string indexName, string tableName, string[] columnNames, bool unique = false);
        int CreateIndex(string indexName, string tableName, string columnName, bool unique = false);
        int CreateIndex(string tableName, string columnName, bool unique = false);
        int CreateIndex(string tableName, string[] columnNames, bool unique = false);
        /// <summary>
        /// Returns the column descriptions of an existing table, so a caller can compare them with
        /// a mapping before changing the schema.
        /// </summary>
        List<SQLiteConnection.ColumnInfo> GetTableInfo(string tableName);
        SQLiteCommand CreateCommand(string cmdText, params object[] ps);
        int Execute(string query, params object[] args);
        List<object> Query(TableMapping map, string query, params object[] args);
        List<T> Query<T>(string query, params object[] args) where T : new();
        object Find(object pk, TableMapping map);
        /// <summary>
        /// BeginTransaction is ended by exactly one Commit or Rollback; a name from
        /// SaveTransactionPoint is passed back to RollbackTo or Release to undo or keep the work
        /// done since that point.
        /// </summary>
        void BeginTransaction();
        string SaveTransactionPoint();
        void Rollback();
        void RollbackTo(string savepoint);
        void Release(string savepoint);
        void Commit();
        void RunInTransaction(Action action);
        /// <summary>
        /// With runInTransaction true the whole batch runs in one transaction, so an exception part
        /// way through rolls back the rows already inserted.
        /// </summary>
        int InsertAll(IEnumerable objects, bool runInTransaction = true);
        int InsertAll(IEnumerable objects, string extra, bool runInTransaction = true);
        int InsertAll(IEnumerable objects, Type objType, bool runInTransaction = true);
        int Insert(object obj);
        int Insert(object obj, Type objType);
        int Insert(object obj, string extra);
        int Insert(object obj, string extra, Type objType);
        int InsertOrReplace(object obj);
        int InsertOrReplace(object obj, Type objType);
        int Update(object obj);
        int Update(object obj, Type objType);
        int UpdateAll(IEnumerable objects, bool runInTransaction = true);
        void Close();
        /// <summary>
        /// The raw SQLitePCL handle, for native calls this interface does not expose.
        /// </summary>
        sqlite3 Handle { get; }
        string DatabasePath { get; }
        bool TimeExecution { get; set; }
        bool Trace { get; set; }
        /// <summary>
        /// Get-only, because the date storage format is fixed when the connection is opened.
        /// </summary>
        bool StoreDateTimeAsTicks { get; }
        TimeSpan BusyTimeout { get; set; }
        IEnumerable<TableMapping> TableMappings { get; }
        bool IsInTransaction { get; }
        /// <summary>
        /// Raised after inserts, updates and deletes made through this connection.
        /// </summary>
        event EventHandler<NotifyTableChangedEventArgs> TableChanged;
        int Delete(object objToDelete);
        int Delete<T>(object primaryKey);
        /// <summary>
        /// Returns a deferred LINQ query that is translated to SQL only when it is enumerated.
        /// </summary>
        TableQuery<T> Table<T>() where T : new();
    }
}
