/*
 * Android entry activity. It initialises the current-activity plugin and Xamarin.Forms, chooses
 * the tab renderer from the orientation at creation time, and loads App with the Android service
 * registrations. It also provides helpers that check whether a package is installed, launch a
 * package and return this app's own package name.
 */
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using MelvoVan.Fico.Services.IoC.Unity.Droid;
using MelvoVan.Fico.UI.Renderer;
using Plugin.CurrentActivity;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace MelvoVan.Fico
{
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            CrossCurrentActivity.Current.Init(this, savedInstanceState);
            // Must run before the renderer registration and LoadApplication, because both need the
            // Forms runtime.
            Forms.Init(this, savedInstanceState);

            // Tabs in landscape get the landscape renderer in place of the phone renderer.
            if (Resources.Configuration.Orientation == Orientation.Landscape)
                Registrar.Registered.Register(typeof(TabbedPage), typeof(FicoStandardTabbedPageLandscapeRenderer));

            LoadApplication(new App(new DroidServicesRegistrationModule()));
        }

        public bool IsPackageInstalled(string packageName)
        {
            try
            {
                PackageManager.GetPackageInfo(packageName, 0);
                // Any package info returned means the package is installed.
                return true;
            }
            catch (PackageManager.NameNotFoundException)
            {
                // GetPackageInfo throws for an unknown package, so the exception is taken to mean
                // the package is not installed.
                return false;
            }
        }

        public void LaunchPackage(string packageName)
        {
            var intent = PackageManager.GetLaunchIntentForPackage(packageName);
            // NewTask starts the other app in its own task.
            intent.AddFlags(ActivityFlags.NewTask);
            StartActivity(intent);
        }

        public string GetPackageName()
        {
            return PackageName;
        }
    }
}
