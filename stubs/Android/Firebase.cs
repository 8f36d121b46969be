// Stand-ins for Xamarin.Firebase.Iid and Xamarin.Firebase.Messaging. The Firebase service is not
// rebuilt: a launcher or a test plays its part by setting the token and calling the services.
using System.Collections.Generic;
using Android.App;

namespace Firebase.Iid
{
    public class FirebaseInstanceId
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        public string Token { get; set; }
    }

    public abstract class FirebaseInstanceIdService : Service
    {
        public virtual void OnTokenRefresh() { }
    }
}

namespace Firebase.Messaging
{
    public class RemoteMessage : Java.Lang.Object
    {
        public class Notification
        {
            public string Title { get; set; }
            public string Body { get; set; }
        }

        readonly Notification _notification;

        /// <summary>A data-only message: it has no notification part.</summary>
        public RemoteMessage(IDictionary<string, string> data) => Data = data;

        public RemoteMessage(string title, string body, IDictionary<string, string> data) : this(data)
        {
            _notification = new Notification { Title = title, Body = body };
        }

        public IDictionary<string, string> Data { get; }

        public Notification GetNotification() => _notification;
    }

    public abstract class FirebaseMessagingService : Service
    {
        public virtual void OnMessageReceived(RemoteMessage message) { }
    }
}
