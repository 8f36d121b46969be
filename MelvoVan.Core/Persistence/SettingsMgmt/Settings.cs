/*
 * Exposes three app settings as typed properties, each read and written under its own constant key
 * in CrossSettings.Current; nothing is cached in this object, so every get goes to the platform
 * store.
 */
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace MelvoVan.Core.Persistence.SettingsMgmt
{
    public class Settings: IFicoSettings
    {
        static readonly string SettingsDefault = string.Empty;
        const string TutorialShownKey = "TutorialShown";
        const string DatabaseCreatedKey = "DatabaseCreated";
        const string ShowingCreditLineKey = "ShowingCreditLine";

        ISettings AppSettings => CrossSettings.Current;
        public string DatabaseCreated
        {
            get => AppSettings.GetValueOrDefault(DatabaseCreatedKey, SettingsDefault);
            set => AppSettings.AddOrUpdateValue(DatabaseCreatedKey, value);
        }
        public bool ShowingCreditLine {
            // bool.ToString() stores "True", so the getter lowercases before comparing; any other
            // stored text, or none, reads as false.
            get => AppSettings.GetValueOrDefault(ShowingCreditLineKey, SettingsDefault).ToLowerInvariant() == "true";
            set => AppSettings.AddOrUpdateValue(ShowingCreditLineKey, value.ToString());
        }

        public string TutorialShown
        {
            get => AppSettings.GetValueOrDefault(TutorialShownKey, SettingsDefault);
            set => AppSettings.AddOrUpdateValue(TutorialShownKey, value);
        }
    }
}
