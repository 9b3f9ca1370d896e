using System;
using System.Linq;
using SeldeTra.Models;
using SeldeTra.Notifications;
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
        public void A_cancelled_reminder_does_not_fire()
        {
            Phone.Launch();
            var address = Phone.ServeFeed("cancelled", "Cancelled feed", ("Cancelled news", TimeSpan.FromHours(1)));
            Phone.AddSource(address);
            Phone.WaitUntil(() => !RssDB.bIsBusy);
            int fetched = Fetches("cancelled");

            Schedule(4, 1);
            Phone.OnMain(() => DependencyService.Get<ILocalNotificationService>().Cancel(4));
            Phone.Settle(2500);

            Assert.Equal(fetched, Fetches("cancelled"));
        }
    }
}
