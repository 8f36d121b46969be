/*
 * Finds and launches an installed signature app among four packages, two "xamarin" ones and two
 * older ones. The order of preference depends on the app flavor. Every call first needs the
 * current activity to be a MainActivity, which does the package checks and launches; if it is not,
 * the methods do nothing or return false.
 */
using Android.Content;
using Plugin.CurrentActivity;

namespace MelvoVan.Fico.Services.SignatureApp
{
  public class SignatureApp : ISignatureApp
  {
    private const string UMappePackageName = "com.melvovan.umappe.sparkasse";
    private const string UMappePackageNameNeutral = "com.melvovan.umappe.neutral";
    private const string UMappePackageName2 = "de.melvovan.umappe.xamarin";
    private const string UMappePackageNameNeutral2 = "de.melvovan.umappe.xamarin.neutral";

    /// <summary>
    /// Reads the plugin's current Activity on every access, not the application context. A null
    /// value fails the "is MainActivity" checks.
    /// </summary>
    private Context CurrentContext => CrossCurrentActivity.Current.Activity;

    public void OpenSignatureApp()
    {
      if (!(CurrentContext is MainActivity))
      {
        return;
      }

      var mainActivity = (MainActivity)CurrentContext;

      // The flags make sure at most one package starts. "block" skips the second check inside a
      // pair, and "blockInSparkasse" skips the older pair once a xamarin package has started. For
      // example, a Garvelia build with only the branded xamarin and the neutral older package
      // installed launches the xamarin one and skips the other.
      var block = false;
      var blockInSparkasse = false;
      // Garvelia and Retail prefer the neutral packages; the other flavors prefer the branded
      // ones. In both cases the "xamarin" packages come before the older ones.
      if (MelvoVan.Fico.App.IsGarvelia || MelvoVan.Fico.App.IsRetail)
      {
        if (mainActivity.IsPackageInstalled(UMappePackageNameNeutral2))
        {
          block = true;
          blockInSparkasse = true;

          mainActivity.LaunchPackage(UMappePackageNameNeutral2);
        }

        if (!block)
        {
          if (mainActivity.IsPackageInstalled(UMappePackageName2))
          {
            blockInSparkasse = true;

            mainActivity.LaunchPackage(UMappePackageName2);
          }
        }

        if (!blockInSparkasse)
        {
          if (mainActivity.IsPackageInstalled(UMappePackageNameNeutral))
          {
            block = true;
            mainActivity.LaunchPackage(UMappePackageNameNeutral);
          }

          if (!block &&
              mainActivity.IsPackageInstalled(UMappePackageName))
          {
            mainActivity.LaunchPackage(UMappePackageName);
          }
        }
      }
      else
      {
        if (mainActivity.IsPackageInstalled(UMappePackageName2))
        {
          block = true;
          blockInSparkasse = true;

          mainActivity.LaunchPackage(UMappePackageName2);
        }

        if (!block)
        {
          if (mainActivity.IsPackageInstalled(UMappePackageNameNeutral2))
          {
            blockInSparkasse = true;

            mainActivity.LaunchPackage(UMappePackageNameNeutral2);
          }
        }

        if (!blockInSparkasse)
        {
          if (mainActivity.IsPackageInstalled(UMappePackageName))
          {
            block = true;

            mainActivity.LaunchPackage(UMappePackageName);
          }

          if (!block &&
              mainActivity.IsPackageInstalled(UMappePackageNameNeutral))
          {
            mainActivity.LaunchPackage(UMappePackageNameNeutral);
          }
        }
      }
    }

    /// <summary>
    /// Checks all four packages with short-circuit OR whatever the flavor, so any single installed
    /// package is enough.
    /// </summary>
    public bool IsSignatureAppInstalled()
    {
      if (!(CurrentContext is MainActivity))
      {
        return false;
      }

      var mainActivity = (MainActivity)CurrentContext;

      return mainActivity.IsPackageInstalled(UMappePackageName2) ||
             mainActivity.IsPackageInstalled(UMappePackageNameNeutral2) ||
             mainActivity.IsPackageInstalled(UMappePackageName) ||
             mainActivity.IsPackageInstalled(UMappePackageNameNeutral);
    }

    /// <summary>
    /// Casts directly with no MainActivity check; a null current activity gives null through the
    /// conditional access.
    /// </summary>
    public string PackageName()
    {
      var mainActivity = (MainActivity)CurrentContext;

      return mainActivity?.GetPackageName();
    }
  }
}
