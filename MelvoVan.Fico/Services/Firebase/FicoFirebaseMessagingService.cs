/*
 * Handles incoming Firebase messages. OnMessageReceived scans the data entries for a "payload"
 * key, sets one flag for each marker text found, and passes the title, body and flags to
 * SendNotification. SendNotification first sends at most one Xamarin.Forms MessagingCenter event,
 * chosen from the flags and the current page. It then shows a system notification: on API 26 and
 * above through Notify on a high-importance channel, and below that through a builder whose icons
 * depend on API level and brand. Tapping either notification opens MainActivity.
 */
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using AndroidX.Core.App;
using Firebase.Messaging;
using System;
using MelvoVan.Fico.Services.Security;
using Android.Graphics;
using MelvoVan.Fico.Helpers;
using Xamarin.Forms;

namespace MelvoVan.Fico.Services.Firebase
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class FicoFirebaseMessagingService : FirebaseMessagingService
    {
        // Channel id used only by Notify on API 26 and above; it is both the channel created there
        // and the channel each notification is posted to.
        private const string UrgentChannel = "de.melvovan.ep.finanzcockpit_garvelia.urgent";

        // A data-only message has no notification object; its title and body are then null.
        public override void OnMessageReceived(RemoteMessage message)
        {
            var notification = message.GetNotification();
            var messageData = message.Data;

            var title = notification?.Title;
            var body = notification?.Body;

            // The flags are independent, so a payload with several markers sets several of them,
            // and the else-if order in SendNotification decides which one wins.
            var isMsgPkg = false;
            var couplingDeleted = false;
            var umappeNotification = false;
            var documentNotification = false;
            var isPremiumMessage = false;
            var isSFirmMessage = false;
            var isSMBMessage = false;
            var isFKPMessage = false;

            // Only entries whose key is exactly "payload" change the flags. Each test is a
            // case-sensitive substring match, so a payload such as "docpkg msgpkg" sets both
            // documentNotification and isMsgPkg.
            foreach (var message_data in messageData)
            {
                if (message_data.Key == "payload" && message_data.Value.Contains("msgpkg"))
                {
                    isMsgPkg = true;
                }

                if (message_data.Key == "payload" && message_data.Value.Contains("delmsg"))
                {
                    couplingDeleted = true;
                }
                if (message_data.Key == "payload" && message_data.Value.Contains("umappepkg"))
                {
                    umappeNotification = true;
                }

                if (message_data.Key == "payload" && message_data.Value.Contains("docpkg"))
                {
                    documentNotification = true;
                }

                if (message_data.Key == "payload" && message_data.Value.Contains("ficopkgsfirm"))
                {
                    isSFirmMessage = true;
                }

                if (message_data.Key == "payload" && message_data.Value.Contains("ficopkgssmb"))
                {
                    isSMBMessage = true;
                }

                if (message_data.Key == "payload" && message_data.Value.Contains("ficopkgfkp"))
                {
                    isFKPMessage = true;
                }
                
                if (message_data.Key == "payload")
                {
                    // Either SFC_I or SFC_P anywhere in the payload marks a premium message, also
                    // by substring match.
                    if (message_data.Value.Contains("SFC_I") || message_data.Value.Contains("SFC_P"))
                    {
                        isPremiumMessage = true;
                    }
                }
            }
            // Title and body are still null here for data-only messages and are passed on
            // unchanged.
            SendNotification(title, body, isMsgPkg, couplingDeleted, umappeNotification, documentNotification, isPremiumMessage, isSFirmMessage, isSMBMessage, isFKPMessage);
        }

        private void SendNotification(string messageTitle, string messageBody, bool isMsgPkg, bool couplingDeleted, bool umappeNotification, bool documentNotification, bool isPremiumMessage, bool isSFirmMessage, bool isSMBMessage, bool isFKPMessage)
        {
            // ClearTop brings an already running MainActivity to the top instead of stacking a new
            // one. OneShot lets the pending intent fire only once.
            var intent = new Intent(this, typeof(MainActivity));
            intent.AddFlags(ActivityFlags.ClearTop);
            var pendingIntent = PendingIntent.GetActivity(this, 0, intent, PendingIntentFlags.OneShot);

            // The default notification sound is applied only on the pre-26 builder; Notify never
            // calls SetSound.
            var notificationSoundUri = RingtoneManager.GetDefaultUri(RingtoneType.Notification);

            // Created on every call, but built and shown only on the pre-26 path.
            NotificationCompat.Builder notificationBuilder = new NotificationCompat.Builder(this);

            // On a page whose name contains Coupling or Login, only the msgpkg event is sent, and
            // every other flag combination sends no MessagingCenter event. The system notification
            // below still appears in every case.
            if(NavigationHelper.CurrentPage.Contains("Coupling") || NavigationHelper.CurrentPage.Contains("Login"))
            {
                if (isMsgPkg)
                {
                    var eventArgs = new ActivityEvent { ActivityName = "NavigateToInfoCenter", AlertText = messageBody, TitleText = messageTitle };
                    MessagingCenter.Send(eventArgs, "NavigateToInfoCenter");
                }
            }
            else
            {
                // Precedence follows this chain: msgpkg, then no flags at all, then SFirm,
                // StarMoney Business, Firmenkundenportal, premium, Umappe and documents. The final
                // else is reached only when couplingDeleted is the one flag set among these.
                if (isMsgPkg)
                {
                    // This event is the same as in the Coupling/Login branch, so a msgpkg payload
                    // triggers it whatever page is current.
                    var eventArgs = new ActivityEvent { ActivityName = "NavigateToInfoCenter", AlertText = messageBody, TitleText = messageTitle };
                    MessagingCenter.Send(eventArgs, "NavigateToInfoCenter");
                }
                else if (!couplingDeleted && !umappeNotification && !documentNotification && !isPremiumMessage && !isSFirmMessage && !isSMBMessage && !isFKPMessage)
                {
                    var eventArgs = new ActivityEvent { ActivityName = "RefreshData", AlertText = messageBody, TitleText = "Neue Nachricht meiner Datenquelle" };
                    MessagingCenter.Send(eventArgs, "RefreshData");
                }
                else if (isSFirmMessage)
                {
                    // This sends the same RefreshData event as the generic case, and the SMB and
                    // FKP branches below differ from it only in the fixed TitleText.
                    var eventArgs = new ActivityEvent { ActivityName = "RefreshData", AlertText = messageBody, TitleText = "Neue SFirm-Nachricht" };
                    MessagingCenter.Send(eventArgs, "RefreshData");
                }
                else if (isSMBMessage)
                {
                    var eventArgs = new ActivityEvent { ActivityName = "RefreshData", AlertText = messageBody, TitleText = "Neue Nachricht von StarMoney Business" };
                    MessagingCenter.Send(eventArgs, "RefreshData");
                }
                else if (isFKPMessage)
                {
                    var eventArgs = new ActivityEvent { ActivityName = "RefreshData", AlertText = messageBody, TitleText = "Neue Nachricht vom Firmenkundenportal" };
                    MessagingCenter.Send(eventArgs, "RefreshData");
                }
                else if (isPremiumMessage)
                {
                    // Premium messages keep the title sent by the server.
                    var eventArgs = new ActivityEvent { ActivityName = "PremiumMessage", AlertText = messageBody, TitleText = messageTitle };
                    MessagingCenter.Send(eventArgs, "PremiumMessage");
                }
                else if (umappeNotification)
                {
                    var eventArgs = new ActivityEvent { ActivityName = "UmappeNotification", AlertText = messageBody, TitleText = "Neue Aufträge" };
                    MessagingCenter.Send(eventArgs, "UmappeNotification");
                }
                else if (documentNotification)
                {
                    var eventArgs = new ActivityEvent { ActivityName = "DocumentNotification", AlertText = messageBody, TitleText = "Neue Dokumente vorhanden" };
                    MessagingCenter.Send(eventArgs, "DocumentNotification");
                }
                else
                {
                    var eventArgs = new ActivityEvent { ActivityName = "CouplingDeleted", AlertText = messageBody, TitleText = messageTitle };
                    MessagingCenter.Send(eventArgs, "CouplingDeleted");

                }
            }

            // The event above is sent regardless of API level, which only decides how the
            // notification is built. Level 26 is Android 8.0, where notifications must belong to a
            // channel, and Notify handles that.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 26)
            {
                Notify(messageTitle, messageBody);
            }
            else
            {
                // On API 21 to 25 the small icon is the branded status-bar icon. Below 21 the
                // brand's full app icon also serves as the small icon.
                if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
                {
                    // Brand checks run in order, so Retail wins over Garvelia and any other build
                    // gets the mytelebanking icon.
                    if (App.IsRetail)
                    {
                        notificationBuilder
                                            .SetSmallIcon(Resource.Drawable.ic_branded_stat_notify_24)
                                            .SetLargeIcon(BitmapFactory.DecodeResource(Resources, Resource.Drawable.icon_retail_finanzcockpit))
                                            .SetContentTitle(messageTitle)
                                            .SetContentText(messageBody)
                                            .SetAutoCancel(true)
                                            .SetSound(notificationSoundUri)
                                            .SetContentIntent(pendingIntent);
                    }
                    else if (App.IsGarvelia)
                    {
                        notificationBuilder
                            .SetSmallIcon(Resource.Drawable.ic_branded_stat_notify_24)
                                            .SetLargeIcon(BitmapFactory.DecodeResource(Resources, Resource.Drawable.icon_garvelia_finanzcockpit))
                                            .SetContentTitle(messageTitle)
                                            .SetContentText(messageBody)
                                            .SetAutoCancel(true)
                                            .SetSound(notificationSoundUri)
                                            .SetContentIntent(pendingIntent);

                    }
                    else
                    {
                        notificationBuilder
                                            .SetSmallIcon(Resource.Drawable.ic_branded_stat_notify_24)
                                            .SetLargeIcon(BitmapFactory.DecodeResource(Resources, Resource.Drawable.icon_mytelebanking_finanzcockpit))
                                            .SetContentTitle(messageTitle)
                                            .SetContentText(messageBody)
                                            .SetAutoCancel(true)
                                            .SetSound(notificationSoundUri)
                                            .SetContentIntent(pendingIntent);
                    }
                }
                else
                {
                    if (App.IsRetail)
                    {
                        notificationBuilder
                                     .SetSmallIcon(Resource.Drawable.icon_retail_finanzcockpit)
                                     .SetLargeIcon(BitmapFactory.DecodeResource(Resources, Resource.Drawable.icon_retail_finanzcockpit))
                                     .SetContentTitle(messageTitle)
                                     .SetContentText(messageBody)
                                     .SetAutoCancel(true)
                                     .SetSound(notificationSoundUri)
                                     .SetContentIntent(pendingIntent);
                    }
                    else if (App.IsGarvelia)
                    {
                        notificationBuilder
                                     .SetSmallIcon(Resource.Drawable.icon_garvelia_finanzcockpit)
                                     .SetLargeIcon(BitmapFactory.DecodeResource(Resources, Resource.Drawable.icon_garvelia_finanzcockpit))
                                     .SetContentTitle(messageTitle)
                                     .SetContentText(messageBody)
                                     .SetAutoCancel(true)
                                     .SetSound(notificationSoundUri)
                                     .SetContentIntent(pendingIntent);

                    }
                    else
                    {
                        notificationBuilder
                                 .SetSmallIcon(Resource.Drawable.icon_mytelebanking_finanzcockpit)
                                 .SetLargeIcon(BitmapFactory.DecodeResource(Resources, Resource.Drawable.icon_mytelebanking_finanzcockpit))
                                 .SetContentTitle(messageTitle)
                                 .SetContentText(messageBody)
                                 .SetAutoCancel(true)
                                 .SetSound(notificationSoundUri)
                                 .SetContentIntent(pendingIntent);
                    }
                }

                // Pre-26 notifications always use id 0, so each new one replaces the one still
                // shown. Notify uses its own id, 1100.
                var notificationManager = NotificationManager.FromContext(this);
                notificationManager.Notify(0, notificationBuilder.Build());
            }
        }

        // Builds the API 26+ notification on UrgentChannel with a brand-specific large icon.
        // Unlike the older path it sets no sound and no ClearTop flag, so sound comes from the
        // channel's settings.
        private void Notify(string title, string message)
        {
            Intent resultIntent = new Intent(this, typeof(MainActivity));
            PendingIntent pendingIntent = PendingIntent.GetActivity(this, 0, resultIntent, PendingIntentFlags.OneShot);
            NotificationCompat.Builder nb = new NotificationCompat.Builder(this);

            if (App.IsRetail)
            {
                nb.SetSmallIcon(Resource.Drawable.ic_branded_stat_notify_24)
                                         .SetLargeIcon(BitmapFactory.DecodeResource(Resources, Resource.Drawable.icon_retail_finanzcockpit))
                                         .SetContentTitle(title)
                                         .SetContentText(message)
                                         .SetChannelId(UrgentChannel)
                                         .SetAutoCancel(true)
                                         .SetContentIntent(pendingIntent);
            }
            else if (App.IsGarvelia)
            {
                nb.SetSmallIcon(Resource.Drawable.ic_branded_stat_notify_24)
                                         .SetLargeIcon(BitmapFactory.DecodeResource(Resources, Resource.Drawable.icon_garvelia_finanzcockpit))
                                         .SetContentTitle(title)
                                         .SetContentText(message)
                                         .SetChannelId(UrgentChannel)
                                         .SetAutoCancel(true)
                                         .SetContentIntent(pendingIntent);
            }
            else
            {
                nb.SetSmallIcon(Resource.Drawable.ic_branded_stat_notify_24)
                                         .SetLargeIcon(BitmapFactory.DecodeResource(Resources, Resource.Drawable.icon_mytelebanking_finanzcockpit))
                                         .SetContentTitle(title)
                                         .SetContentText(message)
                                         .SetChannelId(UrgentChannel)
                                         .SetAutoCancel(true)
                                         .SetContentIntent(pendingIntent);
            }
            // The channel is created on every call, just before posting. Creating a channel whose
            // id already exists leaves it in place, so this only guarantees it exists on first
            // use. High importance and public lock-screen visibility let the full content show as
            // a heads-up and on the lock screen.
            NotificationChannel notifChannel = new NotificationChannel(UrgentChannel, "Urgent", NotificationImportance.High)
            {
                LockscreenVisibility = NotificationVisibility.Public
            };

            NotificationManager notificationManager = (NotificationManager)GetSystemService(Android.Content.Context.NotificationService);
            notificationManager.CreateNotificationChannel(notifChannel);
            Notification notification = nb.Build();
            // The fixed id 1100 means each new notification from this path replaces the previous
            // one still shown.
            notificationManager.Notify(1100, notification);
        }
    }
}
