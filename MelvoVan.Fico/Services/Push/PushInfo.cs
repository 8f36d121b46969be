/*
 * Reports and changes push-notification state on Android. The device token lives in a static
 * property that every instance shares, and GetDeviceToken returns it unchanged, so it is null
 * until some code assigns it.
 */
using Android.App;
using Android.Content;
using AndroidX.Core.App;
using Plugin.CurrentActivity;
using MelvoVan.Core.Diagnostics;

namespace MelvoVan.Fico.Services.Push
{
  public class PushInfo : IPushInfo
  {
    public static byte[] DeviceToken { get; set; }

    public byte[] GetDeviceToken()
    {
      return DeviceToken;
    }

    /// <summary>
    /// Reads the app-level switch through NotificationManagerCompat, not the state of single
    /// notification channels.
    /// </summary>
    public bool IsPushActivated()
    {
      var notificationManager = NotificationManagerCompat.From(Application.Context);
      return notificationManager.AreNotificationsEnabled();
    }

    public void SwitchPushSettings()
    {
      try
      {
        // Puts the package under both extra key styles, so the settings screen can read whichever
        // key it expects. NewTask is required because the activity starts from the application
        // context. If no activity can handle the intent, the exception is traced and swallowed.
        var intent = new Intent();

        intent.SetAction("android.settings.APP_NOTIFICATION_SETTINGS");
        intent.PutExtra("app_package", Application.Context.PackageName);
        intent.PutExtra("app_uid", Application.Context.ApplicationInfo.Uid);
        intent.PutExtra("android.provider.extra.APP_PACKAGE", Application.Context.PackageName);
        intent.SetFlags(ActivityFlags.NewTask);

        CrossCurrentActivity.Current.AppContext.StartActivity(intent);
      }
      catch (ActivityNotFoundException ex)
      {
        Trace.TraceError(ex);
      }
    }
  }
}
