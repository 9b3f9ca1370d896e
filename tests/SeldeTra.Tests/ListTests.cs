/*
 * End-to-end tests of the article lists, sources, favorites and settings, driven through the Phone
 * harness. Tests serve feeds of their own under Phone.FeedRoot, add them as sources, and then read
 * what the list, carousel and one-source pages show. Taps and most page reads go through
 * Phone.OnMain, and Phone.WaitUntil polls until loading is over. RefreshedNews reopens the News
 * tab and refreshes it, and TitlesOf narrows a list's rows to one link's titles in their shown
 * order.
 */
using System;
using System.Linq;
using SeldeTra.Models;
using SeldeTra.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace SeldeTra.Tests
{
    public class ListTests
    {
        /// <summary>
        /// The News list, refreshed with its toolbar button once its first load is over (two loads
        /// at once would store the items twice), then loaded again.
        /// </summary>
        static RssListe RefreshedNews(Func<RssListe, bool> loaded)
        {
            // The casts fail unless the menu entry opens a TabbedPage whose current page is an
            // RssListe.
            var tabs = (TabbedPage)Phone.TapMenu("الرئيسية");
            var news = (RssListe)Phone.OnMain(() => tabs.CurrentPage);
            Phone.WaitUntil(() => news.FindByName<ProgressBar>("myProgressBar").IsVisible == false);
            Phone.Click(news, "تحديث");
            // The caller's predicate is also required, so the wait ends only once the expected
            // rows are there, not merely when the bar hides.
            Phone.WaitUntil(() => news.FindByName<ProgressBar>("myProgressBar").IsVisible == false && loaded(news));
            return news;
        }

        /// <summary>
        /// Rows of every other link in the list are dropped; the order the list shows is kept.
        /// </summary>
        static string[] TitlesOf(RssListe list, RssCategLinks link) =>
            Phone.Items(list.FindByName<ListView>("listView")).Where(t => t.ID_Link == link.ID_Link).Select(t => t.Title).ToArray();

        [Fact]
        public void A_category_list_shows_its_links_items_newest_first_within_its_window_and_refresh_replaces_them()
        {
            Phone.Launch();
            // Ages count back from now: 5 hours, 20 minutes and 3 days. Only two rows are awaited
            // below, so the 3-day item must fall outside the list's window.
            Phone.ServeFeed("news", "News feed",
                ("Middle news", TimeSpan.FromHours(5)), ("Newest news", TimeSpan.FromMinutes(20)), ("Old news", TimeSpan.FromDays(3)));
            // The newest item carries an image, as nearly every item of a real feed does.
            string image = Phone.FeedRoot + "news/rain.jpg";
            // Inserts a media:content element right after the newest item's title, giving that
            // item the image address.
            Phone.Feeds["news"] = Phone.Feeds["news"].Replace("<title>Newest news</title>", $"<title>Newest news</title><media:content url=\"{image}\"/>");
            var link = Phone.AddSource(Phone.FeedRoot + "news");
            // Only the first enabled links load while the list is empty, so the seeded ones are switched off.
            var tab = Phone.SourcesTab(link);
            foreach (var seeded in Phone.OnMain(() => Phone.Links(tab)).Where(l => !l.UrlLinks.StartsWith(Phone.FeedRoot)))
                Phone.SetEnabled(tab, seeded, false);

            // Two rows for this link means the 3-day item was left out.
            var news = RefreshedNews(list => TitlesOf(list, link).Length == 2);
            Assert.Equal(new[] { "Newest news", "Middle news" }, TitlesOf(news, link));
            var dates = Phone.Items(news.FindByName<ListView>("listView")).Select(t => t.PubDateTime).ToList();
            // The whole list, not only this link's rows, must be sorted newest first.
            Assert.Equal(dates.OrderByDescending(d => d), dates);

            var rows = news.FindByName<ListView>("listView");
            // The row index is looked up by title, because the item's position depends on the
            // sort.
            Phone.OnMain(() => rows.NotifyRowTapped(Phone.Items(rows).FindIndex(t => t.Title == "Newest news"), null));
            Phone.WaitUntil(() => Phone.Top is RssDescription);
            // Single fails unless the description card holds exactly one Image.
            var picture = Phone.OnMain(() => Phone.Top.FindByName<CardView.CardView>("cardViewDESC").Descendants().OfType<Image>().Single().Source);
            Assert.Equal(image, Assert.IsType<UriImageSource>(picture).Uri.AbsoluteUri);
            Phone.Back();

            // The feed now has one new item under the same name; after the refresh only that item
            // may show, so the link's earlier rows are replaced, not kept beside it.
            Phone.ServeFeed("news", "News feed", ("Replacing news", TimeSpan.FromMinutes(10)));
            news = RefreshedNews(list => TitlesOf(list, link).Length == 1);
            Assert.Equal(new[] { "Replacing news" }, TitlesOf(news, link));

            // The category's carousel reloads the category's links, not a single one.
            Phone.ServeFeed("news", "News feed", ("Carousel news", TimeSpan.FromMinutes(5)));
            // The carousel is built but never pushed, so the wait below expects it to load its
            // items on creation.
            var carousel = Phone.OnMain(() => new RssListCarousel("News", RssDB.nCategories.nNews));
            Phone.WaitUntil(() => Phone.Items(carousel.FindByName<CarouselView>("myCarousel")).Any(t => t.Title == "Carousel news"));
        }

        [Fact]
        public void A_switched_off_source_is_left_out_of_the_lists()
        {
            Phone.Launch();
            // ServeFeed returns the feed's address, which AddSource registers as a source.
            var link = Phone.AddSource(Phone.ServeFeed("switched", "Switched feed", ("Switched news", TimeSpan.FromHours(1))));
            // Opening the source first stores its item, so the empty list below shows that a
            // disabled link is skipped even when it has stored items.
            Phone.OpenSource(link);
            var tab = Phone.SourcesTab(link);
            Phone.SetEnabled(tab, link, false);

            // The predicate is always true, so this waits only for the progress bar to hide.
            Assert.Empty(TitlesOf(RefreshedNews(list => true), link));

            Phone.SetEnabled(tab, link, true);
            // Switching the link back on must bring its stored item back after one refresh.
            Assert.Equal(new[] { "Switched news" }, TitlesOf(RefreshedNews(list => TitlesOf(list, link).Length > 0), link));
        }

        [Fact]
        public void The_pages_of_one_source_show_its_items()
        {
            Phone.Launch();
            var address = Phone.ServeFeed("source", "Source feed", ("Source news", TimeSpan.FromHours(2)), ("Earlier source news", TimeSpan.FromHours(3)));
            var link = Phone.AddSource(address);

            var carousel = Phone.OpenSource(link);
            Assert.Equal(new[] { "Source news", "Earlier source news" }, Phone.Items(carousel.FindByName<CarouselView>("myCarousel")).Select(t => t.Title));
            Phone.Back();

            // The page is built on the main thread from the link's id and address, then pushed;
            // the wait ends once it has set an ItemsSource.
            var oneLink = Phone.OnMain(() => new RssListeOneLink(link.ID_Link, address));
            Phone.Push(oneLink);
            Phone.WaitUntil(() => oneLink.FindByName<ListView>("listView").ItemsSource != null);
            // The page title is expected to come from the feed's own title.
            Assert.Equal("Source feed", oneLink.Title);
            Assert.Equal(new[] { "Source news", "Earlier source news" }, Phone.Items(oneLink.FindByName<ListView>("listView")).Select(t => t.Title));
            Phone.Back();

            // The load-more list for News must include this source's item, since AddSource files
            // new sources under News, as the adding test checks.
            var loadMore = Phone.OnMain(() => new RssListLoadMore("More", RssDB.nCategories.nNews));
            Phone.Push(loadMore);
            Phone.WaitUntil(() => Phone.Items(loadMore.FindByName<ListView>("mylistview")).Any(t => t.Title == "Source news"));
            Phone.Back();
        }

        [Fact]
        public void A_source_that_cannot_be_read_keeps_its_stored_items()
        {
            Phone.Launch();
            var link = Phone.AddSource(Phone.ServeFeed("gone", "Gone feed", ("Kept news", TimeSpan.FromHours(1))));
            Phone.OpenSource(link);
            Phone.Back();

            // Removing the served feed leaves its address unreadable; the carousel must still show
            // the item stored when it was first opened.
            Phone.Feeds.TryRemove("gone", out _);
            var carousel = Phone.OpenSource(link);
            Assert.Equal(new[] { "Kept news" }, Phone.Items(carousel.FindByName<CarouselView>("myCarousel")).Select(t => t.Title));
            Phone.Back();

            // A video channel and a news search that can't be downloaded keep theirs too.
            var video = Phone.OnMain(() => RssDB.myDb.Table<RssCategLinks>().ToList().First(l => l.UrlLinks.StartsWith("https://www.youtube.com/feeds/")));
            // The search link is inserted straight into the database and deleted at the end, so it
            // stays out of the other tests.
            var search = new RssCategLinks(RssDB.nCategories.nNews, "https://news.google.com/rss/search?q=maroc", "Google News", false);
            Phone.OnMain(() => RssDB.myDb.Insert(search));
            foreach (var kept in new[] { video, search })
            {
                // One item dated an hour ago is stored directly for each link, with no download;
                // opening the source must then show that item alone.
                Phone.OnMain(() => RssDB.myDb.Insert(new RssItemsTitles { ID_Link = kept.ID_Link, ID_Categ = kept.ID_Categ, Title = "Kept " + kept.RssSource, PubDateTime = DateTime.Now.AddHours(-1) }));
                carousel = Phone.OpenSource(kept);
                Assert.Equal(new[] { "Kept " + kept.RssSource }, Phone.Items(carousel.FindByName<CarouselView>("myCarousel")).Select(t => t.Title));
                Phone.Back();
            }
            Phone.OnMain(() => RssDB.myDb.Delete(search));
        }

        [Fact]
        public void Adding_a_source_reads_its_title_stores_it_in_news_and_warns_of_a_bad_address()
        {
            Phone.Launch();
            var link = Phone.AddSource(Phone.ServeFeed("added", "Added feed", ("Added news", TimeSpan.FromHours(1))));
            Assert.Equal(RssDB.nCategories.nNews, link.ID_Categ);
            Assert.Equal("Added feed", link.RssSource);
            Assert.True(link.Link_Enabled);

            // The add page is opened modally from the main page and then taken as the top page.
            Phone.OnMain(() => Phone.Main.Navigation.PushModalAsync(new AddRss()));
            Phone.Settle();
            var addRss = (AddRss)Phone.Top;
            // Clicking while the address is still empty must raise no alert, so the alert count
            // stays as it was.
            int alerts = Phone.Alerts.Count;
            Phone.OnMain(() => addRss.FindByName<Button>("btnAddRSS").SendClicked());
            Phone.Settle();
            Assert.Equal(alerts, Phone.Alerts.Count);

            Phone.OnMain(() =>
            {
                // An address that FeedRoot does not serve must give the warning and leave the add
                // page open.
                addRss.FindByName<Entry>("dfRssUrl").Text = Phone.FeedRoot + "missing";
                addRss.FindByName<Button>("btnAddRSS").SendClicked();
            });
            Phone.Settle();
            Assert.Equal("Warning: FeedRss Invalid !", Phone.Alerts.Last());
            Assert.Same(addRss, Phone.Top);
            // The modal is popped here, because a failed add leaves it open.
            Phone.OnMain(() => Phone.Main.Navigation.PopModalAsync());
            Phone.Settle();
        }

        [Fact]
        public void An_article_added_to_favorites_shows_in_favorites_with_its_share_button()
        {
            Phone.Launch();
            var (carousel, article) = Phone.ServedArticle("favorite", "Favorite news");
            Phone.Click(Phone.OpenArticle(carousel, article), "favorite.png");
            Phone.Back();

            var favorites = (RssListeFAV)Phone.TapMenu("مفضلة");
            var saved = Phone.Items(favorites.FindByName<ListView>("listView")).Single(t => t.Title == "Favorite news");
            int mark = Phone.Mark();
            // InRow finds, in the row the template builds for the saved item, the button whose
            // image mentions share; the share stub then prints its title and the article link.
            Phone.OnMain(() => Phone.InRow<Button>(favorites.FindByName<ListView>("listView").ItemTemplate, saved, b => b.ImageSource.ToString().Contains("share")).SendClicked());
            Phone.Settle();
            Assert.Contains("[share] Share Web-Link: " + article.Link, Phone.PrintedSince(mark));
        }

        [Fact]
        public void The_settings_entry_opens_the_settings_whose_pickers_keep_their_choice()
        {
            Phone.Launch();
            var settings = (ParamsPage)Phone.TapMenu("إعدادات");
            // The choices are set on this page; a fresh ParamsPage built below must show them
            // again, so they are stored, not only held by this page.
            Phone.OnMain(() =>
            {
                settings.FindByName<Picker>("PickerTextSize").SelectedItem = "Large";
                settings.FindByName<Picker>("PickerImageSize").SelectedItem = "XSmall";
                settings.FindByName<Picker>("PickerFontName").SelectedItem = "Nunito";
                settings.FindByName<Picker>("themePicker1").SelectedItem = "Grey";
            });

            var reopened = Phone.OnMain(() => new ParamsPage());
            Assert.Equal("Large", Phone.OnMain(() => reopened.FindByName<Picker>("PickerTextSize").SelectedItem));
            Assert.Equal("XSmall", Phone.OnMain(() => reopened.FindByName<Picker>("PickerImageSize").SelectedItem));
            // The theme choice is stored as a string under ColorMode; reading it back as another
            // type would throw in the preferences stub.
            Assert.Equal("Grey", Preferences.Get("ColorMode", ""));
            var resources = Xamarin.Forms.Application.Current.Resources;
            // The font choice becomes a file#family resource string.
            Assert.Equal("Nunito.ttf#Nunito", Phone.OnMain(() => resources["FontTexte"]));
            // Choosing Large text is expected to put 23 in the SizeTexte resource.
            Assert.Equal(23, Phone.OnMain(() => resources["SizeTexte"]));
        }
    }
}
