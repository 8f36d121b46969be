/*
 * Sends the app to the background by starting the home screen through a main-action intent on the
 * current application context. Any exception is traced and not rethrown.
 */
using Android.Content;
using Plugin.CurrentActivity;

namespace MelvoVan.Fico.UI.Navigation
{
    public class DeviceNavigation : MelvoVan.Core.UI.Navigation.IDeviceNavigation
    {
        public void BackMinimize()
        {
            try
            {
                var startMain = new Intent(Intent.ActionMain);
                startMain.AddCategory(Intent.CategoryHome);
                // Started from the application context, so it asks for a new task.
                startMain.AddFlags(ActivityFlags.NewTask);
                
                CrossCurrentActivity.Current.AppContext.StartActivity(startMain);
            }
            catch (System.Exception ex)
            {
                // Only the stack trace is written, so the caller never sees the failure.
                System.Diagnostics.Trace.TraceError(ex.StackTrace);
            }
        }
    }
}
