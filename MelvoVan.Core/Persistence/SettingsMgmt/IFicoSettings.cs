/*
 * Declares app settings held as two string values and one boolean flag.
 */
namespace MelvoVan.Core.Persistence.SettingsMgmt
{
    public interface IFicoSettings
    {
        string DatabaseCreated { get; set; }

        string TutorialShown { get; set; }

        bool ShowingCreditLine { get; set; }
    }
}
