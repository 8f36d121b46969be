using Java.Util;
using System;
using System.Globalization;
using System.Threading;
using MelvoVan.Core.Localization;


namespace MelvoVan.Fico.UI.Renderer
{
  public class Localize : ILocalize
  {
    /// <summary>
    /// Sets both the formatting culture and the resource lookup culture, for the current thread
    /// only.
    /// </summary>
    public void SetLocale(CultureInfo cultureInfo)
    {
      Thread.CurrentThread.CurrentCulture = cultureInfo;
      Thread.CurrentThread.CurrentUICulture = cultureInfo;
    }

    public CultureInfo GetCurrentCultureInfo()
    {
      var androidLanguage = "de";
      var androidLocale = Locale.Default;
      // Android reports the locale as "de_DE", while .NET expects the form "de-DE".
      androidLanguage = AndroidToDotnetLanguage(androidLocale.ToString().Replace("_", "-")); // returns de-DE

      CultureInfo ci = null;
      try
      {
        // Tries three steps in order: the full culture, then the language part alone, then German.
        ci = new CultureInfo(androidLanguage);
      }
      catch (Exception)
      {
        try
        {
          // Iteration 1: Just get the language part, ignore the locale/sublanguage part.
          var net = ToDotnetFallbackLanguage(new PlatformCulture(androidLanguage));
          ci = new CultureInfo(net);
        }
        catch (Exception)
        {
          // Iteration 2: Use a default if the previous step failed.
          ci = new CultureInfo("de");
        }
      }

      return ci;
    }

    private string AndroidToDotnetLanguage(string androidLanguage)
    {
      var netLanguage = androidLanguage;

      // Problem 1: Android.Globalization.Culture.CurrentCulture only returns a two-letter code for language,
      // although some .NET cultures require a code that includes a sublanguage code
      // This difference in behavior was observed between MT.D v5.1.1 & MT.D v7.1.1

      switch (androidLanguage)
      {
        // Maps Android locale codes that .NET cannot construct to the nearest culture it supports.
        // Any other code passes through unchanged.
        case "ms-BN":
        case "ms-MY":
        case "ms-SG":
          netLanguage = "ms"; // closest supported
          break;
        // Android still uses the legacy language code "in" for Indonesian.
        case "in-ID":
          netLanguage = "id-ID";
          break;
        case "gsw-CH":
          netLanguage = "de-CH"; // equivalent to German (Switzerland) for this app
          break;
      }
      return netLanguage;
    }

    private string ToDotnetFallbackLanguage(PlatformCulture platformCulture)
    {
      var netLanguage = platformCulture.LanguageCode; // use the first part of the identifier (two chars, usually);

      switch (platformCulture.LanguageCode)
      {
        case "gsw":
          netLanguage = "de-CH"; // equivalent to German (Switzerland) for this app
          break;
      }

      return netLanguage;
    }
	}
}
