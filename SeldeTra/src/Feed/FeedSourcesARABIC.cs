/*
 * Supplies fixed RSS addresses for each news category of the Arabic editions, one method per
 * category, plus an empty video list. Each call builds a new list, so a caller may change what it
 * gets without affecting later calls.
 */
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
            // No videos: callers get an empty, non-null dictionary rather than null.
            return new Dictionary<string, string>();
        }

        public List<string> getListFeedNEWS()
        {
            // Two sources for news and two for international; every other category here has one.
            List<string> feedssLinks = new List<string> {
             "https://www.aljazeera.net/rss",
             "https://arabic.rt.com/rss/"
            };
            return feedssLinks;
        }

        public List<string> getListFeedINTER()
        {
            List<string> feedssLinks = new List<string> {
             "https://feeds.bbci.co.uk/arabic/rss.xml",
             "https://www.france24.com/ar/rss"
            };
            return feedssLinks;
        }

        public List<string> getListFeedECO()
        {
            List<string> feedssLinks = new List<string> {
             "https://www.skynewsarabia.com/rss/business"
            };
            return feedssLinks;
        }

        public List<string> getListFeedSPORT()
        {
            List<string> feedssLinks = new List<string> {
             "https://www.kooora.com/rss.aspx"
            };
            return feedssLinks;
        }

        public List<string> getListFeedTECHNO()
        {
            List<string> feedssLinks = new List<string> {
             "https://www.aitnews.com/feed/"
            };
            return feedssLinks;
        }

        public List<string> getListFeedSANTE()
        {
            List<string> feedssLinks = new List<string> {
             "https://www.webteb.com/rss"
            };
            return feedssLinks;
        }
    }
}
