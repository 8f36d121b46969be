/*
 * Supplies build and device details on Android: the app's version name and code from its own
 * package info, the OS version from the device-info plugin, and a product id and beta flag worked
 * out from the package name.
 */
using Android.Content;
using Android.Content.PM;
using Java.Lang;
using Plugin.CurrentActivity;
using Plugin.DeviceInfo;

namespace MelvoVan.Fico.Services.Build
{
  public class BuildInfo_Droid : IBuildInfo
  {
    public string GetVersionNumber()
    {
      var context = CrossCurrentActivity.Current.AppContext;
      var version = context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
      return version;
    }

    /// <summary>
    /// Same package lookup as GetVersionNumber, but returns the integer VersionCode as a decimal
    /// string.
    /// </summary>
    public string GetBuildNumber()
    {
      var context = CrossCurrentActivity.Current.AppContext;
      return context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionCode.ToString();
    }

    public string GetOSVersionNumber()
    {
      return CrossDeviceInfo.Current.Version;
    }

    /// <summary>
    /// Returns a single space rather than an empty string or null.
    /// </summary>
    public string GetOSBuildNumber()
    {
      return " ";
    }

    /// <summary>
    /// Substring test on the lowercased package name, with "garvelia" tested first, so a name with
    /// both words gives "1102"; for example "de.melvovan.ep.beta.finanzcockpit_retail" gives
    /// "1103", and a name with neither gives "1101".
    /// </summary>
    public string GetProductId()
    {
      var packageName = CrossCurrentActivity.Current.AppContext.PackageName.ToLowerInvariant();

      if (packageName.Contains("garvelia"))
      {
        return "1102";
      }

      if (packageName.Contains("retail"))
      {
        return "1103";
      }

      return "1101";
    }

    /// <summary>
    /// The package name must equal one of the three names after lowercasing; any other name gives
    /// false.
    /// </summary>
    public bool IsBeta()
    {
      var packageName = CrossCurrentActivity.Current.AppContext.PackageName.ToLowerInvariant();

      if (packageName == "de.melvovan.ep.beta.finanzcockpit" ||
        packageName == "de.melvovan.ep.beta.finanzcockpit_garvelia" ||
        packageName == "de.melvovan.ep.beta.finanzcockpit_retail")
      {
        return true;
      }

      return false;
    }

    public string GetUserAgent()
    {
      var userAgent = JavaSystem.GetProperty("http.agent");

      return userAgent;
    }
  }
}
