// Stand-in for the Android device that runs the app (there is no Android here): the state that the
// app changes or reads, kept so that a launcher or a test can set it up and read it back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Widget;

namespace Android
{
    public static class AndroidDevice
    {
        static readonly XNamespace AndroidXml = "http://schemas.android.com/apk/res/android";

        /// <summary>Installed packages, each with what it handles: actions, categories or MIME types.</summary>
        public static readonly Dictionary<string, HashSet<string>> Installed = new Dictionary<string, HashSet<string>>();
        public static readonly List<Intent> StartedActivities = new List<Intent>();
        public static readonly Dictionary<int, Notification> Notifications = new Dictionary<int, Notification>();
        public static readonly Dictionary<string, NotificationChannel> Channels = new Dictionary<string, NotificationChannel>();
        public static readonly List<string> Toasts = new List<string>();
        public static readonly List<AlertDialog> Dialogs = new List<AlertDialog>();
        public static readonly Dictionary<string, string> SystemProperties = new Dictionary<string, string>();

        public static string PackageName { get; private set; }
        public static string VersionName { get; private set; }
        public static int VersionCode { get; private set; }
        public static string AppFolder { get; private set; }
        public static Type ResourceClass { get; private set; }
        public static string FilesFolder { get; private set; }
        public static ClipboardManager Clipboard { get; private set; }
        public static bool NotificationsEnabled { get; set; }
        public static Content.Res.Orientation Orientation { get; set; }

        /// <summary>
        /// A new device with the app installed from its folder (AndroidManifest.xml and Resources/),
        /// under the manifest's package name or the one given. The home screen and the settings
        /// app come with the device.
        /// </summary>
        public static void Install(string appFolder, Type resourceClass, string packageName = null)
        {
            StartedActivities.Clear();
            Toasts.Clear();
            Dialogs.Clear();
            Installed.Clear();
            Notifications.Clear();
            Channels.Clear();
            SystemProperties.Clear();
            var manifest = XDocument.Load(Path.Combine(appFolder, "AndroidManifest.xml")).Root;
            PackageName = packageName ?? (string)manifest.Attribute("package");
            VersionName = (string)manifest.Attribute(AndroidXml + "versionName");
            VersionCode = (int)manifest.Attribute(AndroidXml + "versionCode");
            AppFolder = appFolder;
            ResourceClass = resourceClass;
            // The app's private files folder, where .NET's documents folder points on Android.
            FilesFolder = Directory.CreateTempSubdirectory("android-files-").FullName;
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", FilesFolder);
            Clipboard = new ClipboardManager();
            NotificationsEnabled = true;
            Orientation = Content.Res.Orientation.Portrait;
            OS.Build.VERSION.SdkInt = (OS.BuildVersionCodes)34;
            OS.Build.VERSION.Release = "14";
            Java.Util.Locale.Default = new Java.Util.Locale("de", "DE");
            SystemProperties["http.agent"] = "Dalvik/2.1.0 (Linux; U; Android 14; Pixel 7 Build/UQ1A.240205.004)";
            InstallPackage(PackageName, Intent.ActionMain);
            InstallPackage("com.android.launcher3", Intent.CategoryHome);
            InstallPackage("com.android.settings", "android.settings.APP_NOTIFICATION_SETTINGS");
            Application.Context = new Application();
        }

        public static void InstallPackage(string packageName, params string[] handles) => Installed[packageName] = new HashSet<string>(handles);

        /// <summary>Starts the activity as Android does: creates it, then calls OnCreate.</summary>
        public static Activity Launch(Type activityType)
        {
            var activity = (Activity)Activator.CreateInstance(activityType);
            activity.Create(null);
            return activity;
        }

        internal static void Start(Intent intent)
        {
            var wanted = intent.Type ?? intent.Categories.FirstOrDefault() ?? intent.Action;
            if (intent.Package != null ? !Installed.ContainsKey(intent.Package) : !Installed.Values.Any(h => h.Contains(wanted)))
                throw new ActivityNotFoundException("No Activity found to handle " + intent);
            StartedActivities.Add(intent);
        }
    }
}
