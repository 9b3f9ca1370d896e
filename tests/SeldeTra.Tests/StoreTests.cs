/*
 * Compares the links seeded into the store at launch with the nMAR edition's FeedSources: the
 * categories, the feed links of each category and the extra video channel links in the news
 * category.
 */
using System.Linq;
using SeldeTra.Models;
using Xunit;
using static SeldeTra.Models.RssDB;

namespace SeldeTra.Tests
{
    public class StoreTests
    {
        [Fact]
        public void The_store_is_seeded_with_six_categories_and_a_link_per_feed_of_the_edition()
        {
            Phone.Launch();
            var feeds = new FeedSources(nEnumAPP.nMAR);
            // Links under FeedRoot are left out because other tests add them through AddSource.
            var seeded = Phone.OnMain(() => myDb.Table<RssCategLinks>().ToList()
                .Where(link => !link.UrlLinks.StartsWith(Phone.FeedRoot)).ToList());

            Assert.Equal(6, Phone.OnMain(() => myDb.Table<RssCateg>().Count()));
            // For each of these five categories, the seeded links must equal that category's feed
            // list in the same order.
            foreach (var categ in new[] { nCategories.nInternational, nCategories.nSport, nCategories.nTechnologie, nCategories.nSante, nCategories.nEconomy })
                Assert.Equal(feeds.getListFeed(categ), seeded.Where(l => l.ID_Categ == categ).Select(l => l.UrlLinks));

            var news = seeded.Where(l => l.ID_Categ == nCategories.nNews).ToList();
            var channels = feeds.getListVideos();
            // The news category holds its own feeds plus one link per video channel.
            Assert.Equal(feeds.getListFeed(nCategories.nNews).Count + channels.Count, news.Count);
            var hespress = news.Single(l => l.UrlLinks == "https://www.hespress.com/feed");
            Assert.Equal("hespress", hespress.RssSource);
            var channel = news.Single(l => l.RssSource == "Hespress");
            // The channel link is YTlinkChannel formatted with that channel's value from
            // getListVideos.
            Assert.Equal(string.Format(YTlinkChannel, channels["Hespress"]), channel.UrlLinks);
        }
    }
}
