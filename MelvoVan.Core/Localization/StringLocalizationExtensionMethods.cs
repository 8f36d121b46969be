using System;
using System.Collections.Generic;
using System.Linq;

namespace MelvoVan.Core.Localization
{
    /// <summary>
    /// String extension methods to work more comfortably with localized strings.
    /// </summary>
    public static class StringLocalizationExtensionMethods
    {
        /// <summary>
        /// Process text using the specified localization manager.
        /// Parameters:
        /// <para><c>text</c> ... String to be translated. Take the source language for grant.</para>
        /// <para><c>localizationManager</c> ... Localization manager to use for translating the string.</para>
        /// 
        /// <para>Returns:</para>
        /// <para>The string as localized by the localization manager.</para>
        /// </summary>
        public static string TranslateUsing(this string text, ILocalizationManager localizationManager)
        {
            // A null text is passed on unchanged; only the manager is checked.
            if (localizationManager == null)
                throw new ArgumentNullException(nameof(localizationManager), "Localization manager must not be NULL.");

            return localizationManager.GetLocalizedString(text);
        }
        #region Extension methods for enums

        /// <summary>
        /// Maps all enum type to their translation based on the active culture.
        /// Make sure the enum is well configured for localization.
        /// 
        /// Parameters:
        /// <para>localizationManager ... Used localization manager.</para>
        /// <para>valuesToExclude ... A collection of enum entries that will be excluded from the result.</para>
        /// 
        /// Returns:
        /// <para>Mapping enum values using their localized repreesntations.</para>
        /// </summary>
        public static Dictionary<T, string> GetLocalizedNamesForEnum<T>(ILocalizationManager localizationManager, params T[] valuesToExclude)
        {
            // Each enum value's name is the lookup key. Names that share a value give it once.
            Dictionary<T, string> dict = (from T val in Enum.GetValues(typeof(T))
                where !valuesToExclude.Contains(val)
                select val).Distinct().ToDictionary(k => k, v => localizationManager.GetLocalizedString(v.ToString()));
            return dict;
        }
        #endregion Extension methods for enums
    }
}
