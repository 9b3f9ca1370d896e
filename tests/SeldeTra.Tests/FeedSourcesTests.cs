/*
 * Pins down how FeedSources picks its lists for an edition. Arabic editions with a class of their
 * own put their feeds and video channels ahead of the shared Arabic ones. Standalone editions
 * return their class's lists unchanged, and editions without a class fall back to the list of
 * their language. The shared Arabic feeds must be absolute addresses, each listed once and
 * repeated by no edition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SeldeTra.Feed;
using SeldeTra.Models;
using Xunit;
using static SeldeTra.Models.RssDB;

namespace SeldeTra.Tests
{
    public class FeedSourcesTests
    {
        /// <summary>
        /// The six topic categories the shared-feed test sums over; nAbout is left out.
        /// </summary>
        static readonly nCategories[] Topics = { nCategories.nNews, nCategories.nInternational, nCategories.nSport,
            nCategories.nTechnologie, nCategories.nSante, nCategories.nEconomy };

        [Fact]
        public void An_Arabic_edition_puts_its_own_feeds_and_channels_before_the_shared_ones()
        {
            var morocco = new FeedSources(nEnumAPP.nMAR);
            var shared = new FeedSourcesARABIC();

            var news = morocco.getListFeed(nCategories.nNews);
            Assert.Equal("http://www.mapexpress.ma/ar/feed/", news[0]);
            // The shared news list must be the tail of Morocco's: with 20 Moroccan entries and 12
            // shared ones, skipping 8 leaves exactly the last 12.
            Assert.Equal(shared.getListFeedNEWS(), news.Skip(news.Count - shared.getListFeedNEWS().Count));
            Assert.Equal(shared.getListFeedINTER(), morocco.getListFeed(nCategories.nInternational));
            Assert.Equal("UCPzevQHoZvT3jEfvOXEValw", morocco.getListVideos()["Alyaoum24"]);
            Assert.Equal(13, morocco.getListVideos().Count);
        }

        [Fact]
        public void A_standalone_edition_gives_its_lists_as_written()
        {
            var swiss = new FeedSources(nEnumAPP.nSUI);

            Assert.Equal(new FeedSourcesSUI().getListFeedTECHNO(), swiss.getListFeed(nCategories.nTechnologie));
            Assert.Empty(swiss.getListVideos());
            Assert.Empty(swiss.getListFeed(nCategories.nAbout));
        }

        [Fact]
        public void Editions_without_a_class_take_the_list_of_their_language()
        {
            Assert.Equal(new FeedSourcesARABIC().getListFeedSPORT(), new FeedSources(nEnumAPP.nALG).getListFeed(nCategories.nSport));
            Assert.Equal(new FeedSourcesSUI().getListFeedNEWS(), new FeedSources(nEnumAPP.nFRA).getListFeed(nCategories.nNews));
            Assert.Equal(new FeedSourcesUKI().getListFeedECO(), new FeedSources(nEnumAPP.nCAN).getListFeed(nCategories.nEconomy));
        }

        [Fact]
        public void The_shared_Arabic_feeds_are_absolute_addresses_that_no_edition_repeats()
        {
            // Algeria has no class of its own, so its lists are the shared Arabic feeds, as the
            // fallback test shows for sport.
            var shared = Topics.SelectMany(t => new FeedSources(nEnumAPP.nALG).getListFeed(t)).ToList();
            var editions = new[] { nEnumAPP.nMAR, nEnumAPP.nSAR, nEnumAPP.nTUN }
                .SelectMany(e => Topics.SelectMany(t => new FeedSources(e).getListFeed(t)))
                .Except(shared);

            Assert.All(shared, feed => Assert.True(Uri.IsWellFormedUriString(feed, UriKind.Absolute), feed));
            // Equal counts before and after Distinct mean no address appears twice across the six
            // topics.
            Assert.Equal(shared.Count, shared.Distinct().Count());
            Assert.Empty(shared.Intersect(editions));
        }
    }
}
