using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using SQLite;
using MelvoVan.Core.Entities;
using MelvoVan.Core.IO;
using MelvoVan.Core.Persistence.Repositories;
using MelvoVan.Core.Diagnostics;
using System.Collections;
using System.Linq;
using Unity;
using System.IO;
using MelvoVan.Core.Persistence.SettingsMgmt;


namespace MelvoVan.Core.Persistence.ContextMgmt.SQLite
{
	/// <summary>
	/// Abstract class that provides the base functionality for creating persistence context instances that 
	/// are backed by SQLite databases.
	/// 
	/// </summary>
	public abstract class PersistenceContextBase : IPersistenceContext
	{

		/// <summary>
		/// Called only when no database file exists yet.
		/// </summary>
		protected abstract void CreateDatabaseSchema();
		protected abstract ISQLiteConnection CreateNewConnection();
        /// <summary>
        /// Called only when the database file already exists.
        /// </summary>
        protected abstract void PerformNecessarySchemaUpdates();

		readonly IFileManager _fileManager;
	    private readonly IFicoSettings _ficoSettings;
		readonly IUnityContainer _componentContainer;
		/// <summary>
		/// Static lock shared by every repository of every context, so there is one critical
		/// section for the whole process.
		/// </summary>
		public static readonly object RepositoryLock = new object();

		/// <summary>
		/// Static, so the create-or-migrate check runs once per process rather than once per
		/// context. DeleteDataStore resets it.
		/// </summary>
		public static volatile bool HasDatastoreInitializationCheckBeenPerfomed;

		/// <summary>
		/// Basic initializer for persistence contexts that are backed by a SQLite datastore. 
		/// <para>Parameters:</para>
		/// <para><c>componentContainer</c>: Dependency injection container. Allows the context to pass it else where.</para>
		/// <para><c>fileManager</c>: The file manager to use. Must not be NULL.</para>
		/// </summary>
	    protected PersistenceContextBase(IUnityContainer componentContainer, IFileManager fileManager, IFicoSettings ficoSettings)
        {
			if (componentContainer == null)
				throw new ArgumentNullException("componentContext", "Component context must not be NULL.");

			if (fileManager == null)
				throw new ArgumentNullException(nameof(fileManager), "File manager must not be NULL.");

			this._componentContainer = componentContainer;
			this._fileManager = fileManager;
            this._ficoSettings = ficoSettings;
		}

        /// <summary>
		/// This method initializes and creates a new SQLite connection.
		/// </summary>
		protected virtual void InitializeDatastoreAndConnection()
		{
			// Make sure the local database is being created and migrated only once

			// The lock keeps contexts created on several threads at once from both running it.
			lock (RepositoryLock)
			{
				if (!HasDatastoreInitializationCheckBeenPerfomed)
				{
				    // Existence of the file decides the path. An existing file is migrated, a missing
				    // one gets the full schema.
				    if (this.HasDataStore())
				        this.PerformNecessarySchemaUpdates();
				    else
				        this.InitializeDataStore();

				    // Not reached when schema creation fails: InitializeDataStore then rethrows, so the
				    // next context runs the check again.
				    HasDatastoreInitializationCheckBeenPerfomed = true;
				}
			}

            // A connection failure is traced and leaves Connection null. Setting it null also
            // marks the context as disposed.
            try
			{
				// Be sure to create new connection after all previous steps
				this.Connection = this.CreateNewConnection();
			}
			catch (Exception ex)
			{
				Trace.TraceError(ex);
			}
		}

		// ------------------------------------------------------

		protected bool IsDisposed { get; private set; }

		// ------------------------------------------------------

		/// <summary>
		/// Close the currently used connection to the datastore.
		/// </summary>
		public void Close()
		{
			if (!this.IsDisposed && this.SQLiteConnection != null)
			{
				try
				{
					this.SQLiteConnection.Close();
				}
				catch (SQLiteException ex)
				{
					Trace.TraceError(ex);
				}
			}
		}

		/// <summary>
		/// Free all resources.
		/// <para>This is the only method that needs to be called from outside the application to free the resources used by a context.</para>
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
            // Forces collection and finalizers, so native SQLite handles no longer referenced are
            // released before the file is touched again.
            GC.Collect();
            GC.WaitForPendingFinalizers();
		}

		/// <summary>
		/// Free all resources.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			// Idempotent; a second Dispose does nothing.
			if (this.IsDisposed)
				return;

			if (disposing)
			{
				if (this.SQLiteConnection != null)
				{
					this.SQLiteConnection.Dispose();
					this.SQLiteConnection = null;
				}
			}

			this.IsDisposed = true;
		}

		// ------------------------------------------------------

		public string DatabaseName => "mobiledb.db3";

		// ------------------------------------------------------

		public ISQLiteConnection Connection {
			get => this.SQLiteConnection;
			set
			{
				this.SQLiteConnection = value;
				// IsDisposed mirrors whether a connection is assigned, so a context without a
				// connection rejects repository creation.
				this.IsDisposed = (this.SQLiteConnection == null);
			}
		}

		protected ISQLiteConnection SQLiteConnection { get; set; }

		// ------------------------------------------------------

		public IRepository<T> CreateRepositoryFor<T>() where T : EntityBase, new()
		{
			if (this.IsDisposed == true)
				throw new InvalidOperationException("Context is already disposed.");

            // The repository resolved here gets its own context from the container, which need not
            // be this instance.
            var repository = this._componentContainer.Resolve<IRepository<T>>();
            return repository;
		}

		// ------------------------------------------------------

		/// <summary>
		/// Find out if the datastore already exists.
		/// </summary>
		public virtual bool HasDataStore()
		{
			var databasePath = this.GetDatabasePath();
			var result = this._fileManager.CheckIfPathExists(databasePath);
			return result;
		}

		/// <summary>
		/// Delete the datastore.
		/// 
		/// <para>CAUTION! This operation will really delete the store!</para>
		/// </summary>
		public void DeleteDataStore()
		{
		    try
		    {
                // The settings flag is cleared first, even when the context is disposed or the
                // file is missing.
                this._ficoSettings.DatabaseCreated = string.Empty;

                if (this.IsDisposed == true)
		            throw new InvalidOperationException("Context is already disposed.");


		        if (!this.HasDataStore())
		            return;

		        var databasePath = this.GetDatabasePath();
		        var databaseFile = this._fileManager.GetFile(databasePath);
		        databaseFile.Delete();

		        // make sure we run through the check again if the store has to be created
		        HasDatastoreInitializationCheckBeenPerfomed = false;

		        // Dropping the connection marks the context disposed. A fresh context is needed to
		        // recreate the store. The connection is disposed first, so its handle is released.
		        this.SQLiteConnection.Dispose();
		        this.Connection = null;
		    }
		    catch (InvalidOperationException ex)
		    {
		        Trace.TraceError(ex);
		    }
		}

		/// <summary>
		/// Create the datastore.
		/// </summary>
		/// <exception cref="InvalidOperationException">Thrown when the datastore already exists.</exception>
		public virtual void InitializeDataStore()
		{
			if (this.IsDisposed == true)
				throw new InvalidOperationException("Context is already disposed.");

			if (this.HasDataStore())
				throw new InvalidOperationException("Data store already exists. Please delete data store first.");

		    // A schema failure is traced and rethrown, and the partial file is deleted, so the store
		    // is created anew next time.
		    try
		    {
		        this.CreateDatabaseSchema();
		    }
		    catch (Exception ex)
		    {
		        Trace.TraceError("failed to create database schema: " + ex.Message);
		        if (this.HasDataStore())
		            this._fileManager.GetFile(this.GetDatabasePath()).Delete();
		        throw;
		    }
		}

		public virtual void SaveChanges(IEnumerable<EntityBase> entities)
		{
			if (this.IsDisposed == true)
				throw new InvalidOperationException("Context is already disposed.");

	        // Updates rows by primary key inside one transaction. Entities with no row are not
	        // inserted.
	        this.SQLiteConnection.UpdateAll(entities, true);
		}

		// ------------------------------------------------------

		protected virtual string GetDatabasePath()
		{
			// Example: documents path "/docs" gives "/docs/mobiledb.db3".
			return Path.Combine(this._fileManager.GetPathToAppDocuments(), this.DatabaseName);
		}

		// ------------------------------------------------------

		public bool HasColumn(string tableName, string columnName)
		{
			try
			{
				// Opens a separate short-lived connection just for the check; any failure,
				// including opening it, reports false.
				using (var conn = this.CreateNewConnection())
				{
					return this.HasColumn(conn, tableName, columnName);
				}
			}
			catch
			{
				return false;
			}
		}

		[Testing.ExcludeFromCodeCoverage]
		public bool HasColumn(ISQLiteConnection connection, string tableName, string columnName)
		{
			if (string.IsNullOrWhiteSpace(tableName))
				throw new ArgumentNullException(nameof(tableName), "Table name must neither be NULL, nor EMPTY or WHITESPACE.");

			if (string.IsNullOrWhiteSpace(columnName))
				throw new ArgumentNullException(nameof(columnName), "Column name must neither be NULL, nor EMPTY or WHITESPACE.");

			bool result;

			try
			{
				// GetTableInfo reads the column list of the table; an unknown table returns no
				// rows, so the result is false.
				var tableInfo = connection.GetTableInfo(tableName);
				result = tableInfo.Any(ti => ti.Name == columnName);
			}
			catch
			{
				result = false;
			}

			return result;
		}

		[Testing.ExcludeFromCodeCoverage]
		protected virtual void AddColumnIfNotExists(ISQLiteConnection connection, string tableName, string columnName, string columnTypeName, bool nullable = true)
		{
			try
			{
				if (string.IsNullOrWhiteSpace(columnTypeName))
					throw new ArgumentNullException(nameof(columnTypeName), "Name of column type must neither be NULL, nor EMPTY or WHITESPACE.");


				if (!this.HasColumn(connection, tableName, columnName))
				{
					var cmdText = this.CreateAddColumnCommand(tableName, columnName, columnTypeName, nullable);
			        connection.Execute(cmdText);
				}
			}
			catch (Exception ex)
			{
				Trace.TraceWarning("Could not add column '{0}' to table '{1}'. Reason: {2}", columnName ?? "<NULL>", tableName ?? "<NULL>", ex);
			}
		}

		protected virtual string CreateAddColumnCommand(string tableName, string columnName, string columnTypeName, bool nullable)
		{
			string allowsNull = (nullable == true) ? @"NULL" : @"NOT NULL";
			// Names are inserted unescaped. Example: ("Account","Note","TEXT",true) gives "ALTER
			// TABLE Account ADD COLUMN Note TEXT NULL;".
			var cmdText = $@"ALTER TABLE {tableName} ADD COLUMN {columnName} {columnTypeName} {allowsNull};";

			return cmdText;
		}
	}
}
