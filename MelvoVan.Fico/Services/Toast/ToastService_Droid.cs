/*
 * Shows an Android toast in the application context, mapping Short to the platform's short length
 * and any other value to long.
 */
using Android.App;
using Android.Content;
using Android.Widget;

namespace MelvoVan.Fico.Services.Toast
{
    public class ToastService_Droid : IToastService
    {
        public void ShowToast(string text, ToastLength length)
        {
            Android.Widget.Toast.MakeText(Application.Context, text, (length == ToastLength.Short ? Android.Widget.ToastLength.Short : Android.Widget.ToastLength.Long)).Show();
        }
    }
}
