// Stand-ins for the Android-only packages the app uses: Instabug, FFImageLoading (with Svg),
// Acr.UserDialogs, Plugin.CurrentActivity, Plugin.DeviceInfo and Prism (over a Unity container).
// Called members only. Instabug's service is not rebuilt: what the app sends it is kept.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Unity;

namespace Com.Instabug.Library
{
    public static class Instabug
    {
        public static readonly Dictionary<string, string> UserAttributes = new Dictionary<string, string>();

        public static void SetUserAttribute(string key, string value) => UserAttributes[key] = value;
    }
}

namespace Com.Instabug.Survey
{
    public static class Surveys
    {
        /// <summary>How often the app asked for a survey; none is ever available here.</summary>
        public static int ShowRequests { get; private set; }

        public static bool ShowSurveyIfAvailable()
        {
            ShowRequests++;
            return false;
        }
    }
}

namespace FFImageLoading.Work
{
    public interface IDataResolver { }
}

namespace FFImageLoading.Svg.Platform
{
    public class SvgDataResolver : Work.IDataResolver
    {
        public SvgDataResolver(int width, int height, bool keepAspectRatio) => (Width, Height) = (width, height);

        public int Width { get; }
        public int Height { get; }
    }
}

namespace FFImageLoading
{
    public class ImageService
    {
        public static ImageService Instance { get; } = new ImageService();

        /// <summary>Takes "name?assembly=full assembly name".</summary>
        public TaskParameter LoadEmbeddedResource(string resourceUri) => new TaskParameter(resourceUri);
    }

    public class TaskParameter
    {
        readonly string _uri;
        Svg.Platform.SvgDataResolver _resolver;

        internal TaskParameter(string uri) => _uri = uri;

        public TaskParameter WithCustomDataResolver(Work.IDataResolver resolver)
        {
            _resolver = (Svg.Platform.SvgDataResolver)resolver;
            return this;
        }

        /// <summary>Reads the embedded resource and gives a drawable of the size asked for; nothing is rasterised.</summary>
        public Task<BitmapDrawable> AsBitmapDrawableAsync()
        {
            var parts = _uri.Split(new[] { "?assembly=" }, StringSplitOptions.None);
            using (var stream = Assembly.Load(new AssemblyName(parts[1])).GetManifestResourceStream(parts[0]) ?? throw new FileNotFoundException("No embedded resource " + parts[0]))
                stream.CopyTo(Stream.Null);
            return Task.FromResult(new BitmapDrawable(new Bitmap(_resolver.Width, _resolver.Height) { Source = parts[0] }));
        }
    }
}

namespace Acr.UserDialogs
{
    public class AlertConfig
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string OkText { get; set; }
    }

    public class UserDialogs
    {
        public static UserDialogs Instance { get; } = new UserDialogs();

        public IDisposable Alert(AlertConfig config) =>
            new AlertDialog.Builder(Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity)
                .SetTitle(config.Title).SetMessage(config.Message).SetPositiveButton(config.OkText, null).Show();
    }
}

namespace Plugin.CurrentActivity
{
    public class CrossCurrentActivity
    {
        public static CrossCurrentActivity Current { get; } = new CrossCurrentActivity();

        public Activity Activity { get; set; }

        public Context AppContext => Application.Context;

        /// <summary>
        /// Only stores the activity and ignores the bundle, so Activity changes only when Init or
        /// the setter is called again; Plugin.CurrentActivity also registers activity lifecycle
        /// callbacks there, so that Activity follows whichever activity is current.
        /// </summary>
        public void Init(Activity activity, Bundle bundle) => Activity = activity;
    }
}

namespace Plugin.DeviceInfo
{
    public class CrossDeviceInfo
    {
        public static CrossDeviceInfo Current { get; } = new CrossDeviceInfo();

        public string Version => Build.VERSION.Release;
    }
}

namespace Prism
{
    public interface IPlatformInitializer
    {
        void RegisterTypes(Ioc.IContainerRegistry containerRegistry);
    }
}

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        IContainerRegistry RegisterSingleton<TFrom, TTo>() where TTo : TFrom;
    }
}

namespace Prism.Unity
{
    public class UnityContainerExtension : Ioc.IContainerRegistry
    {
        public UnityContainerExtension(IUnityContainer container) => Instance = container;

        public IUnityContainer Instance { get; }

        public Ioc.IContainerRegistry RegisterSingleton<TFrom, TTo>() where TTo : TFrom
        {
            Instance.RegisterSingleton<TFrom, TTo>();
            return this;
        }
    }
}
