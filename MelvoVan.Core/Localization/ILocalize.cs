/*
 * Declares getting and setting the current culture used for localization.
 */
using System.Globalization;

namespace MelvoVan.Core.Localization
{
    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();

        void SetLocale(CultureInfo cultureInfo);
    }
}
