/*
 * Builds the Tunisian edition's sources by putting its own entries ahead of the inherited
 * FeedSourcesARABIC lists for each category. Members hide the base ones with new, and because
 * IFeedSources is re-implemented, interface calls land here. Sport and international contribute
 * nothing extra.
 */
using System.Collections.Generic;
using SeldeTra.Models;

namespace SeldeTra.Feed
{
    class FeedSourcesTUN : FeedSourcesARABIC, IFeedSources
    {
        /// <summary>
        /// Five edition channels keyed by display name, then the base channels. A name that is also
        /// in the base makes Add throw.
        /// </summary>
        public new Dictionary<string, string> getListVideos()
        {
            Dictionary<string, string> list = new Dictionary<string, string>();
            list.Add("Presidence-TN", "UC8s9LDjCognV70Lo0gq3Krg");
            list.Add("Radio-IFM", "UCvPW0VhnTcxYjWIxCvMlw2Q");
            list.Add("AL-Watania", "UCdvWVsmQBROkgcGzVep73oA");
            list.Add("Radio-Nationale", "UCQrAmwTk8pqzgC6XrUas3SA");
            list.Add("Zitouna-tv", "UCruhKc73GretC8MZASMaobA");

            foreach (var item in base.getListVideos())
            {
                list.Add(item.Key, item.Value);
            }
            return list;
        }

        /// <summary>
        /// News: seven edition URLs first, then the base news list.
        /// </summary>
        public new List<string> getListFeedNEWS()
        {
            List<string> feedssLinks = new List<string> {
             "https://www.alchourouk.com/rss",
              "https://www.nessma.tv/ar/rss/news/32",
             "https://www.nessma.tv/ar/rss/news/25",
             "https://www.elhiwarettounsi.com/ar/rss",
             "https://tunisie-telegraph.com/feed",
             "https://journalistesfaxien.tn/feed/",
             "http://www.tunisien.tn/feed"
            };

            feedssLinks.AddRange(base.getListFeedNEWS());

            return feedssLinks;
        }


        /// <summary>
        /// Economy: two edition URLs, then the base economy list.
        /// </summary>
        public new List<string> getListFeedECO()
        {
            List<string> feedssLinks = new List<string> {
             "https://www.leconomistemaghrebin.com/feed/",
             "https://www.nessma.tv/ar/rss/news/24"
            };
            feedssLinks.AddRange(base.getListFeedECO());

            return feedssLinks;
        }


        public new List<string> getListFeedSPORT()
        {
            // The edition list is empty, so the result has the same contents as the base sport
            // list, but in a new List instance.
            List<string> feedssLinks = new List<string> {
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


        /// <summary>
        /// The edition's health feed, then the base list.
        /// </summary>
        public new List<string> getListFeedSANTE()
        {
            List<string> feedssLinks = new List<string> {
               "https://www.nessma.tv/ar/rss/news/43"
             };

            feedssLinks.AddRange(base.getListFeedSANTE());

            return feedssLinks;
        }

    }
}
