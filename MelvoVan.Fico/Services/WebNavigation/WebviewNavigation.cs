/*
 * Opens a URL in an external PDF viewer and tells the user in German when no viewer is installed.
 */
using System;
using Acr.UserDialogs;
using Android.Content;
using Plugin.CurrentActivity;
using MelvoVan.Core.Diagnostics;


namespace MelvoVan.Fico.Services.WebNavigation
{
  public class WebviewNavigation : IWebviewNavigation
  {
    /// <summary>
    /// Gives true once the viewer activity has started. It gives false, after showing the alert,
    /// when no app can handle the intent.
    /// </summary>
    public bool OpenUrl(string url)
    {
      try
      {
        var uri = Android.Net.Uri.Parse(url);
        var intent = new Intent(Intent.ActionView);
        // With the MIME type fixed to application/pdf, only apps that declare PDF support match,
        // whatever the URL points to.
        intent.SetDataAndType(uri, "application/pdf");
        // Starts the activity from the application context rather than an activity, so it asks
        // for a new task.
        intent.AddFlags(ActivityFlags.NewTask);
        CrossCurrentActivity.Current.AppContext.StartActivity(intent);

        return true;
      }
      catch (ActivityNotFoundException)
      {
        Trace.TraceInformation("User does not have a PDF viewer.");
        // The alert asks the user to install a PDF viewer from the Google Play Store and returns
        // at once, without waiting for the user to close it.
        UserDialogs.Instance.Alert(new AlertConfig { Message = "Bitte installieren Sie aus dem Google Play Store einen PDF Viewer um sich diese Datei anschauen zu können.", OkText = "OK", Title = "PDF App fehlt" });
        return false;
      }
    }
  }
}
