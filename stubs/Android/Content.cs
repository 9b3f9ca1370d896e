// Stand-in for Android.Content and Android.App: contexts, intents, activities started on the main
// thread (created, then OnCreate), broadcast receivers.
using System;
using System.Collections.Generic;
using Android.OS;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000, ClearTask = 0x8000 }

    public class Intent
    {
        readonly Dictionary<string, string> _extras = new Dictionary<string, string>();

        public Intent(Context packageContext, Type type) => ComponentType = type;

        internal Type ComponentType { get; }
        public ActivityFlags Flags { get; private set; }

        public Intent PutExtra(string name, string value)
        {
            _extras[name] = value;
            return this;
        }

        public string GetStringExtra(string name) => _extras.TryGetValue(name, out var value) ? value : null;

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }
    }

    public class Context
    {
        public const string AlarmService = "alarm";
        static readonly Android.App.AlarmManager Alarms = new Android.App.AlarmManager();

        /// <summary>
        /// Only the alarm service exists here: any other name gives null, where Android returns the
        /// matching system service.
        /// </summary>
        public object GetSystemService(string name) => name == AlarmService ? Alarms : null;

        public virtual Context ApplicationContext => Android.App.Application.Context;

        public void StartActivity(Type type) => StartActivity(new Intent(this, type));

        /// <summary>
        /// The activity is built and its OnCreate run on the main looper, with no other lifecycle
        /// calls such as OnStart or OnResume, unlike Android.
        /// </summary>
        public void StartActivity(Intent intent)
        {
            Looper.MainLooper.Post(() =>
            {
                var activity = (Android.App.Activity)Activator.CreateInstance(intent.ComponentType);
                activity.Intent = intent;
                activity.PerformCreate(null);
            });
        }
    }

    public abstract class BroadcastReceiver : Context
    {
        public abstract void OnReceive(Context context, Intent intent);
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400, SmallestScreenSize = 0x800 }
}

namespace Android.App
{
    using Android.Content;

    public class Application : Context
    {
        public static Context Context { get; } = new Application();
    }

    public class Activity : Context
    {
        public Intent Intent { get; set; }

        internal void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        /// <summary>
        /// Does nothing here, while Android closes the activity.
        /// </summary>
        public virtual void Finish()
        {
        }

        public void OverridePendingTransition(int enterAnim, int exitAnim)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public string Label { get; set; }
        public bool Enabled { get; set; }
    }
}

namespace Android.Util
{
    public static class Log
    {
        public static int Info(string tag, string msg)
        {
            Console.Error.WriteLine(tag + ": " + msg);
            return 0;
        }
    }
}
