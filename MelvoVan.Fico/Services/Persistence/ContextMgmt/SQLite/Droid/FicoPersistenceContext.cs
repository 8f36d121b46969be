/*
 * Android variant of the Fico persistence context. It hands its container, file manager,
 * credentials service and settings to the base class, and opens each new SQLite connection as a
 * wrapper on the inherited database path, with the flag set to true.
 */
using MelvoVan.Core.IO;
using MelvoVan.Core.Persistence.ContextMgmt.SQLite;
using MelvoVan.Core.Persistence.SettingsMgmt;
using MelvoVan.Fico.Services.Security.Authentication;
using Unity;

namespace MelvoVan.Fico.Services.Persistence.ContextMgmt.SQLite.Droid
{
    public class FicoPersistenceContext : FicoPersistenceContextBase
    {
        public FicoPersistenceContext(UnityContainer componentContext, IFileManager fileManager, ICredentialsService credentialsService, IFicoSettings ficoSettings) : base(componentContext, fileManager, credentialsService, ficoSettings)
        {
        }

        protected override ISQLiteConnection CreateNewConnection()
        {
            var databasePath = GetDatabasePath();
            return new SQLiteConnectionWrapper(databasePath, true);
        }
    }
}
