/*
 * Drives the persistence layer end to end against a real SQLite file. A small Account entity, its
 * repository and its context are registered in a Unity container, and the tests exercise
 * repository writes and queries, the context's create, migrate and delete lifecycle, and the
 * settings and secure-storage stores. Each persistence test first calls NewHome so the database
 * lands in an empty folder. It then calls Container, which clears a static initialization flag
 * that otherwise carries over from one context to the next.
 */
using System;
using System.IO;
using System.Linq;
using MelvoVan.Core.Entities;
using MelvoVan.Core.IO;
using MelvoVan.Core.Persistence.ContextMgmt;
using MelvoVan.Core.Persistence.ContextMgmt.SQLite;
using MelvoVan.Core.Persistence.Repositories;
using MelvoVan.Core.Persistence.Repositories.SQLite;
using MelvoVan.Core.Persistence.SettingsMgmt;
using MelvoVan.Core.Security.SecureVaultStorage;
using MelvoVan.Fico.Services.IO.Droid;
using Unity;
using Xunit;

namespace MelvoVan.Tests
{
    public class PersistenceTests
    {
        /// <summary>
        /// Id and Uuid, which the tests use, come from EntityBase; Name is the only column this
        /// type adds.
        /// </summary>
        public class Account : EntityBase
        {
            public string Name { get; set; }
        }

        public class AccountRepository : RepositoryBase<Account>
        {
            public AccountRepository(IPersistenceContext context) : base(context) { }
        }

        /// <summary>
        /// An app's context as the library expects one: a table for Account, and a Note column
        /// added when an existing store is opened.
        /// </summary>
        public class AccountContext : PersistenceContextBase
        {
            public AccountContext(IUnityContainer container, IFileManager fileManager, IFicoSettings settings) : base(container, fileManager, settings)
            {
                // Runs during construction, so a context already has its file when Resolve
                // returns, and BrokenSchemaContext throws from its constructor.
                InitializeDatastoreAndConnection();
            }

            /// <summary>
            /// Creates only the Account table, without Note, so a newly created store lacks that
            /// column until a later context runs the schema update.
            /// </summary>
            protected override void CreateDatabaseSchema()
            {
                using (var connection = CreateNewConnection())
                    connection.CreateTable<Account>();
            }

            protected override ISQLiteConnection CreateNewConnection() => new SQLiteConnectionWrapper(GetDatabasePath());

            /// <summary>
            /// Adds Note as TEXT; the tests expect it only on a store reopened after the static
            /// flag was cleared, not on first creation.
            /// </summary>
            protected override void PerformNecessarySchemaUpdates()
            {
                using (var connection = CreateNewConnection())
                    AddColumnIfNotExists(connection, "Account", "Note", "TEXT");
            }
        }

        /// <summary>
        /// A schema whose second statement fails after the first has made the file.
        /// </summary>
        public class BrokenSchemaContext : AccountContext
        {
            public BrokenSchemaContext(IUnityContainer container, IFileManager fileManager, IFicoSettings settings) : base(container, fileManager, settings) { }

            protected override void CreateDatabaseSchema()
            {
                // The base call creates Account first, so the next statement names a table that
                // already exists and SQLite rejects it after the file was made.
                base.CreateDatabaseSchema();
                using (var connection = CreateNewConnection())
                    connection.Execute("CREATE TABLE Account (Id INTEGER)");
            }
        }

        /// <summary>
        /// The app's FileManager keeps the store in the documents folder, a new temporary one here.
        /// </summary>
        static string NewHome()
        {
            var home = Directory.CreateTempSubdirectory().FullName;
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", home);
            return home;
        }

        static IUnityContainer Container(IFileManager fileManager)
        {
            // The flag is static and survives disposal of a context; clearing it lets this
            // container's context take the existing-store path that adds Note.
            PersistenceContextBase.HasDatastoreInitializationCheckBeenPerfomed = false;
            var container = new UnityContainer();
            container.RegisterInstance(fileManager);
            container.RegisterType<IFicoSettings, Settings>();
            // A singleton within this container only, so every Resolve on it gives the same
            // context while each Container call yields a new one.
            container.RegisterSingleton<IPersistenceContext, AccountContext>();
            container.RegisterType<IRepository<Account>, AccountRepository>();
            return container;
        }

        [Fact]
        public void Repository_StoresUpdatesAndRemovesEntities()
        {
            NewHome();
            using var context = new PersistenceContextFactory(Container(new FileManager())).Create();
            var accounts = context.CreateRepositoryFor<Account>();
            var giro = new Account { Uuid = "giro", Name = "Giro" };
            // Add followed by AddOrUpdate of the same object must leave one row with the new name,
            // as the three-name assertion shows.
            accounts.Add(giro);
            giro.Name = "Girokonto";
            accounts.AddOrUpdate(giro);
            accounts.AddOrUpdate(new Account { Uuid = "spar", Name = "Sparbuch" });
            accounts.AddOrUpdate(new Account { Uuid = "depot", Name = "Depot" });
            Assert.Equal(new[] { "Depot", "Girokonto", "Sparbuch" }, accounts.LoadAll().Select(a => a.Name).OrderBy(n => n));

            var spar = accounts.Load(a => a.Uuid == "spar").Single();
            spar.Name = "Sparkonto";
            accounts.Update(spar);
            giro.Name = "Giro 2";
            // SaveChanges is given the entity directly rather than through the repository, and the
            // reload must show Giro 2.
            context.SaveChanges(new[] { giro });
            Assert.Equal(new[] { "Depot", "Giro 2", "Sparkonto" }, accounts.LoadAll().Select(a => a.Name).OrderBy(n => n));

            accounts.Remove(giro);
            // spar came back from Load, so it carries the Id the store assigned; giro is removed
            // through the entity itself.
            accounts.RemoveById(spar.Id);
            Assert.Equal("Depot", accounts.LoadAll().Single().Name);
            accounts.Add(new Account { Uuid = "kredit" });
            accounts.DeleteByPredicate(a => a.Uuid == "kredit");
            Assert.Single(accounts.LoadAll());
            accounts.Truncate();
            Assert.Empty(accounts.LoadAll());
        }

        [Fact]
        public void Context_CreatesTheStoreOnceMigratesItAndDeletesIt()
        {
            var home = NewHome();
            var files = new FileManager();
            // Settings instances share stored values, as the last test shows, so this one sees the
            // reset that DeleteDataStore makes through the container's Settings.
            var settings = new Settings { DatabaseCreated = "true" };
            var context = (AccountContext)Container(files).Resolve<IPersistenceContext>();
            Assert.True(context.HasDataStore());
            Assert.False(context.HasColumn("Account", "Note"));
            Assert.Throws<InvalidOperationException>(() => context.InitializeDataStore());
            // Built while the first context's static flag is still set, so no schema update runs
            // and Note stays absent.
            using (var second = new AccountContext(new UnityContainer(), files, settings))
                Assert.False(second.HasColumn("Account", "Note"));
            context.Dispose();

            // Container clears the flag again, so this context opens the existing file and adds
            // Note.
            using var reopened = (AccountContext)Container(files).Resolve<IPersistenceContext>();
            Assert.True(reopened.HasColumn("Account", "Note"));
            Assert.False(reopened.HasColumn("Account", "Missing"));

            // Deleting removes the file, empties DatabaseCreated, clears the static flag and
            // leaves the context unable to create repositories.
            reopened.DeleteDataStore();
            Assert.False(File.Exists(Path.Combine(home, reopened.DatabaseName)));
            Assert.Equal("", settings.DatabaseCreated);
            Assert.False(PersistenceContextBase.HasDatastoreInitializationCheckBeenPerfomed);
            Assert.Throws<InvalidOperationException>(() => reopened.CreateRepositoryFor<Account>());

            // The constructor passes the schema error on, and the next line expects no file left
            // behind by the half-made schema.
            Assert.Throws<SQLite.SQLiteException>(() => new BrokenSchemaContext(new UnityContainer(), files, settings));
            Assert.False(File.Exists(Path.Combine(home, reopened.DatabaseName)));
            using var created = new AccountContext(new UnityContainer(), files, settings);
            Assert.True(created.HasColumn("Account", "Name"));
        }

        [Fact]
        public void SettingsAndSecureStorage_KeepWhatWasStored()
        {
            // Before any write here ShowingCreditLine reads false; afterwards, new instances see
            // both stored values.
            var settings = new Settings();
            Assert.False(settings.ShowingCreditLine);
            settings.TutorialShown = "yes";
            settings.ShowingCreditLine = true;
            Assert.Equal("yes", new Settings().TutorialShown);
            Assert.True(new Settings().ShowingCreditLine);

            var storage = new SecureStorage();
            // A value saved under a key is read back by a separate SecureStorage instance, and
            // deleting the key makes HasKey false.
            storage.SaveValueWithKey("pin", "1234");
            Assert.True(storage.HasKey("pin"));
            Assert.Equal("1234", new SecureStorage().GetValueForKey("pin"));
            storage.DeleteValueWithKey("pin");
            Assert.False(storage.HasKey("pin"));
        }
    }
}
