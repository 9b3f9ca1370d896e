using System;
using System.Linq;
using System.Threading;
using SeldeTra.Models;
using SeldeTra.Notifications;
using SeldeTra.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace SeldeTra.Tests
{
    public class ReminderTests
    {
        static int Fetches(string path) => Phone.Requests.TryGetValue(path, out var n) ? n : 0;

        static void Schedule(int id, int seconds) => Phone.OnMain(() =>
            DependencyService.Get<ILocalNotificationService>().LocalNotification("Local Notification", "test", id, DateTime.Now.AddSeconds(seconds)));

        /// <summary>Moves the process to the time zone, as the phone's settings would.</summary>
        static void SetTimeZone(string zone)
        {
            Environment.SetEnvironmentVariable("TZ", zone);
            TimeZoneInfo.ClearCachedData();
        }

        [Fact]
        public void The_reminder_refreshes_the_store_and_notifies_the_newest_title_at_the_set_hours()
        {
            Phone.Launch();
            // The receiver notifies at 8, 12, 14 or 20 h local time, so the test moves east of UTC
            // to the nearest of those hours (Etc/GMT-N is N hours east), at least two minutes before
            // it ends; items stored before then look older there, never newer.
            while (DateTime.UtcNow.Minute >= 58) Thread.Sleep(1000);
            string zone = Environment.GetEnvironmentVariable("TZ");
            int east = new[] { 8, 12, 14, 20 }.Min(hour => (hour - DateTime.UtcNow.Hour + 24) % 24);
            SetTimeZone("Etc/GMT-" + east);
            try
            {
                var address = Phone.ServeFeed("reminder", "Reminder feed",
                    ("Recent reminder news", TimeSpan.FromMinutes(3)), ("Fresh reminder news", TimeSpan.FromMinutes(1)), ("Older reminder news", TimeSpan.FromHours(2)));
                var link = Phone.AddSource(address);

                // The first alarm refreshes every category in the background, which stores the items.
                Schedule(3, 1);
                Phone.WaitUntil(() => RssDB.myDb.Table<RssItemsTitles>().Count(t => t.ID_Link == link.ID_Link) == 3);
                Phone.WaitUntil(() => !RssDB.bIsBusy);
                Phone.Settle(1000);

                int fetched = Fetches("reminder");
                int mark = Phone.Mark();
                Schedule(3, 1);
                Phone.WaitUntil(() => Fetches("reminder") > fetched);
                Phone.Settle();

                Assert.Contains($"[notification] {AppInfo.Name}: Fresh reminder news", Phone.PrintedSince(mark));
            }
            finally
            {
                SetTimeZone(zone);
            }
        }

        [Fact]
        public void A_cancelled_reminder_does_not_fire_nor_one_the_settings_switch_turned_off()
        {
            Phone.Launch();
            var address = Phone.ServeFeed("cancelled", "Cancelled feed", ("Cancelled news", TimeSpan.FromHours(1)));
            Phone.AddSource(address);
            var settings = (ParamsPage)Phone.TapMenu("إعدادات");
            Phone.WaitUntil(() => !RssDB.bIsBusy);
            int fetched = Fetches("cancelled");

            Schedule(4, 1);
            Phone.OnMain(() => DependencyService.Get<ILocalNotificationService>().Cancel(4));
            Schedule(0, 1);
            Phone.OnMain(() => settings.FindByName<Switch>("cbNotifications").IsToggled = true);
            Assert.True(Preferences.Get("LocalNotification", false));
            Phone.OnMain(() => settings.FindByName<Switch>("cbNotifications").IsToggled = false);
            // A fired alarm's refresh reaches News within seconds, slowed only by failing name lookups.
            Phone.Settle(20000);

            Assert.False(Preferences.Get("LocalNotification", true));
            Assert.Equal(fetched, Fetches("cancelled"));
        }
    }
}
