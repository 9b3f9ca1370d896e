/*
 * Drives the one launched app through its pages and checks what each page shows or prints. The
 * tests tap menu entries, open a served article, toggle dark mode, open the about page under two
 * store versions, and build pages that no menu entry reaches. Side effects such as sharing,
 * opening a browser or prompting for the store are checked through console text, so each test
 * takes a Phone.Mark before the action and reads PrintedSince after it. Every page read goes
 * through Phone.OnMain. All tests share one app and one store, so preferences, font size and store
 * version are compared with their starting values or reset.
 */
using System;
using System.Linq;
using Plugin.LatestVersion;
using SeldeTra.Models;
using SeldeTra.Views;
using SeldeTra.Views.CustomViews;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace SeldeTra.Tests
{
    public class PageTests
    {
        /// <summary>
        /// The store link that the share entry and the about page are expected to print. It
        /// contains the package name that StartTests swaps out of the manifest.
        /// </summary>
        const string StorePage = "https://play.google.com/store/apps/details?id=com.akhbar.APP_INFO_MAG";

        [Fact]
        public void Every_menu_entry_opens_its_page_and_share_offers_the_store_link()
        {
            Phone.Launch();
            // TapMenu returns the root page that the tap put into the detail navigation. For this
            // entry that page is tabbed, and its first three tab titles are the first three menu
            // titles.
            var news = (TabbedPage)Phone.TapMenu("الرئيسية");
            Assert.Equal(new[] { "الرئيسية", "أخبار دولية", "رياضة" }, Phone.OnMain(() => news.Children.Select(c => c.Title).ToArray()));
            var international = Assert.IsType<RssListe>(Phone.TapMenu("أخبار دولية"));
            Assert.Equal("أخبار دولية", international.Title);
            // The sources page is expected to have one tab per category, which matches the six
            // categories seeded in the store.
            Assert.Equal(6, Phone.OnMain(() => Assert.IsType<TabbedPageRssLinks>(Phone.TapMenu("مصادر")).Children.Count));
            Assert.IsType<RssListeFAV>(Phone.TapMenu("مفضلة"));
            Assert.IsType<AboutPage>(Phone.TapMenu("من نحن"));
            Assert.IsType<ParamsPage>(Phone.TapMenu("إعدادات"));

            // The share entry does not replace the detail page, so TapMenu still returns the
            // settings page opened on the line above.
            int mark = Phone.Mark();
            Assert.IsType<ParamsPage>(Phone.TapMenu("شارك"));
            Assert.Contains("[share] Share APP-Link.: " + StorePage, Phone.PrintedSince(mark));
        }

        [Fact]
        public void The_article_page_shows_the_text_shares_opens_and_keeps_its_text_size()
        {
            Phone.Launch();
            // Serves a one-item feed at the path "article", adds it as a source and opens its
            // carousel. ServeFeed sets the item's description to "About " plus its title, which is
            // the text checked below.
            var (carousel, item) = Phone.ServedArticle("article", "Read news");
            var article = Phone.OpenArticle(carousel, item);
            var text = Phone.OnMain(() => article.FindByName<Label>("labelDescription"));

            Assert.Equal("About Read news", Phone.OnMain(() => text.Text));
            int mark = Phone.Mark();
            Phone.OnMain(() => article.FindByName<Button>("PbShare").SendClicked());
            Phone.OnMain(() => article.FindByName<Button>("PbWebview").SendClicked());
            // Lets the posted share and browser work run before the printed text is read.
            Phone.Settle();
            Assert.Contains("[share] Share Web-Link: " + item.Link, Phone.PrintedSince(mark));
            Assert.Contains("[browser] " + item.Link, Phone.PrintedSince(mark));

            // The article text starts 2 points above the SizeTexte resource. For example,
            // SizeTexte 16 gives 18, and one zoom-in step then gives 22.
            double size = Phone.OnMain(() => text.FontSize);
            Assert.Equal(Phone.OnMain(() => (int)Xamarin.Forms.Application.Current.Resources["SizeTexte"]) + 2, size);
            Phone.Click(article, "zoom_in.png");
            Assert.Equal(size + 4, Phone.OnMain(() => text.FontSize));
            Phone.Back();
            // Reopening the same item builds a new article page, so a size of size + 4 there shows
            // that the zoom persisted beyond the page.
            Phone.OpenArticle(carousel, item);
            Assert.Equal(size + 4, Phone.OnMain(() => Phone.Top.FindByName<Label>("labelDescription").FontSize));
            Phone.Click(Phone.Top, "zoom_out.png");
            Phone.Back();
        }

        [Fact]
        public void The_dark_mode_button_switches_the_skin_and_keeps_the_choice()
        {
            Phone.Launch();
            var list = Phone.FirstShown;
            var resources = Xamarin.Forms.Application.Current.Resources;
            // The colour mode persists in Preferences across tests in the shared app, so the
            // expectations below are derived from whatever mode it starts in.
            bool wasBlack = Preferences.Get("ColorMode", "") == "Black";

            Phone.Click(list, "darkmode.png");
            Assert.Equal(wasBlack ? "White" : "Black", Preferences.Get("ColorMode", ""));
            // After switching, the page background resource holds the hex grey in black mode and
            // AliceBlue in white mode.
            Assert.Equal(wasBlack ? Color.AliceBlue : Color.FromHex("#3d3b3c"), Phone.OnMain(() => resources["ContentPageBgColor"]));

            // A second click flips the mode back. A store that started with no choice ends at
            // "White".
            Phone.Click(list, "darkmode.png");
            Assert.Equal(wasBlack ? "Black" : "White", Preferences.Get("ColorMode", ""));
        }

        [Fact]
        public void About_shows_name_and_version_and_offers_the_update_only_when_the_store_differs()
        {
            Phone.Launch();
            int mark = Phone.Mark();
            var about = Phone.OnMain(() => new AboutPage());
            Phone.Push(about);
            Assert.Equal(AppInfo.Name, Phone.OnMain(() => about.FindByName<Label>("lbAppName").Text));
            // With StoreVersion unset, the version label shows the app's own 1.0 and no update
            // alert is expected.
            Assert.Equal("1.0", Phone.OnMain(() => about.FindByName<Label>("lbVersion").Text));
            Assert.Equal("تقييم التطبيق", Phone.OnMain(() => about.FindByName<Button>("PbEval").Text));
            Assert.Contains("[store review] " + StorePage, Phone.PrintedSince(mark));
            Phone.Back();

            // A store version of 2.0 differs from the app's 1.0, so opening about should raise one
            // update alert and print the store link.
            CrossLatestVersion.Current.StoreVersion = "2.0";
            try
            {
                mark = Phone.Mark();
                // Counting the alerts before the push lets Skip isolate the new alert. Single then
                // fails if zero alerts or more than one arrived.
                int alerts = Phone.Alerts.Count;
                Phone.Push(Phone.OnMain(() => new AboutPage()));
                Assert.StartsWith(AppInfo.Name + " V1.0: هناك إصدار جديد", Phone.Alerts.Skip(alerts).Single());
                Assert.Contains("[store] " + StorePage, Phone.PrintedSince(mark));
                Phone.Back();
            }
            finally
            {
                // Resetting in finally keeps the differing store version from leaking into other
                // tests, even when an assert above fails.
                CrossLatestVersion.Current.StoreVersion = null;
            }
        }

        [Fact]
        public void Pages_that_no_menu_reaches_open_and_show_their_data()
        {
            Phone.Launch();
            // Adds and opens a feed with one 15-minute-old item, so the store holds at least one
            // recent item before the lists below read it.
            Phone.OpenSource(Phone.AddSource(Phone.ServeFeed("other", "Other feed", ("Other news", TimeSpan.FromMinutes(15)))));
            Phone.Back();

            var scrolling = Phone.OnMain(() => new RssListInfinitScrolling());
            var list = Phone.OnMain(() => scrolling.Descendants().OfType<ListView>().Single());
            // Expects the scrolling list to show the 20 newest stored titles. Each row's text is
            // read from a copy of the row template bound to that item.
            Assert.Equal(Phone.OnMain(() => RssDB.myDb.Table<RssItemsTitles>().OrderByDescending(t => t.PubDateTime).Take(20).Select(t => t.Title).ToList()),
                Phone.OnMain(() => list.ItemsSource.Cast<object>().Select(item => Phone.InRow<Label>(list.ItemTemplate, item, _ => true).Text).ToList()));

            var titles = Phone.OnMain(() => new Titles("http://127.0.0.1/feed", "Feed title"));
            Assert.Equal("Feed title", Phone.OnMain(() => titles.FindByName<Label>("lbRssTitle").Text));
            var rows = Phone.OnMain(() => titles.FindByName<ListView>("listView"));
            // Selecting a row is expected to clear the selection again, so SelectedItem reads back
            // as null.
            Phone.OnMain(() => rows.SelectedItem = rows.ItemsSource.Cast<object>().First());
            Assert.Null(Phone.OnMain(() => rows.SelectedItem));
            var web = Phone.OnMain(() => new RssWebview("Web", "http://127.0.0.1/page"));
            // The web view is expected to load exactly the address passed to the constructor.
            Assert.Equal("http://127.0.0.1/page", Phone.OnMain(() => ((UrlWebViewSource)web.FindByName<WebView>("myWebView").Source).Url));
            Assert.Equal("Welcome to Xamarin.Forms!", Phone.OnMain(() => new CategPage().Descendants().OfType<Label>().Single().Text));

            int mark = Phone.Mark();
            Phone.Push(Phone.OnMain(() => new TestAdmob()));
            // Pushing the ad test page is expected to print a banner request carrying the
            // edition's banner id and the 320x50 size.
            Assert.Contains("[ad banner] YOUR_MAR_ADMOB_BANNER_ID BANNER 320x50", Phone.PrintedSince(mark));
            Phone.Back();

            // The card controls are expected to copy their Title, RssSource and PubDate properties
            // into their named labels.
            var card = Phone.OnMain(() => new CardNewsControl { Title = "Card title", RssSource = "Card source" });
            Assert.Equal("Card title", Phone.OnMain(() => card.FindByName<Label>("CardTitle").Text));
            var small = Phone.OnMain(() => new CardNewsSmallControl { Title = "Small title", PubDate = "1 Hours" });
            Assert.Equal("1 Hours", Phone.OnMain(() => small.FindByName<Label>("CardPubDate").Text));
        }
    }
}
