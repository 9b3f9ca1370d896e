/*
 * Builds the Saudi edition's sources by putting edition-specific URLs ahead of the inherited
 * FeedSourcesARABIC lists. The methods hide the base methods with new, and the class re-implements
 * IFeedSources, so interface calls reach these members. Videos and international add no entries of
 * their own.
 */
using System.Collections.Generic;
using SeldeTra.Models;

namespace SeldeTra.Feed
{
    class FeedSourcesSAR : FeedSourcesARABIC, IFeedSources
    {
        /// <summary>
        /// The edition has no channels of its own, so the result holds only the base entries,
        /// copied into a new dictionary. Changing the returned dictionary leaves the base's
        /// collection untouched.
        /// </summary>
        public new Dictionary<string, string> getListVideos()
        {
            Dictionary<string, string> list = new Dictionary<string, string>();

            foreach (var item in base.getListVideos())
            {
                // A duplicate key coming from the base would throw here.
                list.Add(item.Key, item.Value);
            }
            return list;
        }

        /// <summary>
        /// News: six edition URLs come first, then the base news list. A URL present in both is
        /// kept twice.
        /// </summary>
        public new List<string> getListFeedNEWS()
        {
            List<string> feedssLinks = new List<string> {
             "https://www.okaz.com.sa/rssFeed/0",
             "https://www.alriyadh.com/section.main.xml",
             "https://www.alyaum.com/rssFeed/1",
             "https://www.alwatan.com.sa/rssFeed/2",
             "https://aawsat.com/feed",
             "https://albiladdaily.com/feed/"
            };

            feedssLinks.AddRange(base.getListFeedNEWS());
            return feedssLinks;
        }

        /// <summary>
        /// Economy: four edition URLs, then the base list. The query strings are part of the URLs
        /// and are passed on as written.
        /// </summary>
        public new List<string> getListFeedECO()
        {
            List<string> feedssLinks = new List<string> {
             "https://www.okaz.com.sa/rssFeed/4",
             "https://www.alriyadh.com/section.econ.xml",
             "https://www.al-jazirah.com/rss/ec.xml?utm_source=rss-jazirah&utm_medium=rss&utm_campaign=rss",
             "https://www.aleqt.com/feed/rss_section/aswaq"
            };

            feedssLinks.AddRange(base.getListFeedECO());
            return feedssLinks;
        }

        /// <summary>
        /// Sport: five edition URLs, then the base sport list.
        /// </summary>
        public new List<string> getListFeedSPORT()
        {
            List<string> feedssLinks = new List<string> {
             "https://www.okaz.com.sa/rssFeed/3",
             "https://www.alriyadh.com/section.sport.xml",
             "https://www.al-jazirah.com/rss/sp.xml?utm_source=rss-jazirah&utm_medium=rss&utm_campaign=rss",
             "https://www.alwatan.com.sa/rssFeed/3",
             "https://www.aleqt.com/feed/rss_section/sport"

            };

            feedssLinks.AddRange(base.getListFeedSPORT());

            return feedssLinks;
        }

        /// <summary>
        /// Passes the base international list through unchanged.
        /// </summary>
        public new List<string> getListFeedINTER()
        {
            return base.getListFeedINTER();
        }

        public new List<string> getListFeedTECHNO()
        {
            List<string> feedssLinks = new List<string> { };
            feedssLinks.AddRange(base.getListFeedTECHNO());
            return base.getListFeedTECHNO();
        }

        public new List<string> getListFeedSANTE()
        {
            List<string> feedssLinks = new List<string> {""};

            feedssLinks.AddRange(base.getListFeedSANTE());

            return base.getListFeedSANTE();
        }

       
    }
}
