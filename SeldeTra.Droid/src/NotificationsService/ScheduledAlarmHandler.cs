/*
 * Broadcast receiver that, when an alarm intent arrives and the device has internet access, starts
 * a background RSS refresh and, during four fixed hours of the day, posts the latest news title as
 * a local notification. OnReceive checks connectivity and RssDB.bIsBusy, then passes the intent
 * and the fetched RssItemsTitles to ShowNotification. ShowNotification rebuilds a
 * LocalNotification from XML stored in the intent extra, replaces its text with the news title and
 * app name, and posts it on a high-importance channel that opens the launcher activity when
 * tapped. Every exception is swallowed, so a bad intent or failed lookup posts nothing.
 */
using AndroidX.Core.App;
using Android.App;
using Android.Content;
using Android.Media;
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Xamarin.Essentials;
using SeldeTra.Notifications;
using SeldeTra.Models;

namespace SeldeTra.Droid.NotificationsService
{
    [BroadcastReceiver(Label = "Local Notifications Broadcast Receiver", Enabled = true)]
    public class ScheduledAlarmHandler : BroadcastReceiver
    {
        /// <summary>
        /// Extra key under which the intent carries the XML-serialized LocalNotification that
        /// ShowNotification reads back.
        /// </summary>
        public const string LocalNotificationKey = "LocalNotification";

        public override void OnReceive(Android.Content.Context context, Android.Content.Intent intent)
        {
            try
            {
                // Without internet access the receiver returns before touching RssDB, so neither a
                // refresh nor a notification happens.
                if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                    return;

                if (RssDB.bIsBusy == false)
                {
                    RssDB._RefreshingBackgroundRSS();

                    #region fetch news tha same time 
                    
                    DateTime thisDay = DateTime.Now;
                    int hour = thisDay.TimeOfDay.Hours;

                    // Hours runs from 0 to 23, and only 8, 12, 14 and 20 post; an alarm at 14:35
                    // gives 14 and posts, while one at 15:05 gives 15 and does not.
                    switch (hour)
                    {
                        case 8:
                        case 12:
                        case 14:
                        case 20:
                            RssItemsTitles itemNews = RssDB.fnGetLastNewsNOTIFY();
                            if (itemNews != null)
                                ShowNotification(context, intent, itemNews);
                            break;
                    }

                    #endregion
                }
            }
            catch
            {
            }
        }

        public void ShowNotification(Context context, Intent intent,RssItemsTitles vRssItemsTitles)
        {
            try
            {
                if (vRssItemsTitles != null)
                {
                    Random rnd = new Random();
                    // Next(8999) yields 0 to 8998, so ids range from 1000 to 9998; the same value
                    // is later the PendingIntent request code, giving each notification its own
                    // tap intent.
                    int notificationId = rnd.Next(8999) + 1000;

                    string notificationString = intent.GetStringExtra(LocalNotificationKey);
                    LocalNotification notification = DeserializeNotification(notificationString);
                    notification.Body = vRssItemsTitles.Title;
                    notification.Title = AppInfo.Name;
                    notification.Id = notificationId;

                    // Android 8 and later post a notification only on a channel the app created.
                    NotificationCompat.Builder builder = new NotificationCompat.Builder(global::Android.App.Application.Context, AppInfo.PackageName)
                        .SetContentTitle(notification.Title)
                        .SetContentText(notification.Body)
                        .SetSmallIcon(notification.IconId)
                        .SetGroup(AppInfo.Name) //https://developer.android.com/guide/topics/ui/notifiers/notifications#manage-notification-groups
                        .SetPriority((int)NotificationPriority.High) //sets the priority to HIGH
                        .SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification)) //sets the ringtone for the notification
                        .SetAutoCancel(true); //removes the notification when tapped

                    Intent launchIntent = LocalNotificationService.GetLauncherActivity();
                    // NewTask lets the activity start from the application context, and ClearTask
                    // replaces any existing task with a fresh launch.
                    launchIntent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);

                    AndroidX.Core.App.TaskStackBuilder stackBuilder = AndroidX.Core.App.TaskStackBuilder.Create(global::Android.App.Application.Context);
                    stackBuilder.AddNextIntent(launchIntent);

                    PendingIntent pendingIntent = stackBuilder.GetPendingIntent(notificationId, (int)PendingIntentFlags.Immutable);
                    builder.SetContentIntent(pendingIntent);

                    NotificationManagerCompat compat = NotificationManagerCompat.From(global::Android.App.Application.Context);
                    // The channel id equals the builder's channel id, AppInfo.PackageName, so the
                    // notification posted next lands on this high-importance channel.
                    compat.CreateNotificationChannel(new NotificationChannelCompat.Builder(AppInfo.PackageName, NotificationManagerCompat.ImportanceHigh).SetName(AppInfo.Name).Build());

                    compat.Notify(notificationId, builder.Build());
                }
            }
            catch
            {

            }
        }

        private LocalNotification DeserializeNotification(string notificationString)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(LocalNotification));
                using (StringReader reader = new StringReader(notificationString))
                using (XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    return (LocalNotification)serializer.Deserialize(xmlReader);
                }
            }
            catch
            {
                // Any failure, including a null string when the extra is absent, yields null.
                return null;
            }
        }
    }
}
