/*
 * Builds the Moroccan edition's sources by putting its own entries first and then appending
 * whatever the inherited FeedSourcesARABIC method returns for the same category. Each method hides
 * the base one with new instead of overriding it. Because the class lists IFeedSources again,
 * calls made through that interface reach these versions. Calls made through a FeedSourcesARABIC
 * reference reach the base versions. Every call builds a fresh collection, so callers may change
 * the result without affecting later calls.
 */
using System.Collections.Generic;
using SeldeTra.Models;

namespace SeldeTra.Feed
{
    class FeedSourcesMAR : FeedSourcesARABIC, IFeedSources
    {
        /// <summary>
        /// Returns display names mapped to channel identifier strings, the edition's own entries
        /// first and the inherited ones after them.
        /// </summary>
        public new Dictionary<string, string> getListVideos()
        {
            // The names are keys, so each must be unique: Dictionary.Add throws ArgumentException
            // on a repeated key.
            Dictionary<string, string> list = new Dictionary<string, string>();
            list.Add("Alyaoum24", "UCPzevQHoZvT3jEfvOXEValw");
            list.Add("Hesport", "UC7FGo_bQUVxVxVsiHAQxSOQ");
            list.Add("Hespress", "UCvyivffb2WwNKonKiLwVAEQ");
            list.Add("Al3omk", "UC67nmHAaEmYiLHjQQm1SXdw");
            list.Add("Medi-1", "UCfXlL8avQjg74WbRyksr9bQ");
            list.Add("Madar 21 مدار", "UCAtDSTJxS8ECR-Fo3cujV6Q");
            list.Add("alaoual الأول", "UCTEhK5tnXU1LDJekYcyd_8g");
            list.Add("هوية بريس", "UCSe5jomgbdEuMHhXhLdsXJA");
            list.Add("Arryadia TV", "UCRN5ho3UGhUi7ZCBe2G2f2w");
            list.Add("Pjd Tv", "UCsu9S-wWyGHOinFmrWud8PQ");
            list.Add("إستفد", "UCkFYKn7RditA-BnWCTxJvMg");
            list.Add("Al Aoula TV", "UCuSyI3P8JZOD1nPa_pqjutg");
            list.Add("Parlement_ma", "UCLmLW2hwH-kk9w8QrdX8uAA");

            // Merging the base entries uses Add rather than the indexer. If the base returns a
            // name already added above, for example "Hespress", the loop throws instead of
            // overwriting it.
            foreach (var item in base.getListVideos())
            {
                list.Add(item.Key, item.Value);
            }
            return list;
        }


        /// <summary>
        /// News feed URLs for this edition, followed by the base list.
        /// </summary>
        public new List<string> getListFeedNEWS()
        {
            List<string> feedssLinks = new List<string> {
            "http://www.mapexpress.ma/ar/feed/",
            "https://ar.le360.ma/rss/",
            "https://badil.info/feed/",
            "https://madar21.com/feed",
            "https://alaoual.com/feed",
            "https://www.yabiladi.ma/rss/",
            "https://www.hespress.com/feed",
            "https://www.febrayer.com/feed",
            "http://pjd.ma/actualites",
            "https://www.alousboue.ma/feed/",
            "https://ledesk.ma/arabia/feed/",
            "https://www.mapnews.ma/fr/actualites/politique/rss",
            "https://alyaoum24.com/feed",
            "https://al3omk.com/rss",
            "https://lakome2.com/feed/",
            "http://howiyapress.com/feed/",
            "https://ar.hibapress.com/feed",
            "https://rassd.ma/feed",
            "https://www.akhbarona.com/mobile/feed/index.rss"
           };

            // List allows duplicates, so a URL that is in both lists appears twice and would be
            // fetched twice by any caller that does not deduplicate.
            feedssLinks.AddRange(base.getListFeedNEWS());

            return feedssLinks;
        }


        /// <summary>
        /// Economy feeds: six edition URLs, then the base economy list.
        /// </summary>
        public new List<string> getListFeedECO()
        {
            List<string> feedssLinks = new List<string> {
             "https://www.mapnews.ma/fr/actualites/economie/rss",
             "https://www.lavieeco.com/actualite-maroc/feed/",
             "https://lematin.ma/feed-rss/economie.xml",
             "https://www.hcp.ma/xml/syndication.rss",
             "https://www.leconomiste.com/rss-leconomiste",
             "https://www.challenge.ma/feed/"
            };

            feedssLinks.AddRange(base.getListFeedECO());

            return feedssLinks;
        }


        /// <summary>
        /// Sport feeds: six edition URLs, then the base sport list.
        /// </summary>
        public new List<string> getListFeedSPORT()
        {
            List<string> feedssLinks = new List<string> {
             "https://feeds.feedburner.com/al-mountakhab",
             "https://www.hespress.com/sport/feed",
             "https://frmf.ma/feed/",
              "http://www.sport24info.ma/rss",
             "https://arabic.sport360.com/rss",
             "https://www.febrayer.com/category/sport/feed"
            };

            feedssLinks.AddRange(base.getListFeedSPORT());

            return feedssLinks;
        }

        /// <summary>
        /// This edition adds nothing to the international, technology or health categories, so
        /// these pass the base lists through unchanged. They still need to exist so that calls
        /// through IFeedSources resolve here.
        /// </summary>
        public new List<string> getListFeedINTER()
        {
            return base.getListFeedINTER();
        }

        public new List<string> getListFeedTECHNO()
        {
            return base.getListFeedTECHNO();

        }

        public new List<string> getListFeedSANTE()
        {
            return base.getListFeedSANTE();
        }
    }
}
