/*
 * Supplies a fixed set of feed addresses per topic for one edition, plus an empty video map,
 * through IFeedSources. Each method builds and returns a new collection on every call, and there
 * are no fields or shared state. So the methods can be called in any order, and a caller that
 * edits a returned list does not change what the next call returns. URLs come back in the order
 * written, and nothing here fetches or checks them.
 */
using System.Collections.Generic;
using SeldeTra.Models;

namespace SeldeTra.Feed
{
    /// <summary>
    /// Standalone edition with no shared base. Every topic list here is complete by itself.
    /// </summary>
    class FeedSourcesSUI : IFeedSources
    {
        /// <summary>
        /// Returns an empty dictionary, never null, so callers can enumerate it without a check.
        /// </summary>
        public Dictionary<string, string> getListVideos()
        {
            // A new instance is made per call, so any entries a caller adds stay in that caller's
            // copy alone.
            Dictionary<string, string> list = new Dictionary<string, string>();
            return list;
        }


        /// <summary>
        /// Four news feeds are returned, with nothing appended. A repeated URL would be kept twice,
        /// since List does not reject duplicates.
        /// </summary>
        public List<string> getListFeedNEWS()
        {
            List<string> feedssLinks = new List<string> {
             "https://partner-feeds.publishing.tamedia.ch/rss/24heures/ticker",
             "https://www.letemps.ch/taxonomy/term/46/feed",
             "https://www.ungeneva.org/en/news-media/press-releases-list/rss.xml",
             "https://partner-feeds.lematin.ch/rss/lematin/suisse"
            };

            return feedssLinks;
        }

        /// <summary>
        /// Economy has only two entries. The count is exactly what the collection initializer
        /// lists.
        /// </summary>
        public List<string> getListFeedECO()
        {
            List<string> feedssLinks = new List<string> {
             "https://partner-feeds.publishing.tamedia.ch/rss/24heures/economie",
             "https://www.letemps.ch/taxonomy/term/7/feed"
            };

            return feedssLinks;
        }

        /// <summary>
        /// Sport list for this edition. Order is kept as written.
        /// </summary>
        public List<string> getListFeedSPORT()
        {
            List<string> feedssLinks = new List<string> {
             "https://www.lesoir.be/rss2/42367/cible_principale",
             "https://partner-feeds.publishing.tamedia.ch/rss/24heures/sports",
             "https://www.letemps.ch/taxonomy/term/4/feed"
            };

            return feedssLinks;
        }

        /// <summary>
        /// International feeds are filled here. The Arabic-derived editions pass this topic through
        /// from their base instead.
        /// </summary>
        public List<string> getListFeedINTER()
        {
            List<string> feedssLinks = new List<string> {
             "https://www.rfi.fr/fr/europe/rss",
             "https://www.lemonde.fr/rss/une.xml",
             "https://www.lemonde.fr/international/rss_full.xml",
             "https://www.lemonde.fr/videos/rss_full.xml"
            };

            return feedssLinks;
        }

        /// <summary>
        /// Technology is the longest list in this edition, with eleven URLs, and it is allocated
        /// anew on each call.
        /// </summary>
        public List<string> getListFeedTECHNO()
        {
            List<string> feedssLinks = new List<string> {
             "https://www.zdnet.fr/feeds/rss/actualites/informatique/",
             "https://www.bnf.fr/fr/actualites/rss",
             "https://www.lemondeinformatique.fr/flux-rss/thematique/le-monde-du-cloud-computing/rss.xml",
             "https://www.lemondeinformatique.fr/flux-rss/thematique/securite/rss.xml",
             "https://www.lemondeinformatique.fr/flux-rss/thematique/grh/rss.xml",
             "https://www.cnetfrance.fr/feeds/rss/",
             "https://www.cnetfrance.fr/feeds/rss/produits/",
             "https://www.cnetfrance.fr/feeds/rss/news/",
             "https://www.bfmtv.com/rss/tech/",
             "https://www.europe1.fr/rss/sciences.xml",
             "https://www.bfmtv.com/rss/culture/"

            };

            return feedssLinks;
        }

        /// <summary>
        /// Health feeds for this edition, with no base list appended.
        /// </summary>
        public List<string> getListFeedSANTE()
        {
            List<string> feedssLinks = new List<string> {
             "https://www.7sur7.be/sante/rss.xml",
             "https://www.europe1.fr/rss/sante.xml",
             "https://www.bfmtv.com/rss/sante/",
             "https://www.francetvinfo.fr/sante.rss",
             "https://www.santemagazine.fr/feeds/rss/actualites"

            };

            return feedssLinks;
        }

    }
}
