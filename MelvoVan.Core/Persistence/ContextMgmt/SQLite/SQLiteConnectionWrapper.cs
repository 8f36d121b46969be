using System;
using System.Collections;
using System.Collections.Generic;
using SQLite;
using SQLitePCL;

namespace MelvoVan.Core.Persistence.ContextMgmt.SQLite
{
    /// <summary>
    /// Adapter interface for the sqlite-net library.
    /// As this adapter is kind of a one to one mapping, remark only added for changes.
    /// Thus: Please refer to the original API at https://github.com/praeclarum/sqlite-net 
    /// for more detailed documentation.
    /// </summary>
    [Testing.ExcludeFromCodeCoverage]
    public class SQLiteConnectionWrapper : SQLiteConnection, ISQLiteConnection
    {
        /// <summary>
        /// See sqlite-net sources for current signature.
        /// </summary>
        public SQLiteConnectionWrapper(string databasePath, bool storeDateTimeAsTicks = true)
            : base(databasePath, storeDateTimeAsTicks)
        { }

        /// <summary>
        /// See sqlite-net sources for current signature. A non-empty key is handed on, so the
        /// database is opened with it; an empty one opens it without a key.
        /// </summary>
        public SQLiteConnectionWrapper(string databasePath, SQLiteOpenFlags openFlags, bool storeDateTimeAsTicks = true, string key = "")
            : base(new SQLiteConnectionString(databasePath, openFlags, storeDateTimeAsTicks, string.IsNullOrEmpty(key) ? null : key))
        { }

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L587
        /// </summary>
        int ISQLiteConnection.CreateTable<T>(CreateFlags createFlags)
        {
            // The base returns a CreateTableResult enum; the cast turns it into its numeric value
            // for the int contract.
            return (int)this.CreateTable<T>(createFlags);
        }

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L592
        /// </summary>
        int ISQLiteConnection.CreateTable(Type ty, CreateFlags createFlags)
        {
            // Same enum-to-int cast as the generic overload.
            return (int)this.CreateTable(ty, createFlags);
        }

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L666
        /// </summary>
        TableMapping ISQLiteConnection.GetMapping(Type type, CreateFlags createFlags) => this.GetMapping(type, createFlags);

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L720
        /// </summary>
        int ISQLiteConnection.CreateIndex(string indexName, string tableName, string[] columnNames, bool unique) => this.CreateIndex(indexName, tableName, columnNames, unique);

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L738
        /// </summary>
        int ISQLiteConnection.CreateIndex(string indexName, string tableName, string columnName, bool unique) => this.CreateIndex(indexName, tableName, columnName, unique);

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L744
        /// </summary>
        int ISQLiteConnection.CreateIndex(string tableName, string columnName, bool unique) => this.CreateIndex(tableName, columnName, unique);

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L760
        /// </summary>
        int ISQLiteConnection.CreateIndex(string tableName, string[] columnNames, bool unique) => this.CreateIndex(tableName, columnNames, unique);

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L821
        /// </summary>
        List<ColumnInfo> ISQLiteConnection.GetTableInfo(string tableName) => this.GetTableInfo(tableName);

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L895
        /// </summary>
        SQLiteCommand ISQLiteConnection.CreateCommand(string cmdText, object[] ps) => this.CreateCommand(cmdText, ps);

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L941
        /// </summary>
        int ISQLiteConnection.Execute(string query, object[] args) => this.Execute(query, args);

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L1027
        /// </summary>
        List<object> ISQLiteConnection.Query(TableMapping map, string query, object[] args) => this.Query(map, query, args);

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L1059
        /// </summary>
        List<T> ISQLiteConnection.Query<T>(string query, object[] args) => this.Query<T>(query, args);

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L1174
        /// </summary>
        object ISQLiteConnection.Find(object pk, TableMapping map) => this.Find(pk, map);

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L1415
        /// </summary>
        void ISQLiteConnection.BeginTransaction() => this.BeginTransaction();

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L1472
        /// </summary>
        string ISQLiteConnection.SaveTransactionPoint() => this.SaveTransactionPoint();

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L1499
        /// </summary>
        void ISQLiteConnection.Rollback() => this.Rollback();

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L1518
        /// </summary>
        void ISQLiteConnection.RollbackTo(string savepoint) => this.RollbackTo(savepoint);

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L1536
        /// </summary>
        void ISQLiteConnection.Release(string savepoint) => this.Release(savepoint);

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L1546
        /// </summary>
        void ISQLiteConnection.Commit() => this.Commit();

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L1562
        /// </summary>
        void ISQLiteConnection.RunInTransaction(Action action) => this.RunInTransaction(action);

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L1601
        /// </summary>
        int ISQLiteConnection.InsertAll(IEnumerable objects, bool runInTransaction) => this.InsertAll(objects, runInTransaction);

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L1605
        /// </summary>
        int ISQLiteConnection.InsertAll(IEnumerable objects, string extra, bool runInTransaction) => this.InsertAll(objects, extra, runInTransaction);

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L1609
        /// </summary>
        int ISQLiteConnection.InsertAll(IEnumerable objects, Type objType, bool runInTransaction) => this.InsertAll(objects, objType, runInTransaction);

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L1629
        /// </summary>
        int ISQLiteConnection.Insert(object obj) => this.Insert(obj);

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L1637
        /// </summary>
        int ISQLiteConnection.Insert(object obj, Type objType) => this.Insert(obj, objType);

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L1641
        /// </summary>
        int ISQLiteConnection.Insert(object obj, string extra) => this.Insert(obj, extra);

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L1665
        /// </summary>
        int ISQLiteConnection.Insert(object obj, string extra, Type objType) => this.Insert(obj, extra, objType);

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L1676
        /// </summary>
        int ISQLiteConnection.InsertOrReplace(object obj) => this.InsertOrReplace(obj);

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L1684
        /// </summary>
        int ISQLiteConnection.InsertOrReplace(object obj, Type objType) => this.InsertOrReplace(obj, objType);

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L1783
        /// </summary>
        int ISQLiteConnection.Update(object obj) => this.Update(obj);

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L1791
        /// </summary>
        int ISQLiteConnection.Update(object obj, Type objType) => this.Update(obj, objType);

	    /// <summary>
	    /// Explicit implementations keep these members off the public class surface; callers reach
	    /// them through the interface only.
	    /// </summary>
	    int ISQLiteConnection.UpdateAll(IEnumerable objects, bool runInTransaction)
	    {
	        // With runInTransaction true, all updates commit or roll back together.
	        return this.UpdateAll(objects, runInTransaction);
	    }

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L1871
        /// </summary>
        void ISQLiteConnection.Close() => this.Close();


        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L208
        /// </summary>
	    sqlite3 ISQLiteConnection.Handle => this.Handle;

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L211
        /// </summary>
	    string ISQLiteConnection.DatabasePath => this.DatabasePath;

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L216
        /// </summary>
	    bool ISQLiteConnection.TimeExecution
        {
            get => this.TimeExecution;
            set => this.TimeExecution = value;
        }

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L223
        /// </summary>
	    bool ISQLiteConnection.Trace
	    {
	        // Explicit interface members delegate to the base class properties of the same name,
	        // so setting through the interface changes the base connection.
	        get => this.Trace;
	        set => this.Trace = value;
	    }

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L231
        /// </summary>
        bool ISQLiteConnection.StoreDateTimeAsTicks => this.StoreDateTimeAsTicks;

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L244
        /// </summary>
        TimeSpan ISQLiteConnection.BusyTimeout
	    {
	        // Time SQLite waits on a locked database before failing with a busy error.
	        get => this.BusyTimeout;
	        set => this.BusyTimeout = value;
	    }

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L253
        /// </summary>
	    IEnumerable<TableMapping> ISQLiteConnection.TableMappings => this.TableMappings;

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L291
        /// </summary>
	    bool ISQLiteConnection.IsInTransaction => this.IsInTransaction;

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L523
        /// </summary>
        event EventHandler<NotifyTableChangedEventArgs> ISQLiteConnection.TableChanged
        {
            add
            {
                // Handlers attach to the base event, so they see changes made through either the
                // class or the interface.
                this.TableChanged += value;
            }
            remove
            {
                this.TableChanged -= value;
            }
        }

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L1849
        /// </summary>
        int ISQLiteConnection.Delete(object objToDelete) => this.Delete(objToDelete);

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L1860
        /// </summary>
        int ISQLiteConnection.Delete<T>(object primaryKey) => this.Delete<T>(primaryKey);

        /// <summary>
        /// Original: https://github.com/praeclarum/sqlite-net/blob/master/src/SQLite.cs#L1994
        /// </summary>
        TableQuery<T> ISQLiteConnection.Table<T>() => this.Table<T>();
	}
}
