using MelvoVan.Core.IO;
using MelvoVan.Core.Persistence.ContextMgmt.SQLite;
using MelvoVan.Core.Persistence.SettingsMgmt;
using MelvoVan.Fico.Services.Security.Authentication;
using Unity;

namespace MelvoVan.Fico.Services.Persistence.ContextMgmt.SQLite
{
    /// <summary>
    /// The app's persistence context: opens its store and the connection to it when created.
    /// </summary>
    public abstract class FicoPersistenceContextBase : PersistenceContextBase
    {
        readonly IFicoSettings _ficoSettings;

        protected FicoPersistenceContextBase(IUnityContainer componentContainer, IFileManager fileManager, ICredentialsService credentialsService, IFicoSettings ficoSettings) : base(componentContainer, fileManager, ficoSettings)
        {
            _ficoSettings = ficoSettings;
            InitializeDatastoreAndConnection();
        }

        /// <summary>
        /// Opening a connection makes the database file; the settings record that it was created.
        /// </summary>
        protected override void CreateDatabaseSchema()
        {
            using (CreateNewConnection())
            {
                _ficoSettings.DatabaseCreated = bool.TrueString;
            }
        }

        protected override void PerformNecessarySchemaUpdates()
        {
        }
    }
}
