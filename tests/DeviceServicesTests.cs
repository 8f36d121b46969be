/*
 * Tests the Android-side services the app registers, each resolved with AppTests.Get after
 * AppTests.Launch on the simulated device. The services covered are push settings, build and
 * flavour info, clipboard, files, the SQLite database, certificate pinning, the signing-app
 * launcher, surveys, toasts, URL opening, home navigation, orientation, dialogs and locale
 * mapping. Results are read back from what the simulated device records: started activities,
 * dialogs, toasts and installed packages. The pinning test also runs a local TLS server, and the
 * Get(string) helper sends requests through the app's REST client factory.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Android;
using Android.Content.PM;
using MelvoVan.Core.Communication.RestSharp;
using MelvoVan.Core.IO;
using MelvoVan.Core.Localization;
using MelvoVan.Core.Persistence.ContextMgmt;
using MelvoVan.Core.Persistence.ContextMgmt.SQLite;
using MelvoVan.Core.Persistence.SettingsMgmt;
using MelvoVan.Core.UI.Navigation;
using MelvoVan.Core.UI.UserInteraction;
using MelvoVan.Fico;
using MelvoVan.Fico.Services;
using MelvoVan.Fico.Services.Build;
using MelvoVan.Fico.Services.Clipboard;
using MelvoVan.Fico.Services.Persistence.ContextMgmt.SQLite.Droid;
using MelvoVan.Fico.Services.Push;
using MelvoVan.Fico.Services.ServicePoint;
using MelvoVan.Fico.Services.SignatureApp;
using MelvoVan.Fico.Services.Toast;
using MelvoVan.Fico.Services.WebNavigation;
using MelvoVan.Fico.UI.Orientation;
using RestSharp.Portable;
using Xunit;
using static MelvoVan.Tests.AppTests;

namespace MelvoVan.Tests
{
    public class DeviceServicesTests
    {
        [Fact]
        public void PushInfo_ReadsAndOpensTheNotificationSettings()
        {
            Launch();
            var pushInfo = Get<IPushInfo>();
            Assert.True(pushInfo.IsPushActivated());
            // The same service instance now reports notifications as off, so it reads the device
            // setting on each call.
            AndroidDevice.NotificationsEnabled = false;
            Assert.False(pushInfo.IsPushActivated());

            pushInfo.SwitchPushSettings();
            // Opening the settings starts one activity for the app's notification settings, with
            // the app's package as an extra and the NewTask flag.
            var intent = AndroidDevice.StartedActivities.Single();
            Assert.Equal(("android.settings.APP_NOTIFICATION_SETTINGS", "de.melvovan.ep.finanzcockpit"), (intent.Action, intent.Extras["android.provider.extra.APP_PACKAGE"]));
            Assert.Equal(Android.Content.ActivityFlags.NewTask, intent.Flags);

            // With the settings app removed, opening them fails, and the failure is traced as a
            // single line instead of being thrown.
            AndroidDevice.Installed.Remove("com.android.settings");
            using var log = new TraceLog();
            pushInfo.SwitchPushSettings();
            Assert.Single(log.Lines);
        }

        [Fact]
        public void BuildInfo_ReadsTheInstalledApp()
        {
            Launch("de.melvovan.ep.beta.finanzcockpit_retail");
            var info = Get<IBuildInfo>();

            // Version and build come from the installed package; the OS values are those of the
            // simulated device.
            Assert.Equal(("1.0", "1", "14", " "), (info.GetVersionNumber(), info.GetBuildNumber(), info.GetOSVersionNumber(), info.GetOSBuildNumber()));
            Assert.StartsWith("Dalvik/2.1.0", info.GetUserAgent());
            // The beta package of the retail flavour gives product 1103 and counts as beta.
            Assert.Equal(("1103", true), (info.GetProductId(), info.IsBeta()));
        }

        /// <summary>
        /// The flavour suffix gives 1102 even when another suffix follows it. A beta package with
        /// an unknown suffix gives 1101 and does not count as beta.
        /// </summary>
        [Theory]
        [InlineData("de.melvovan.ep.finanzcockpit", "1101", false)]
        [InlineData(Garvelia, "1102", false)]
        [InlineData("de.melvovan.ep.finanzcockpit_garvelia_retail", "1102", false)]
        [InlineData("de.melvovan.ep.beta.finanzcockpit", "1101", true)]
        [InlineData("de.melvovan.ep.beta.finanzcockpit_garvelia", "1102", true)]
        [InlineData("de.melvovan.ep.beta.finanzcockpit_test", "1101", false)]
        public void BuildInfo_TheFlavourAndBetaFollowThePackageName(string package, string productId, bool beta)
        {
            Launch(package);
            var info = Get<IBuildInfo>();

            Assert.Equal((productId, beta), (info.GetProductId(), info.IsBeta()));
            // The App's static flavour flags agree with the product ID: 1102 and 1103 each set one
            // of them.
            Assert.Equal((productId == "1102", productId == "1103"), (App.IsGarvelia, App.IsRetail));
        }

        [Fact]
        public void Clipboard_SendsAndGetsText()
        {
            Launch();
            var clipboard = Get<IClipboardService>();

            // An empty clipboard gives null.
            Assert.Null(clipboard.GetTextFromClipboard());
            clipboard.SendTextToClipboard("DE89 3704 0044 0532 0130 00");
            Assert.Equal("DE89 3704 0044 0532 0130 00", clipboard.GetTextFromClipboard());
        }

        [Fact]
        public void FileManager_WorksInTheAppsDocuments()
        {
            Launch();
            var files = Get<IFileManager>();
            var path = Path.Combine(files.GetPathToAppDocuments(), "export.txt");

            Assert.Equal(AndroidDevice.FilesFolder, files.GetPathToAppDocuments());
            // CreateFile without the second argument throws, and GetFile throws for a missing
            // file; CreateFile(path, true) is the call that creates the file.
            Assert.Throws<NotSupportedException>(() => files.CreateFile(path));
            Assert.Throws<FileNotFoundException>(() => files.GetFile(path));
            files.CreateFile(path, true).WriteText("Saldo");
            Assert.Equal("Saldo", files.GetFile(path).ReadText());
            files.GetFile(path).WriteBytes(new byte[] { 1, 2 });
            Assert.Equal(new byte[] { 1, 2 }, files.GetFile(path).ReadBytes());
            files.GetFile(path).Delete();
            Assert.False(files.CheckIfPathExists(path));
            // Maps live in "packages" under the files folder, and the folder exists once the path
            // has been asked for.
            Assert.Equal(Path.Combine(AndroidDevice.FilesFolder, "packages"), files.GetPathToMaps());
            Assert.True(Directory.Exists(files.GetPathToMaps()));
        }

        [Fact]
        public void Database_OpensMobileDbInTheAppsDocuments()
        {
            Launch();
            // Settings exposes the stored DatabaseCreated value. It is reset first so the test can
            // see creation set it to "True".
            var settings = new Settings { DatabaseCreated = "" };
            // Clearing this static flag makes the next Create run the datastore check again, even
            // if an earlier test already ran it.
            PersistenceContextBase.HasDatastoreInitializationCheckBeenPerfomed = false;

            var context = Get<IPersistenceContextFactory>().Create();

            Assert.IsType<FicoPersistenceContext>(context);
            Assert.True(File.Exists(Path.Combine(AndroidDevice.FilesFolder, "mobiledb.db3")));
            Assert.NotNull(context.Connection);
            Assert.Equal("True", settings.DatabaseCreated);
            // Deleting the datastore removes the file and returns the flag to the value it had
            // before creation.
            context.DeleteDataStore();
            Assert.Equal("", settings.DatabaseCreated);
            Assert.False(File.Exists(Path.Combine(AndroidDevice.FilesFolder, "mobiledb.db3")));
        }

        /// <summary>
        /// Sends a GET through the app's REST client factory, where the pins set on the manager
        /// take effect.
        /// </summary>
        static Task<IRestResponse<object>> Get(string url) => new RestClientFactoryBase().Create(url).Execute<object>(new RestRequest(), CancellationToken.None);

        [Fact]
        public async Task Pinning_AcceptsAPinnedHostOnlyWithAPinnedKey()
        {
            // A local TLS server that exposes its port and the pin of its public key.
            using var server = new TlsServer();
            var pinned = $"https://127.0.0.1:{server.Port}/";
            Launch();
            var manager = Get<IManager>();

            // The host is pinned with a hash other than the server key's, so the request is
            // refused.
            manager.Start(new[] { new Uri(pinned) }, new[] { Convert.ToBase64String(new byte[32]) });
            await Assert.ThrowsAsync<HttpRequestException>(() => Get(pinned));

            // Adding the server's own key pin lets the same request through.
            manager.AddPublicKeyHashes(new[] { server.PublicKeyPin });
            Assert.NotNull(await Get(pinned));
            // The same server reached under a host name that was not pinned is refused.
            await Assert.ThrowsAsync<HttpRequestException>(() => Get($"https://localhost:{server.Port}/"));
        }

        [Fact]
        public void SignatureApp_OpensTheInstalledSigningApp()
        {
            Launch();
            var signatureApp = Get<ISignatureApp>();
            Assert.Equal("de.melvovan.ep.finanzcockpit", signatureApp.PackageName());
            // Under the default package with no signing app installed, opening starts no activity.
            Assert.False(signatureApp.IsSignatureAppInstalled());
            signatureApp.OpenSignatureApp();
            Assert.Empty(AndroidDevice.StartedActivities);

            AndroidDevice.InstallPackage("com.melvovan.umappe.neutral");
            Assert.True(signatureApp.IsSignatureAppInstalled());
            signatureApp.OpenSignatureApp();
            Assert.Equal("com.melvovan.umappe.neutral", AndroidDevice.StartedActivities.Single().Package);
        }

        /// <summary>
        /// Each row gives the flavour, the signing apps installed and the one expected to start.
        /// For example, with the default flavour the de.* package without the neutral suffix wins
        /// over its neutral variant, while the flavour in the fourth row picks the neutral one of
        /// the same pair. When only one candidate is installed, that one starts.
        /// </summary>
        [Theory]
        [InlineData(null, "de.melvovan.umappe.xamarin", "de.melvovan.umappe.xamarin de.melvovan.umappe.xamarin.neutral com.melvovan.umappe.sparkasse")]
        [InlineData(null, "de.melvovan.umappe.xamarin.neutral", "de.melvovan.umappe.xamarin.neutral com.melvovan.umappe.sparkasse")]
        [InlineData(null, "com.melvovan.umappe.sparkasse", "com.melvovan.umappe.neutral com.melvovan.umappe.sparkasse")]
        [InlineData(Garvelia, "de.melvovan.umappe.xamarin.neutral", "de.melvovan.umappe.xamarin de.melvovan.umappe.xamarin.neutral")]
        [InlineData(Retail, "de.melvovan.umappe.xamarin", "de.melvovan.umappe.xamarin com.melvovan.umappe.neutral")]
        [InlineData(Garvelia, "com.melvovan.umappe.neutral", "com.melvovan.umappe.neutral com.melvovan.umappe.sparkasse")]
        [InlineData(Retail, "com.melvovan.umappe.sparkasse", "com.melvovan.umappe.sparkasse")]
        public void SignatureApp_PrefersThePackagesOfTheFlavour(string flavour, string launched, string installed)
        {
            Launch(flavour);
            foreach (var package in installed.Split(' '))
                AndroidDevice.InstallPackage(package);

            Get<ISignatureApp>().OpenSignatureApp();

            Assert.Equal(launched, AndroidDevice.StartedActivities.Single().Package);
        }

        [Fact]
        public void Surveys_ShowAndSetTheUserAttributes()
        {
            Launch();
            var surveys = Get<ISurveyHelper>();
            // The survey library counts show requests globally, so the test compares with the
            // count taken before.
            var shown = Com.Instabug.Survey.Surveys.ShowRequests;

            surveys.ShowCurrentSurveys();
            surveys.SetUserHasLoggedIn();
            surveys.SetUserNumberOfAccounts(3);

            Assert.Equal(shown + 1, Com.Instabug.Survey.Surveys.ShowRequests);
            // Logging in stores the attribute as the string "true", and the account count is
            // stored as its decimal string.
            Assert.Equal("true", Com.Instabug.Library.Instabug.UserAttributes["coupling_older_than_14_days"]);
            Assert.Equal("3", Com.Instabug.Library.Instabug.UserAttributes["number_of_accounts_sent_to_fico"]);
        }

        [Fact]
        public void Toast_ShowsShortAndLong()
        {
            Launch();

            Get<IToastService>().ShowToast("Gespeichert", ToastLength.Short);
            Get<IToastService>().ShowToast("Fehler", ToastLength.Long);

            // The device records each toast as its text followed by its length in parentheses.
            Assert.Equal(new[] { "Gespeichert (Short)", "Fehler (Long)" }, AndroidDevice.Toasts);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void OpenUrl_ShowsThePdfOrAsksForAViewer(bool viewerInstalled)
        {
            Launch();
            if (viewerInstalled)
                AndroidDevice.InstallPackage("com.example.pdfviewer", "application/pdf");

            // OpenUrl returns whether a PDF viewer could take the URL.
            Assert.Equal(viewerInstalled, Get<IWebviewNavigation>().OpenUrl("https://127.0.0.1/kontoauszug.pdf"));

            Assert.Equal(viewerInstalled, AndroidDevice.StartedActivities.Any(i => i.Data.ToString() == "https://127.0.0.1/kontoauszug.pdf" && i.Type == "application/pdf"));
            // Without a viewer a dialog asks for a PDF app; with one, no dialog appears.
            Assert.Equal(viewerInstalled ? null : "PDF App fehlt", AndroidDevice.Dialogs.SingleOrDefault()?.Title);
        }

        [Fact]
        public void BackMinimize_GoesToTheHomeScreen()
        {
            Launch();

            Get<IDeviceNavigation>().BackMinimize();

            // Minimizing starts one activity whose only category is HOME.
            Assert.Equal("android.intent.category.HOME", AndroidDevice.StartedActivities.Single().Categories.Single());
        }

        [Fact]
        public void Orientation_IsForcedOnTheActivity()
        {
            var activity = Launch();

            OrientationHandler.ForceLandscape();
            // The sensor variants are used, so the screen can still turn over within the forced
            // orientation.
            Assert.Equal(ScreenOrientation.SensorLandscape, activity.RequestedOrientation);
            OrientationHandler.ForcePortrait();
            Assert.Equal(ScreenOrientation.SensorPortrait, activity.RequestedOrientation);
        }

        [Fact]
        public async Task Dialogs_CompleteOnceOnTheButtonAndItsDismissal()
        {
            Launch();
            var dialogs = Get<IUserInteraction>();

            var alert = dialogs.DisplayAlert("Hinweis", "Gespeichert", "Weiter");
            var dialog = AndroidDevice.Dialogs.Single();
            // The alert shows no icon and cannot be dismissed by the user.
            Assert.Equal(("Hinweis", "Gespeichert", "Weiter", 0, false), (dialog.Title, dialog.Message, dialog.PositiveButton, dialog.Icon, dialog.Cancelable));
            // Cancelling does not complete the task. Only the positive button completes it, and
            // that also closes the dialog.
            dialog.Cancel();
            Assert.False(alert.IsCompleted);
            dialog.ClickPositive();
            await alert;
            Assert.False(dialog.IsShowing);

            _ = dialogs.DisplayError("Verbindung fehlgeschlagen", "Fehler");
            _ = dialogs.DisplayWarning("Sitzung läuft ab");
            // Skips the first alert. The error dialog is expected to show the info icon and the
            // warning dialog the warning icon.
            Assert.Equal(new[] { MelvoVan.Fico.Resource.Drawable.ic_info, MelvoVan.Fico.Resource.Drawable.ic_warning }, AndroidDevice.Dialogs.Skip(1).Select(d => d.Icon));
        }

        /// <summary>
        /// Rows map Android locales to .NET cultures: "in" becomes "id", Swiss "gsw" becomes
        /// "de-CH", some pairs resolve to the language alone ("ms", "sr"), and an unusable language
        /// falls back to "de".
        /// </summary>
        [Theory]
        [InlineData("de", "DE", "de-DE")]
        [InlineData("ms", "MY", "ms")]
        [InlineData("in", "ID", "id-ID")]
        [InlineData("gsw", "CH", "de-CH")]
        [InlineData("sr", "RS_#Latn", "sr")]
        [InlineData("#x", "", "de")]
        public void Locale_MapsTheAndroidLocaleToACulture(string language, string country, string culture)
        {
            Launch();
            // The service reads the Java default locale, so it is set before the mapping is asked
            // for.
            Java.Util.Locale.Default = new Java.Util.Locale(language, country);
            var localize = Get<ILocalize>();

            // SetLocale sets both the thread's culture and its UI culture to the mapped culture.
            localize.SetLocale(localize.GetCurrentCultureInfo());

            Assert.Equal((culture, culture), (Thread.CurrentThread.CurrentCulture.Name, Thread.CurrentThread.CurrentUICulture.Name));
        }
    }
}
