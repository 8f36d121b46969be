using Android.Content;
using Android.Content.PM;
using Xamarin.Forms.Platform.Android;

namespace MelvoVan.Fico
{
    public class MainActivity : FormsAppCompatActivity
    {
        public bool IsPackageInstalled(string packageName)
        {
            try
            {
                PackageManager.GetPackageInfo(packageName, 0);
                return true;
            }
            catch (PackageManager.NameNotFoundException)
            {
                return false;
            }
        }

        public void LaunchPackage(string packageName)
        {
            var intent = PackageManager.GetLaunchIntentForPackage(packageName);
            intent.AddFlags(ActivityFlags.NewTask);
            StartActivity(intent);
        }

        public string GetPackageName()
        {
            return PackageName;
        }
    }
}
