/*
 * Provides this edition's feed addresses per topic, plus a small map from display name to id for
 * videos, through IFeedSources. Each method stands alone: it allocates a new collection, fills it
 * from literals and returns it. There are no fields, base class or shared state, so calls can come
 * in any order, and a change a caller makes to one result does not carry into later calls. Topic
 * lists keep their written order. The news list is by far the largest, with thirty-two URLs.
 */
using System.Collections.Generic;
using SeldeTra.Models;

namespace SeldeTra.Feed
{
    /// <summary>
    /// Standalone edition, not derived from the Arabic base. Lists are returned exactly as written.
    /// </summary>
    class FeedSourcesUKI : IFeedSources
    {
        /// <summary>
        /// Keys are display names and values are channel ids. Only three entries, and no merge
        /// happens.
        /// </summary>
        public Dictionary<string, string> getListVideos()
        {
            Dictionary<string, string> list = new Dictionary<string, string>();
            // Dictionary.Add throws ArgumentException on a repeated key, so any added entry needs
            // a display name that is not already used here.
            list.Add("RoyalStatSoc", "UC83oOOF9lg-g1XMT_UK1tUw");
            list.Add("Reuters", "UChqUTb7kYRX8-EiaN3XFrSQ");
            list.Add("Al Jazeera English", "UCNye-wNBqNL5ZzHSJj3l8Bg");

            // The default string comparer is used, so a lookup by display name is ordinal and
            // case-sensitive.
            return list;
        }

        /// <summary>
        /// All thirty-two news URLs come from one initializer and are returned unchanged. A
        /// duplicate URL would appear twice, because List keeps repeats.
        /// </summary>
        public List<string> getListFeedNEWS()
        {
            List<string> feedssLinks = new List<string> {
            "https://www.telegraph.co.uk/rss.xml",
            "https://www.mirror.co.uk/?service=rss",
            "http://www.independent.co.uk/rss",
            "https://www.thesun.co.uk/feed/",
            "https://www.dailymail.co.uk/home/index.rss",
            "https://www.huffingtonpost.co.uk/feeds/index.xml",
            "http://feeds.bbci.co.uk/news/uk/rss.xml",
            "https://www.independent.ie/rss/",
            "https://www.manchestereveningnews.co.uk/?service=rss",
            "https://theconversation.com/uk/articles.atom",
            "https://www.dailyrecord.co.uk/news/?service=rss",
            "https://www.wired.co.uk/feed/rss",
            "https://www.birminghammail.co.uk/?service=rss",
            "https://www.pinknews.co.uk/feed/",
            "https://www.heraldscotland.com/news/rss/",
            "https://www.theargus.co.uk/news/rss/",
            "https://www.theweek.co.uk/feed/all",
            "https://www.yorkpress.co.uk/news/rss/",
            "https://www.thenorthernecho.co.uk/news/rss/",
            "https://www.theboltonnews.co.uk/news/rss/",
            "https://www.deadlinenews.co.uk/feed/",
            "https://www.grimsbytelegraph.co.uk/news/?service=rss",
            "https://www.thepoke.co.uk/feed/",
            "https://www.belfastlive.co.uk/?service=rss",
            "https://www.glasgowtimes.co.uk/news/rss/",
            "https://www.cambridge-news.co.uk/?service=rss",
            "https://www.necn.com/?rss=y",
            "https://www.positive.news/feed/",
            "https://www.politics.co.uk/feed/",
            "https://www.standard.co.uk/rss",
            "https://www.thescottishsun.co.uk/feed/",
            "https://www.dailyecho.co.uk/news/rss/"
            };
            return feedssLinks;
        }

        /// <summary>
        /// Economy holds four URLs. Like every topic method here, it makes a new List per call
        /// rather than sharing one.
        /// </summary>
        public List<string> getListFeedECO()
        {
            List<string> feedssLinks = new List<string> {
            "https://www.business-live.co.uk/?service=rss",
            "https://www.ft.com/global-economy?format=rss",
            "http://blogs.berkeley.edu/category/economics/feed/",
            "https://thediplomat.com/topics/economy/feed/"
            };
            return feedssLinks;
        }

        /// <summary>
        /// There are eleven sport feeds. Order is kept, so the first URL written is element 0 for
        /// the caller.
        /// </summary>
        public List<string> getListFeedSPORT()
        {
            List<string> feedssLinks = new List<string> {
            "https://www.skysports.com/rss/12040",
            "https://www.mirror.co.uk/sport/?service=rss",
            "https://www.standard.co.uk/sport/rss",
            "http://www.independent.co.uk/sport/rss",
            "https://worldinsport.com/feed/",
            "https://thesporting.blog/blog?format=RSS",
            "https://www.sportsnewsireland.com/feed/",
            "http://www.boxingnewsonline.net/feed/",
            "https://www.newschainonline.com/rss",
            "https://digitalsport.co/feed",
            "https://www.theguardian.com/sport/blog/rss"
            };
            return feedssLinks;
        }

        /// <summary>
        /// Holds this edition's international feeds. Nothing is appended after them.
        /// </summary>
        public List<string> getListFeedINTER()
        {
            List<string> feedssLinks = new List<string> {
            "https://www.walesonline.co.uk/?service=rss",
            "https://www.belfasttelegraph.co.uk/rss/",
            "http://feeds.feedburner.com/daily-express-news-showbiz",
            "https://xml.euobserver.com/rss.xml",
            "https://www.eureporter.co/feed/",
            "https://www.news.co.uk/feed/",
            "https://www.politico.eu/feed/",
            "https://www.neweurope.eu/feed/",
            "https://rss.nytimes.com/services/xml/rss/nyt/HomePage.xml"
            };
            // Nine international URLs are returned.
            return feedssLinks;
        }

        /// <summary>
        /// Seven technology feeds, built fresh on each call.
        /// </summary>
        public List<string> getListFeedTECHNO()
        {
            List<string> feedssLinks = new List<string> {
            "https://www.theregister.com/headlines.atom",
            "https://www.siliconrepublic.com/feed/",
            "https://www.computerworld.com/uk/index.rss",
            "https://www.everestgrp.com/feed/",
            "https://techround.co.uk/feed",
            "https://www.developer-tech.com/feed/",
            "https://blog.techygeekshome.info/feed/"
            };
            return feedssLinks;
        }

        /// <summary>
        /// Health has the fewest entries, with two URLs. Like every topic list in this edition, it
        /// is never empty or null.
        /// </summary>
        public List<string> getListFeedSANTE()
        {
            List<string> feedssLinks = new List<string> {
            "https://healthcaredesignmagazine.com/feed/",
            "https://medcitynews.com/feed/"
            };
            return feedssLinks;
        }
    }
} 
