/*
 * Declares lookup of localized strings by key or enum value, using a ResourceManager and a culture
 * that callers can change.
 */
using System;
using System.Globalization;
using System.Resources;

namespace MelvoVan.Core.Localization
{
    public interface ILocalizationManager
    {
        CultureInfo LocalizationCulture { get; set; }
        ResourceManager ResourceManager { get; }

        string GetLocalizedString(string key);

        string GetLocalizedString(Enum enumValue);
    }
}
