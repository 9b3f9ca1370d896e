using System.Collections.Generic;
using SeldeTra.Models;

namespace SeldeTra.Feed
{
    /// <summary>
    /// Shared pan-Arab feeds, the base of the Arabic editions and the list of the Arabic editions
    /// without a class of their own. No shared channels.
    /// </summary>
    class FeedSourcesARABIC : IFeedSources
    {
        public Dictionary<string, string> getListVideos()
        {
            return new Dictionary<string, string>();
        }

        public List<string> getListFeedNEWS()
        {
            return new List<string> {
             "https://www.aljazeera.net/rss",
             "https://arabic.rt.com/rss/"
            };
        }

        public List<string> getListFeedINTER()
        {
            return new List<string> {
             "https://feeds.bbci.co.uk/arabic/rss.xml",
             "https://www.france24.com/ar/rss"
            };
        }

        public List<string> getListFeedECO()
        {
            return new List<string> {
             "https://www.skynewsarabia.com/rss/business"
            };
        }

        public List<string> getListFeedSPORT()
        {
            return new List<string> {
             "https://www.kooora.com/rss.aspx"
            };
        }

        public List<string> getListFeedTECHNO()
        {
            return new List<string> {
             "https://www.aitnews.com/feed/"
            };
        }

        public List<string> getListFeedSANTE()
        {
            return new List<string> {
             "https://www.webteb.com/rss"
            };
        }
    }
}
