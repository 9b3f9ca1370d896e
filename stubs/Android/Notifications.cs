// Stand-in for the alarm and notification parts of Android (Android.App, Android.Media,
// AndroidX.Core.App): the alarm fires its pending broadcast on the main thread at its time, and
// the notification manager prints the notification's title and body, on a channel the app has
// created, as Android 8 and later require.
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Content;
using Android.OS;

namespace Android
{
    public static class Resource
    {
        public static class Drawable
        {
            public const int IcDialogInfo = 17301659;
        }
    }
}

namespace Android.Net
{
    public class Uri
    {
        internal Uri(string value) => Value = value;
        internal string Value { get; }
        public override string ToString() => Value;
    }
}

namespace Android.Media
{
    public enum RingtoneType { Notification = 2 }

    public static class RingtoneManager
    {
        public static Android.Net.Uri GetDefaultUri(RingtoneType type) =>
            new Android.Net.Uri("content://settings/system/" + type.ToString().ToLowerInvariant() + "_sound");
    }
}

namespace Android.App
{
    [Flags]
    public enum PendingIntentFlags { Immutable = 0x4000000 }

    public enum NotificationPriority { Default = 0, High = 1 }

    public enum AlarmType { RtcWakeup = 0 }

    public class Notification
    {
        internal string Title { get; set; }
        internal string Text { get; set; }
        internal PendingIntent ContentIntent { get; set; }
        internal string ChannelId { get; set; }
    }

    /// <summary>An intent to run later: equal when the request code and the target are the same.</summary>
    public sealed class PendingIntent
    {
        PendingIntent(int requestCode, Intent intent, bool broadcast)
        {
            RequestCode = requestCode;
            Intent = intent;
            IsBroadcast = broadcast;
        }

        internal int RequestCode { get; }
        internal Intent Intent { get; }
        internal bool IsBroadcast { get; }

        /// <summary>
        /// The context and the flags are ignored here.
        /// </summary>
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
            new PendingIntent(requestCode, intent, true);

        internal static PendingIntent GetActivity(int requestCode, Intent intent) => new PendingIntent(requestCode, intent, false);

        /// <summary>Delivers the intent: a broadcast to its receiver, else starts its activity.</summary>
        public void Send()
        {
            if (!IsBroadcast)
            {
                Application.Context.StartActivity(Intent);
                return;
            }
            Looper.MainLooper.Post(() =>
                ((BroadcastReceiver)Activator.CreateInstance(Intent.ComponentType)).OnReceive(Application.Context, Intent));
        }

        /// <summary>
        /// Matching looks only at request code, kind and target class; Android also compares the
        /// intent's action, data, type and categories.
        /// </summary>
        public override bool Equals(object obj) => obj is PendingIntent other && other.RequestCode == RequestCode
            && other.IsBroadcast == IsBroadcast && other.Intent.ComponentType == Intent.ComponentType;

        public override int GetHashCode() => RequestCode.GetHashCode() ^ (Intent.ComponentType?.GetHashCode() ?? 0);
    }

    /// <summary>Fires each pending intent at its time; setting an equal one again replaces it.</summary>
    public class AlarmManager
    {
        readonly Dictionary<PendingIntent, Timer> _alarms = new Dictionary<PendingIntent, Timer>();

        /// <summary>
        /// The alarm type is ignored and the broadcast fires at the exact time, with none of the
        /// wake-up or deferral Android may apply to such alarms.
        /// </summary>
        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation)
        {
            var delay = TimeSpan.FromMilliseconds(Math.Max(0, triggerAtMillis - DateTimeOffset.Now.ToUnixTimeMilliseconds()));
            lock (_alarms)
            {
                Cancel(operation);
                _alarms[operation] = new Timer(_ =>
                {
                    lock (_alarms)
                    {
                        if (!_alarms.TryGetValue(operation, out var timer)) return;
                        timer.Dispose();
                        _alarms.Remove(operation);
                    }
                    operation.Send();
                }, null, delay, Timeout.InfiniteTimeSpan);
            }
        }

        public void Cancel(PendingIntent operation)
        {
            lock (_alarms)
            {
                if (!_alarms.TryGetValue(operation, out var timer)) return;
                timer.Dispose();
                _alarms.Remove(operation);
            }
        }
    }
}

namespace AndroidX.Core.App
{
    using Android.App;

    public static class NotificationCompat
    {
        public class Builder
        {
            readonly Notification _notification = new Notification();

            public Builder(Context context, string channelId)
            {
                _notification.ChannelId = channelId;
            }

            public Builder SetContentTitle(string title) { _notification.Title = title; return this; }
            public Builder SetContentText(string text) { _notification.Text = text; return this; }
            /// <summary>
            /// Icon, group, priority, sound and auto-cancel are dropped; Android refuses a
            /// notification that lacks a small icon, which this stub never checks.
            /// </summary>
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetGroup(string groupKey) => this;
            public Builder SetPriority(int priority) => this;
            public Builder SetSound(Android.Net.Uri sound) => this;
            public Builder SetAutoCancel(bool autoCancel) => this;
            public Builder SetContentIntent(PendingIntent intent) { _notification.ContentIntent = intent; return this; }
            public Notification Build() => _notification;
        }
    }

    public class NotificationChannelCompat
    {
        internal string Id { get; private set; }

        public class Builder
        {
            readonly NotificationChannelCompat _channel = new NotificationChannelCompat();

            public Builder(string id, int importance) => _channel.Id = id;
            public Builder SetName(string name) => this;
            public NotificationChannelCompat Build() => _channel;
        }
    }

    public class NotificationManagerCompat
    {
        public const int ImportanceHigh = 4;
        static readonly HashSet<string> Channels = new HashSet<string>();

        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat();

        public void CreateNotificationChannel(NotificationChannelCompat channel)
        {
            lock (Channels) Channels.Add(channel.Id);
        }

        /// <summary>A notification on no created channel is refused, as the system log says.</summary>
        public void Notify(int id, Notification notification)
        {
            lock (Channels)
                if (notification.ChannelId == null || !Channels.Contains(notification.ChannelId))
                {
                    Console.Error.WriteLine($"E/NotificationService: No Channel found for channelId={notification.ChannelId}");
                    return;
                }
            // Prints the notification instead of showing it.
            Console.WriteLine($"[notification] {notification.Title}: {notification.Text}");
        }
    }

    public class TaskStackBuilder
    {
        Intent _intent;

        public static TaskStackBuilder Create(Context context) => new TaskStackBuilder();

        public TaskStackBuilder AddNextIntent(Intent nextIntent)
        {
            _intent = nextIntent;
            return this;
        }

        /// <summary>
        /// Only the last intent added is kept and the flags are ignored, where Android keeps the
        /// whole stack.
        /// </summary>
        public PendingIntent GetPendingIntent(int requestCode, int flags) => PendingIntent.GetActivity(requestCode, _intent);
    }
}
