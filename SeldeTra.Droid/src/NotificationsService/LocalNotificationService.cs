/*
 * Schedules a one-shot local notification on Android. LocalNotification packs the text, id, a
 * fixed system icon and the time into a LocalNotification, serializes it to an XML string, puts
 * that on an intent aimed at ScheduledAlarmHandler, and sets a wake-up alarm that broadcasts the
 * intent at that time. The id is the pending intent's request code, so Cancel rebuilds an intent
 * to the same receiver with the same id and the alarm manager drops the matching alarm; scheduling
 * twice with one id replaces the first alarm.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Android.App;
using Android.Content;
using SeldeTra.Notifications;
using Xamarin.Forms;

[assembly: Dependency(typeof(SeldeTra.Droid.NotificationsService.LocalNotificationService))]
namespace SeldeTra.Droid.NotificationsService
{
    /// <summary>
    /// Sets an alarm that hands the notification to ScheduledAlarmHandler at its time; the id
    /// names the alarm, so Cancel with that id removes it.
    /// </summary>
    public class LocalNotificationService : ILocalNotificationService
    {
        public void LocalNotification(string title, string body, int id, DateTime notifyTime)
        {
            var localNotification = new LocalNotification
            {
                Title = title,
                Body = body,
                Id = id,
                IconId = global::Android.Resource.Drawable.IcDialogInfo,
                NotifyTime = notifyTime
            };

            Intent intent = new Intent(Android.App.Application.Context, typeof(ScheduledAlarmHandler));
            intent.PutExtra(ScheduledAlarmHandler.LocalNotificationKey, SerializeNotification(localNotification));

            // A DateTime of kind Utc is read as UTC and any other kind as device local time, so
            // 09:00 local in a UTC+1 zone becomes the epoch milliseconds of 08:00 UTC.
            long triggerTime = new DateTimeOffset(notifyTime).ToUnixTimeMilliseconds();
            GetAlarmManager().Set(AlarmType.RtcWakeup, triggerTime, GetAlarmIntent(id, intent));
        }

        public void Cancel(int id)
        {
            Intent intent = new Intent(Android.App.Application.Context, typeof(ScheduledAlarmHandler));
            GetAlarmManager().Cancel(GetAlarmIntent(id, intent));
        }

        /// <summary>
        /// The intent that opens the app at its launcher screen.
        /// </summary>
        public static Intent GetLauncherActivity()
        {
            return new Intent(Android.App.Application.Context, typeof(SplashActivity));
        }

        private static PendingIntent GetAlarmIntent(int id, Intent intent)
        {
            // Extras take no part in matching pending intents, so Cancel finds this one from the
            // id and the target class alone, without the XML.
            return PendingIntent.GetBroadcast(Android.App.Application.Context, id, intent, PendingIntentFlags.Immutable);
        }

        private static AlarmManager GetAlarmManager()
        {
            return Android.App.Application.Context.GetSystemService(Context.AlarmService) as AlarmManager;
        }

        private static string SerializeNotification(LocalNotification notification)
        {
            var serializer = new XmlSerializer(typeof(LocalNotification));
            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, notification);
                return writer.ToString();
            }
        }
    }
}
