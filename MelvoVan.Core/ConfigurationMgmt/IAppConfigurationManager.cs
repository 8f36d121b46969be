namespace MelvoVan.Core.ConfigurationMgmt
{
    /// <summary>
    /// The app's configuration, handed to the bootstrap steps through
    /// BootstrapResultWithConfigurationManager.
    /// </summary>
    public interface IAppConfigurationManager
    {
    }
}
