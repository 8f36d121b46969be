/*
 * Drives the app end to end on a simulated Android device. Launch installs the app, sets the API
 * level and orientation, and starts MainActivity; tests then read back the Xamarin.Forms main
 * page, dialogs, notifications and registered services. Push hands a Firebase message with a
 * payload string to the messaging service, and the push tests check which dialog, tab and
 * notification each payload produces. The token tests set a Firebase token, trigger a refresh and
 * check that the token is stored and, when a backend URL is set, posted to a local test server.
 * Every test calls Launch first, because the static helpers read the application and service
 * locator that the launch sets up.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android;
using Android.Views;
using CommonServiceLocator;
using Firebase.Iid;
using Firebase.Messaging;
using MelvoVan.Core.Diagnostics;
using MelvoVan.Core.Persistence.ContextMgmt;
using MelvoVan.Fico;
using MelvoVan.Fico.Helpers;
using MelvoVan.Fico.Services.Firebase;
using MelvoVan.Fico.Services.Push;
using MelvoVan.Fico.UI.Controls;
using MelvoVan.Fico.UI.Renderer;
using Newtonsoft.Json.Linq;
using Plugin.CurrentActivity;
using Plugin.Settings;
using Xamarin.Forms;
using Xunit;

namespace MelvoVan.Tests
{
    public class AppTests
    {
        /// <summary>
        /// Package names that pick the two app flavours; Launch installs the app under them, and
        /// the tests expect product IDs, icons and signing apps to follow.
        /// </summary>
        public const string Garvelia = "de.melvovan.ep.finanzcockpit_garvelia";
        public const string Retail = "de.melvovan.ep.finanzcockpit_retail";

        /// <summary>
        /// A new device with the app installed, and MainActivity started as Android starts it.
        /// </summary>
        internal static MainActivity Launch(string package = null, int sdk = 34, bool landscape = false)
        {
            // A null package keeps the default package name, which the device-service tests expect
            // to be the base one.
            AndroidDevice.Install(AppContext.BaseDirectory, typeof(MelvoVan.Fico.Resource), package);
            // Set before the activity starts, because notification behaviour depends on it: at
            // level 26 and above a notification uses a channel, and below 26 it sets a sound
            // instead.
            Android.OS.Build.VERSION.SdkInt = (Android.OS.BuildVersionCodes)sdk;
            if (landscape)
                AndroidDevice.Orientation = Android.Content.Res.Orientation.Landscape;
            // The cast lets tests inspect the activity's content view and requested orientation.
            return (MainActivity)AndroidDevice.Launch(typeof(MainActivity));
        }

        /// <summary>
        /// Reads the global ServiceLocator, so it returns whatever was registered most recently,
        /// normally by the last Launch.
        /// </summary>
        internal static T Get<T>() => ServiceLocator.Current.GetInstance<T>();

        /// <summary>
        /// The cast throws if the main page is not the tabbed page; the push tests rely on it to
        /// read the current tab.
        /// </summary>
        static FicoMainNavigationTabbedPage MainPage => (FicoMainNavigationTabbedPage)Xamarin.Forms.Application.Current.MainPage;

        /// <summary>
        /// Builds a message with a notification title and body and a single "payload" data entry,
        /// and delivers it to a fresh service instance as Firebase would on receipt.
        /// </summary>
        static void Push(string payload, string title = "Titel", string body = "Text") =>
            new FicoFirebaseMessagingService().OnMessageReceived(new RemoteMessage(title, body, new Dictionary<string, string> { ["payload"] = payload }));

        [Fact]
        public void Start_ShowsTheMainTabsThroughTheRegisteredRenderer()
        {
            var activity = Launch();

            Assert.Same(activity, CrossCurrentActivity.Current.Activity);
            Assert.IsType<App>(Xamarin.Forms.Application.Current);
            // Tab titles in order; the push tests find the Info-Center tab by its title.
            Assert.Equal(new[] { "Übersicht", "Dokumente", "Konten", "Info-Center", "Einstellungen", "Abmelden" }, MainPage.Children.Select(p => p.Title));
            Assert.IsType<BottomTabbedPageRenderer>(activity.ContentView);
            Assert.Equal("Übersicht", NavigationHelper.CurrentPage);
            Assert.Equal("de-DE", CultureInfo.CurrentCulture.Name);
            Assert.Contains(Trace.TraceListeners, l => l is AppCenterTraceListener);
            Assert.NotNull(Get<IPersistenceContextFactory>());
        }

        [Fact]
        public void PushMessage_RaisesItsEventAndPostsTheNotification()
        {
            Launch();

            Push("msgpkg", "Neue Nachricht", "Sie haben Post");

            // A message package switches the tabbed page to the Info-Center tab.
            Assert.Equal("Info-Center", MainPage.CurrentPage.Title);
            var dialog = AndroidDevice.Dialogs.Single();
            Assert.Equal(("Neue Nachricht", "Sie haben Post", "OK"), (dialog.Title, dialog.Message, dialog.PositiveButton));
            // Notifications are keyed by ID. At the default level 34 the ID is 1100; the
            // notification theory expects 0 at levels 23 and 19.
            var notification = AndroidDevice.Notifications[1100];
            Assert.Equal(("Neue Nachricht", "Sie haben Post"), (notification.Title, notification.Text));
            Assert.Equal(Android.App.NotificationImportance.High, AndroidDevice.Channels[notification.ChannelId].Importance);

            // A message with no notification part still raises a dialog, whose title comes from
            // the document-package event.
            new FicoFirebaseMessagingService().OnMessageReceived(new RemoteMessage(new Dictionary<string, string> { ["payload"] = "docpkg" }));
            Assert.Equal("Neue Dokumente vorhanden", AndroidDevice.Dialogs.Last().Title);
        }

        /// <summary>
        /// Each row pairs a payload with the expected dialog title. The flag ranked higher wins
        /// wherever it sits in the string. For example, "docpkg umappepkg" gives the order title
        /// and not the document title. Rows that expect "Titel" keep the notification's own title.
        /// </summary>
        [Theory]
        [InlineData("", "Neue Nachricht meiner Datenquelle")]
        [InlineData("docpkg msgpkg", "Titel")]
        [InlineData("SFC_I ficopkgsfirm", "Neue SFirm-Nachricht")]
        [InlineData("ficopkgssmb ficopkgfkp", "Neue Nachricht von StarMoney Business")]
        [InlineData("ficopkgfkp umappepkg", "Neue Nachricht vom Firmenkundenportal")]
        [InlineData("SFC_P umappepkg", "Titel")]
        [InlineData("docpkg umappepkg", "Neue Aufträge")]
        [InlineData("delmsg docpkg", "Neue Dokumente vorhanden")]
        [InlineData("delmsg", "Titel")]
        public void PushMessage_TheFirstFlagInPriorityChoosesTheEvent(string payload, string alertTitle)
        {
            Launch();

            Push(payload);

            Assert.Equal(alertTitle, AndroidDevice.Dialogs.Single().Title);
            // Only payloads that contain the message flag move to the Info-Center tab; all others
            // stay on the first tab.
            Assert.Equal(payload.Contains("msgpkg") ? "Info-Center" : "Übersicht", MainPage.CurrentPage.Title);
        }

        [Fact]
        public async Task PushMessage_OnCouplingOrLoginOnlyMessagePackagesRaiseAnEvent()
        {
            Launch();
            // A page titled LoginPage on the current navigation stack puts the app into the state
            // where only message packages raise events.
            await ((NavigationPage)MainPage.CurrentPage).PushAsync(new ContentPage { Title = "LoginPage" });

            Push("docpkg");
            // While that page is open, a document package raises no dialog.
            Assert.Empty(AndroidDevice.Dialogs);
            Push("msgpkg");
            Assert.Single(AndroidDevice.Dialogs);
            // The message package raised the only dialog and posted the only notification.
            Assert.Single(AndroidDevice.Notifications);
        }

        /// <summary>
        /// Rows cover the API levels. The ID is 1100 only at level 34, and at level 19 the small
        /// icon is the same app icon as the large one.
        /// </summary>
        [Theory]
        [InlineData(34, Retail, 1100, "ic_branded_stat_notify_24", "icon_retail_finanzcockpit")]
        [InlineData(23, Garvelia, 0, "ic_branded_stat_notify_24", "icon_garvelia_finanzcockpit")]
        [InlineData(19, null, 0, "icon_mytelebanking_finanzcockpit", "icon_mytelebanking_finanzcockpit")]
        public void PushMessage_NotificationFollowsApiLevelAndFlavour(int sdk, string package, int id, string smallIcon, string largeIcon)
        {
            Launch(package, sdk);

            Push("docpkg");

            var notification = AndroidDevice.Notifications.Single();
            Assert.Equal(id, notification.Key);
            // Maps the small icon's resource ID back to its field name in the generated Drawable
            // class, so the row can name the icon; Single throws if two fields share the ID.
            Assert.Equal(smallIcon, typeof(MelvoVan.Fico.Resource.Drawable).GetFields().Single(f => (int)f.GetValue(null) == notification.Value.SmallIcon).Name);
            Assert.Equal(largeIcon, notification.Value.LargeIcon.Source);
            Assert.Equal(sdk >= 26, notification.Value.ChannelId != null);
            Assert.Equal(sdk < 26, notification.Value.Sound != null);
        }

        [Fact]
        public async Task PushToken_IsStoredAndRegisteredWithTheBackend()
        {
            // A local server that answers every request with 200 and an empty JSON object, and
            // records each request it receives.
            using var backend = new TestServer(_ => (200, "{}", new string[0]));
            Launch(Garvelia);
            // The registration code reads the backend URL from plugin settings, so the URL has to
            // be in place before the refresh.
            CrossSettings.Current.AddOrUpdateValue(PushIdManager.BackendUrlSetting, backend.Url);
            FirebaseInstanceId.Instance.Token = "token-42";

            new FicoFirebaseIdService().OnTokenRefresh();

            // Registration finishes in the background, so this polls up to 100 times at 50 ms
            // (about five seconds) until the server has a request.
            for (var i = 0; i < 100 && backend.Received.Count == 0; i++)
                await Task.Delay(50);
            var registration = JObject.Parse(backend.Received.Single().Body);
            // The flavour launched here registers with product ID 1102.
            Assert.Equal(("token-42", "1102"), ((string)registration["DeviceToken"], (string)registration["ProductId"]));
            // The push-info service returns the stored token as ASCII bytes.
            Assert.Equal("token-42", Encoding.ASCII.GetString(Get<IPushInfo>().GetDeviceToken()));
        }

        [Fact]
        public void PushToken_IsStoredAndTheFailureTracedWithoutABackend()
        {
            Launch();
            CrossSettings.Current.AddOrUpdateValue(PushIdManager.BackendUrlSetting, "");
            FirebaseInstanceId.Instance.Token = "token-7";
            // Collects the trace lines written during the refresh.
            using var log = new TraceLog();

            new FicoFirebaseIdService().OnTokenRefresh();

            // The token is stored even though no backend receives it, and the failed registration
            // shows up only as an error trace line.
            Assert.Equal("token-7", Encoding.ASCII.GetString(PushInfo.DeviceToken));
            Assert.Contains(log.Lines, l => l.StartsWith("[ERROR]"));
        }
    }
}
