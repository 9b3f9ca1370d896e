using System;
using System.Linq;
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

        [Fact]
        public void The_reminder_refreshes_the_store_and_notifies_the_newest_title_at_the_set_hours()
        {
            Phone.Launch();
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

            bool notifyingHour = new[] { 8, 12, 14, 20 }.Contains(DateTime.Now.Hour);
            var notification = $"[notification] {AppInfo.Name}: Fresh reminder news";
            if (notifyingHour)
                Assert.Contains(notification, Phone.PrintedSince(mark));
            else
                Assert.DoesNotContain("[notification]", Phone.PrintedSince(mark));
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
