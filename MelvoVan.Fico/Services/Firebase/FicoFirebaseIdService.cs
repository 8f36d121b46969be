/*
 * Receives Firebase instance-ID token refreshes, stores the new token as ASCII bytes in PushInfo
 * and asks the PushIdManager resolved from the service locator to update the device token. If the
 * manager resolves to null, the update is skipped. Any exception is logged through Trace.
 */
using System;
using System.Text;
using Android.App;
using Android.Content;
using Android.Util;
using Firebase.Iid;
using MelvoVan.Core.Diagnostics;
using MelvoVan.Fico.Services.Push;

namespace MelvoVan.Fico.Services.Firebase
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class FicoFirebaseIdService : FirebaseInstanceIdService
    {
        public override void OnTokenRefresh()
        {
            var refreshedToken = FirebaseInstanceId.Instance.Token;

            Log.Debug(this.ToString(), "Refreshed token: " + refreshedToken);

            SendRegistrationToServer(refreshedToken);
        }

        // This is async void, so OnTokenRefresh returns without waiting. The try/catch keeps an
        // exception from the awaited update inside this method, where it is only logged.
        async void SendRegistrationToServer(string token)
        {
            try
            {
                PushInfo.DeviceToken = Encoding.ASCII.GetBytes(token);
                var instance = CommonServiceLocator.ServiceLocator.Current.GetInstance<PushIdManager>();

                if(instance != null)
                    await instance.ActualizeDeviceToken();

            }
            catch(Exception e)
            {
                Trace.TraceError(e);
            }
        }
    }
}
