using System;

namespace MelvoVan.Core.Localization
{
    /// <summary>
    /// Culture wrapper that exposes platform culture data.
    /// </summary>
    public class PlatformCulture
    {
        /// <summary>
        /// Represents the platform culture.
        /// <para>Parameters:</para>
        /// <para><c>platformCultureString</c> ... Culture to use for localization. Must not be NULL or EMPTY or in an invalid format.</para>
        /// </summary>
        public PlatformCulture(string platformCultureString)
        {
            // A null or empty input leaves all three properties null.
            if (!string.IsNullOrEmpty(platformCultureString))
			{
                // Example: "de_AT" becomes "de-AT", giving language "de" and locale "AT".
                PlatformString = platformCultureString.Replace("_", "-"); // .NET expects dash, not underscore
                var dashIdx = this.PlatformString.IndexOf("-", StringComparison.Ordinal);
				// A leading dash (index 0) counts as having no region, so the whole string becomes
				// the language code.
				if (dashIdx > 0)
				{
                    // Only the first two parts are kept; "zh-Hans-CN" gives locale "Hans".
                    var parts = this.PlatformString.Split('-');
                    this.LanguageCode = parts[0];
                    this.LocaleCode = parts[1];
				}
				else
				{
                    // incomplete locale
                    this.LanguageCode = this.PlatformString;
                    this.LocaleCode = "";
                }
			}
        }

        /// <summary>
        /// Culture provided by the underlying device or operating system. 
        /// <para>Format:</para>
        /// <para><c>&lt;ISO 639-1 language code&gt;-&lt;ISO 3166-1-alpha-2 country code&gt;</c></para>
        /// <para>Example: "de-AT"</para>
        /// </summary>
        public string PlatformString { get; private set; }

        /// <summary>
        /// ISO 639-1 language code.
        /// <para>Example: "de" or "pt"</para>
        /// <para>See: https://en.wikipedia.org/wiki/List_of_ISO_639-1_codes</para>
        /// </summary>
        public string LanguageCode { get; private set; }

        /// <summary>
        /// ISO 3166-1-alpha-2 country or region code.
        /// <para>Example: "US" or "AT" or "BE" values</para>
        /// <para>See: http://www.iso.org/iso/english_country_names_and_code_elements</para>
        /// </summary>
        public string LocaleCode { get; private set; }

        /// <summary>
        /// Returns null when the object was built from a null or empty string.
        /// </summary>
        public override string ToString()
        {
            return this.PlatformString;
        }
    }
}
