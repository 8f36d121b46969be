// Uses the core library as an app does: signs an id with a secret, then stores a note in a SQLite
// store in a folder and reads it back through a repository.
// Usage: dotnet run --project examples/CoreExample -- <id> <base64-secret> <folder> <note>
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
using MelvoVan.Core.Security.Authorization;
using Unity;

// Needs at least four arguments, in the order of the usage line; with fewer, indexing args throws
// IndexOutOfRangeException.
var (id, secret, folder, text) = (args[0], args[1], args[2], args[3]);
// Prints the authorization for the id and secret before any work on the store.
Console.WriteLine("Authorization: " + AuthorizationProvider.GetAuthorization(id, secret));

var container = new UnityContainer();
// The store lives in the folder given as the third argument; FolderFileManager creates the folder
// if it is missing.
container.RegisterInstance<IFileManager>(new FolderFileManager(folder));
container.RegisterType<IFicoSettings, Settings>();
// Registered as a singleton, so every resolve of IPersistenceContext returns the same NoteContext.
container.RegisterSingleton<IPersistenceContext, NoteContext>();
container.RegisterType<IRepository<Note>, NoteRepository>();

// The using declaration disposes the context when the program ends.
using var context = new PersistenceContextFactory(container).Create();
var notes = context.CreateRepositoryFor<Note>();
// Reuses the stored note with this id if there is one, so running again with the same id changes
// that note's text.
var note = notes.Load(n => n.Uuid == id).FirstOrDefault() ?? new Note { Uuid = id };
note.Text = text;
notes.AddOrUpdate(note);
// Lists every note in the store, including notes saved by earlier runs against the same folder.
foreach (var stored in notes.LoadAll())
    Console.WriteLine($"Stored note {stored.Uuid}: {stored.Text}");

public class Note : EntityBase
{
    public string Text { get; set; }
}

public class NoteRepository : RepositoryBase<Note>
{
    public NoteRepository(IPersistenceContext context) : base(context) { }
}

public class NoteContext : PersistenceContextBase
{
    public NoteContext(IUnityContainer container, IFileManager fileManager, IFicoSettings settings) : base(container, fileManager, settings)
    {
        // Sets up the store and the connection during construction, as FicoPersistenceContextBase
        // does.
        InitializeDatastoreAndConnection();
    }

    protected override void CreateDatabaseSchema()
    {
        // Creates the Note table through a short-lived connection; disposing it closes the
        // connection.
        using (var connection = CreateNewConnection())
            connection.CreateTable<Note>();
    }

    /// <summary>
    /// Each call opens a new wrapper over the file at the base class's database path.
    /// </summary>
    protected override ISQLiteConnection CreateNewConnection() => new SQLiteConnectionWrapper(GetDatabasePath());

    protected override void PerformNecessarySchemaUpdates() { }
}

public class FolderFileManager : IFileManager
{
    readonly string _folder;

    /// <summary>
    /// Creates the folder if needed and keeps its full path, which serves as both the documents and
    /// the maps path.
    /// </summary>
    public FolderFileManager(string folder) => _folder = Directory.CreateDirectory(folder).FullName;

    public string GetPathToAppDocuments() => _folder;

    public string GetPathToMaps() => _folder;

    /// <summary>
    /// Checks for files only, so a directory path returns false.
    /// </summary>
    public bool CheckIfPathExists(string path) => File.Exists(path);

    public IFileInfo GetFile(string path) => new FolderFile(path);

    /// <summary>
    /// Nothing is written here; the first write creates the file or replaces an existing one.
    /// </summary>
    public IFileInfo CreateFile(string path, bool overwriteExistingFile = false) => new FolderFile(path);

    class FolderFile : IFileInfo
    {
        readonly string _path;

        public FolderFile(string path) => _path = path;

        public void Delete() => File.Delete(_path);

        public void WriteText(string text) => File.WriteAllText(_path, text);

        public void WriteBytes(byte[] bytes) => File.WriteAllBytes(_path, bytes);

        public string ReadText() => File.ReadAllText(_path);

        public byte[] ReadBytes() => File.ReadAllBytes(_path);
    }
}
