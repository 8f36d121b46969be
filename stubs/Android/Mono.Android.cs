// Stand-in for Mono.Android (Android.*, Java.*), which needs Android's workload and device: the
// classes and members the app calls, working on the state in AndroidDevice.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing) { }
    }

    public static class JavaSystem
    {
        /// <summary>
        /// Only keys put into AndroidDevice.SystemProperties are known here; any other name gives
        /// null, unlike Android, which has many standard properties.
        /// </summary>
        public static string GetProperty(string name) => Android.AndroidDevice.SystemProperties.TryGetValue(name, out var value) ? value : null;
    }
}

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        readonly string _language, _country;

        public Locale(string language, string country)
        {
            _language = language;
            _country = country;
        }

        public static Locale Default { get; set; }

        public override string ToString() => string.IsNullOrEmpty(_country) ? _language : _language + "_" + _country;
    }
}

namespace Android
{
    public static class Resource
    {
        public static class Attribute
        {
            public const int StatePressed = 16842919;
        }
    }
}

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }
}

namespace Android.OS
{
    public enum BuildVersionCodes { }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt { get; set; }
            public static string Release { get; set; }
        }
    }

    public class Bundle : Java.Lang.Object { }
}

namespace Android.Util
{
    public enum ComplexUnitType { Dip = 1 }

    public class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// The density starts at 2 in this stub, whatever the screen, unlike a device, where it
        /// comes from the display.
        /// </summary>
        public float Density { get; set; } = 2f;
    }

    public static class TypedValue
    {
        /// <summary>
        /// The unit is ignored in this stub, so sp, pt and px values are also multiplied by the
        /// density, unlike Android.
        /// </summary>
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics) => value * metrics.Density;
    }

    public static class Log
    {
        /// <summary>
        /// Nothing is logged and 0 is returned in this stub, unlike Android, which writes to logcat
        /// and returns the number of bytes written.
        /// </summary>
        public static int Debug(string tag, string message) => 0;
    }

    public class AndroidRuntimeException : Exception
    {
        public AndroidRuntimeException(string message) : base(message) { }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string _text;

        Uri(string text) => _text = text;

        public static Uri Parse(string text) => new Uri(text);

        public override string ToString() => _text;
    }
}

namespace Android.Media
{
    public enum RingtoneType { Notification = 2 }

    public static class RingtoneManager
    {
        /// <summary>
        /// The ringtone type is ignored in this stub; every type gives the notification sound URI.
        /// </summary>
        public static Net.Uri GetDefaultUri(RingtoneType type) => Net.Uri.Parse("content://settings/system/notification_sound");
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Unspecified = -1, SensorLandscape = 6, SensorPortrait = 7 }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; set; }
        public int VersionCode { get; set; }
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        public int Uid => 10123;
    }

    public class PackageManager : Java.Lang.Object
    {
        public class NameNotFoundException : Exception
        {
            public NameNotFoundException(string name) : base(name) { }
        }

        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            if (!AndroidDevice.Installed.ContainsKey(packageName))
                throw new NameNotFoundException(packageName);
            // Only the app's own version is known here: it comes from its manifest.
            return packageName == AndroidDevice.PackageName
                ? new PackageInfo { VersionName = AndroidDevice.VersionName, VersionCode = AndroidDevice.VersionCode }
                : new PackageInfo();
        }

        public Intent GetLaunchIntentForPackage(string packageName) =>
            AndroidDevice.Installed.ContainsKey(packageName) ? new Intent(Intent.ActionMain) { Package = packageName } : null;
    }
}

namespace Android.Content.Res
{
    public enum Orientation { Portrait = 1, Landscape = 2 }

    public class Configuration : Java.Lang.Object
    {
        public Orientation Orientation => AndroidDevice.Orientation;
    }

    public class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(int[][] states, int[] colors)
        {
            States = states;
            Colors = colors;
        }

        public int[][] States { get; }
        public int[] Colors { get; }

        /// <summary>The colour of the first state set that the view's state matches.</summary>
        public int GetColorForState(int[] stateSet, int defaultColor)
        {
            for (var i = 0; i < States.Length; i++)
                if (States[i].All(stateSet.Contains))
                    return Colors[i];
            return defaultColor;
        }
    }

    /// <summary>The app's resources, read from its folder: values/colors.xml and drawable/*.png.</summary>
    public class Resources : Java.Lang.Object
    {
        public class Theme : Java.Lang.Object { }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }

        static readonly string[] FrameworkIds = { "android:id/search_src_text", "android:id/search_plate", "android:id/search_close_btn" };

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        public Configuration Configuration { get; } = new Configuration();

        /// <summary>
        /// Only the three search view ids are known here, with type and package ignored; any other
        /// name gives 0, unlike Android, which looks up any resource.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage) => Array.IndexOf(FrameworkIds, name) is var i && i >= 0 ? 0x01020300 + i : 0;

        /// <summary>
        /// The theme is ignored and colors.xml is read again on each call. A value that refers to
        /// another resource is not resolved here, unlike Android, so ParseColor throws on it.
        /// </summary>
        public Color GetColor(int id, Theme theme)
        {
            var name = NameOf("Color", id);
            var color = XDocument.Load(System.IO.Path.Combine(AndroidDevice.AppFolder, "Resources", "values", "colors.xml")).Root
                .Elements("color").FirstOrDefault(c => (string)c.Attribute("name") == name);
            return color != null ? Color.ParseColor(color.Value.Trim()) : throw new NotFoundException("Color resource 0x" + id.ToString("x"));
        }

        internal Bitmap DecodeDrawable(string name)
        {
            var file = System.IO.Path.Combine(AndroidDevice.AppFolder, "Resources", "drawable", name + ".png");
            if (!File.Exists(file))
                return null;
            var png = File.ReadAllBytes(file);
            int Read(int at) => png[at] << 24 | png[at + 1] << 16 | png[at + 2] << 8 | png[at + 3];
            // Only the width and height in the PNG's IHDR header are read; no pixels are decoded,
            // and no scaling for screen density is applied as Android does for resource bitmaps.
            return new Bitmap(Read(16), Read(20)) { Source = name };
        }

        internal static string NameOf(string kind, int id) =>
            AndroidDevice.ResourceClass.GetNestedType(kind)?.GetFields().FirstOrDefault(f => f.IsLiteral && (int)f.GetRawConstantValue() == id)?.Name
            ?? throw new NotFoundException($"{kind} resource 0x{id:x}");
    }
}

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000, ClearTop = 0x4000000 }

    public enum DialogButtonType { Negative = -2, Positive = -1 }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }

    public interface IDialogInterface { }

    public interface IDialogInterfaceOnClickListener
    {
        void OnClick(IDialogInterface dialog, int which);
    }

    public interface IDialogInterfaceOnDismissListener
    {
        void OnDismiss(IDialogInterface dialog);
    }

    /// <summary>Every context of the app shares the one device.</summary>
    public class Context : Java.Lang.Object
    {
        public const string ClipboardService = "clipboard";
        public const string NotificationService = "notification";

        /// <summary>
        /// One Resources object is shared by every context here, so a change to its DisplayMetrics
        /// shows in all views.
        /// </summary>
        static readonly Resources AppResources = new Resources();

        public string PackageName => AndroidDevice.PackageName;

        public PackageManager PackageManager { get; } = new PackageManager();

        public ApplicationInfo ApplicationInfo { get; } = new ApplicationInfo();

        public Resources Resources => AppResources;

        public Java.Lang.Object GetSystemService(string name) =>
            name == ClipboardService ? AndroidDevice.Clipboard : name == NotificationService ? new NotificationManager() : (Java.Lang.Object)null;

        /// <summary>As on Android, a context other than an activity must ask for a new task.</summary>
        public void StartActivity(Intent intent)
        {
            if (!(this is Android.App.Activity) && !intent.Flags.HasFlag(ActivityFlags.NewTask))
                throw new Android.Util.AndroidRuntimeException("Calling startActivity() from outside of an Activity context requires the FLAG_ACTIVITY_NEW_TASK flag.");
            AndroidDevice.Start(intent);
        }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryHome = "android.intent.category.HOME";

        public Intent() { }

        public Intent(string action) => Action = action;

        /// <summary>
        /// The activity type is ignored in this stub; only the package is set, unlike Android,
        /// where the intent names the activity's component.
        /// </summary>
        public Intent(Context context, Type type) => Package = context.PackageName;

        public string Action { get; set; }
        public string Package { get; set; }
        public Net.Uri Data { get; private set; }
        public string Type { get; private set; }
        public ActivityFlags Flags { get; private set; }
        public List<string> Categories { get; } = new List<string>();
        public Dictionary<string, object> Extras { get; } = new Dictionary<string, object>();

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent AddCategory(string category)
        {
            Categories.Add(category);
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            Extras[name] = value;
            return this;
        }

        public Intent PutExtra(string name, int value)
        {
            Extras[name] = value;
            return this;
        }

        public Intent SetDataAndType(Net.Uri data, string type)
        {
            Data = data;
            Type = type;
            return this;
        }

        public override string ToString() => $"Intent {{ act={Action} cat=[{string.Join(",", Categories)}] dat={Data} typ={Type} pkg={Package} }}";
    }

    public class ClipData : Java.Lang.Object
    {
        public class Item : Java.Lang.Object
        {
            public Item(string text) => Text = text;

            public string Text { get; }
        }

        readonly Item[] _items;

        ClipData(params Item[] items) => _items = items;

        /// <summary>
        /// The label is dropped in this stub.
        /// </summary>
        public static ClipData NewPlainText(string label, string text) => new ClipData(new Item(text));

        public Item GetItemAt(int index) => _items[index];
    }

    public class ClipboardManager : Java.Lang.Object
    {
        public ClipData PrimaryClip { get; set; }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        /// <summary>
        /// The actions are ignored in this stub, so a service's filters have no effect on which
        /// intents reach it.
        /// </summary>
        public IntentFilterAttribute(string[] actions) { }
    }

    public class Application : Context
    {
        public static Context Context { get; internal set; }
    }

    public class Activity : Context
    {
        public ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;

        public View ContentView { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        internal void Create(Bundle savedInstanceState) => OnCreate(savedInstanceState);

        /// <summary>Shows the view and lays it out on the screen, 1080 by 2400 pixels.</summary>
        public void SetContentView(View view)
        {
            ContentView = view;
            view.Layout(0, 0, 1080, 2400);
        }
    }

    public class Service : Context { }

    [Flags]
    public enum PendingIntentFlags { OneShot = 0x40000000 }

    public class PendingIntent : Java.Lang.Object
    {
        /// <summary>
        /// The arguments are ignored in this stub; the result holds no intent and cannot be sent.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent();
    }

    public enum NotificationImportance { High = 4 }

    public enum NotificationVisibility { Public = 1 }

    public class NotificationChannel : Java.Lang.Object
    {
        /// <summary>
        /// The name is dropped in this stub, unlike Android, which shows it in the notification
        /// settings.
        /// </summary>
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Importance = importance;
        }

        public string Id { get; }
        public NotificationImportance Importance { get; }
        public NotificationVisibility LockscreenVisibility { get; set; }
    }

    public class Notification : Java.Lang.Object
    {
        public int SmallIcon { get; set; }
        public Bitmap LargeIcon { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public string ChannelId { get; set; }
        public Net.Uri Sound { get; set; }
    }

    public class NotificationManager : Java.Lang.Object
    {
        public static NotificationManager FromContext(Context context) => (NotificationManager)context.GetSystemService(Context.NotificationService);

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            if (!AndroidDevice.Channels.ContainsKey(channel.Id))
                AndroidDevice.Channels[channel.Id] = channel;
        }

        /// <summary>From API 26 on, a notification without a created channel is not shown.</summary>
        public void Notify(int id, Notification notification)
        {
            // AndroidDevice.NotificationsEnabled is not checked in this stub, unlike Android,
            // where a notification from an app whose notifications the user turned off is not
            // shown.
            if ((int)Build.VERSION.SdkInt < 26 || (notification.ChannelId != null && AndroidDevice.Channels.ContainsKey(notification.ChannelId)))
                AndroidDevice.Notifications[id] = notification;
        }
    }

    public class AlertDialog : Java.Lang.Object, IDialogInterface
    {
        public string Title { get; private set; }
        public string Message { get; private set; }
        public string PositiveButton { get; private set; }
        public int Icon { get; private set; }
        public bool Cancelable { get; private set; } = true;
        public bool IsShowing { get; private set; }
        IDialogInterfaceOnClickListener _onClick;
        IDialogInterfaceOnDismissListener _onDismiss;

        /// <summary>The user taps the positive button: its listener runs, then the dialog closes.</summary>
        public void ClickPositive()
        {
            _onClick?.OnClick(this, (int)DialogButtonType.Positive);
            Dismiss();
        }

        /// <summary>The user presses back: only a cancelable dialog closes.</summary>
        public void Cancel()
        {
            if (Cancelable)
                Dismiss();
        }

        public void Dismiss()
        {
            if (!IsShowing)
                return;
            IsShowing = false;
            _onDismiss?.OnDismiss(this);
        }

        public class Builder
        {
            readonly AlertDialog _dialog = new AlertDialog();

            public Builder(Context context) { }

            public Builder SetTitle(string title) => Set(() => _dialog.Title = title);
            public Builder SetMessage(string message) => Set(() => _dialog.Message = message);
            public Builder SetIcon(int icon) => Set(() => _dialog.Icon = icon);
            public Builder SetCancelable(bool cancelable) => Set(() => _dialog.Cancelable = cancelable);
            public Builder SetOnDismissListener(IDialogInterfaceOnDismissListener listener) => Set(() => _dialog._onDismiss = listener);
            public Builder SetPositiveButton(string text, IDialogInterfaceOnClickListener listener) => Set(() => { _dialog.PositiveButton = text; _dialog._onClick = listener; });

            Builder Set(Action set)
            {
                set();
                return this;
            }

            public AlertDialog Show()
            {
                _dialog.IsShowing = true;
                AndroidDevice.Dialogs.Add(_dialog);
                return _dialog;
            }
        }
    }
}
