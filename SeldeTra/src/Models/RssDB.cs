/*
 * Keeps the app's news in a local SQLite database and refreshes it from web feeds. InitParamsAPP
 * sets the feed set and language from the package name, and InitDBTables should run after it,
 * because _InitData builds the feed links from vAPPPays. Refreshes go from fnLoadLinks or
 * fnLoadONELinks to _fnRefreshRssTitles. That method hands YouTube and Google News URLs to their
 * own parsers and parses other RSS itself; each path replaces one link's stored items and records
 * a refresh date on the link row. All state is static and shared through myDb and public fields,
 * and many methods swallow their exceptions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.ServiceModel.Syndication;
using System.Threading.Tasks;
using System.Timers;
using System.Xml;
using System.Xml.Linq;
using SeldeTra.Notifications;
using SQLite;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SeldeTra.Models
{
    /// <summary>
    /// Has no instance members; everything is reached through the type, and the nested enums give
    /// the keys stored in rows and in preferences.
    /// </summary>
    public class RssDB
    {
        /// <summary>
        /// nAr is 0, so vAPPLang reads as nAr until InitParamsAPP assigns it.
        /// </summary>
        public enum nEnumLANG { nAr=0,nFr=1,nEs=2,nEn=3 };
        /// <summary>
        /// One shared connection, null until InitDBTables runs; the query methods below use it
        /// without a null check.
        /// </summary>
        public static SQLiteConnection myDb;
        public static bool bADS_Loaded = false;
        public static nEnumAPP vAPPPays;
        public static nEnumLANG vAPPLang;
        public static bool bIntermediarAds = false;
        public static int iIntermediarAdsSTEPS = 9;

        /// <summary>
        /// Matches the exact package name. A name not listed leaves vAPPPays and vAPPLang at their
        /// current values, which are the enum defaults if nothing has set them yet.
        /// </summary>
        public static void InitParamsAPP()
        {
            string vAppName = AppInfo.PackageName;
            switch (vAppName)
            {
                case "com.akhbar.APP_INFO_MAG":
                    RssDB.vAPPPays = nEnumAPP.nMAR;
                    RssDB.vAPPLang = RssDB.nEnumLANG.nAr;
                    break;
                case "com.akhbar.APP_INFO_EGY":
                    RssDB.vAPPPays = nEnumAPP.nEGY;
                    RssDB.vAPPLang = RssDB.nEnumLANG.nAr;
                    break;
                case "com.akhbar.APP_INFO_SAR":
                    RssDB.vAPPPays = nEnumAPP.nSAR;
                    RssDB.vAPPLang = RssDB.nEnumLANG.nAr;
                    break;
                case "com.akhbar.APP_INFO_ALG":
                    RssDB.vAPPPays = nEnumAPP.nALG;
                    RssDB.vAPPLang = RssDB.nEnumLANG.nAr;
                    break;
                case "com.akhbar.APP_INFO_TUN":
                    RssDB.vAPPPays = nEnumAPP.nTUN;
                    RssDB.vAPPLang = RssDB.nEnumLANG.nAr;
                    break;

                case "com.akhbar.APP_INFO_FRA":
                    RssDB.vAPPPays = nEnumAPP.nFRA;
                    RssDB.vAPPLang = RssDB.nEnumLANG.nFr;
                    break;

                case "com.akhbar.APP_INFO_BLG":
                    RssDB.vAPPPays = nEnumAPP.nBLG;
                    RssDB.vAPPLang = RssDB.nEnumLANG.nFr;
                    break;

                case "com.akhbar.APP_INFO_CAN":
                    RssDB.vAPPPays = nEnumAPP.nCAN;
                    RssDB.vAPPLang = RssDB.nEnumLANG.nEn;
                    break;
                case "com.akhbar.APP_INFO_UKI":
                    RssDB.vAPPPays = nEnumAPP.nUKI;
                    RssDB.vAPPLang = RssDB.nEnumLANG.nEn;
                    break;
            }
        }
        /// <summary>
        /// The null check makes repeat calls return at once, so the tables are created and seeded
        /// only on the first call in a process. Seeding reads vAPPPays, so InitParamsAPP has to run
        /// first for the right feed set to be written.
        /// </summary>
        public static void InitDBTables()
        {
            if (myDb != null) return;

            // The file lives in the app data directory; a different file name opens a different
            // database, which is then created and seeded from scratch.
            myDb = new SQLiteConnection(System.IO.Path.Combine(FileSystem.AppDataDirectory, "DbRssV22.db3"));
            _CreateTables();
            _InitData();
        }
        /// <summary>
        /// Schedules one local notification for about an hour ahead. For example, at 14:37:52 the
        /// formatted time is "15:37", and the schedule parsed from it has no seconds.
        /// </summary>
        public static void InitNotifications()
        {
            try
            {
                // The reminder is set one hour from now and truncated to the minute; the date and
                // the time both come from the shifted clock.
                DateTime vNextHour = DateTime.Now.AddHours(1);
                string CurentDate = vNextHour.Date.Month.ToString("00") + "-" + vNextHour.Date.Day.ToString("00") + "-" + vNextHour.Date.Year.ToString();
                string hours = vNextHour.ToString("HH:mm");
                string sSchedule = CurentDate + " " + hours;
                // The invariant culture and this exact format match the string built above, so the
                // parse does not depend on the device's locale. The same string is also passed as
                // the notification's second argument.
                DateTime vSchedule = DateTime.ParseExact(sSchedule, "MM-dd-yyyy HH:mm", System.Globalization.CultureInfo.InvariantCulture);

                if (!string.IsNullOrEmpty(sSchedule))
                {
                    // Cancelling id 0 before scheduling id 0 keeps a single pending reminder
                    // however often this runs. If the service is not registered, the failure ends
                    // in the empty catch and nothing is scheduled.
                    DependencyService.Get<SeldeTra.Notifications.ILocalNotificationService>().Cancel(0);
                    DependencyService.Get<SeldeTra.Notifications.ILocalNotificationService>().LocalNotification("Local Notification", sSchedule, 0, vSchedule);
                }
            }
            catch { }
        }
        /// <summary>
        /// sqlite-net's CreateTable creates a missing table and keeps an existing one with its
        /// rows, so this is harmless on every start.
        /// </summary>
        public static void _CreateTables()
        {
            myDb.CreateTable<RssCateg>();
            myDb.CreateTable<RssCategLinks>();
            myDb.CreateTable<RssItemsTitles>();
            myDb.CreateTable<RssItemsTitlesFavorites>();
        }
        /// <summary>
        /// Categories and links are checked separately. Each table is seeded only when it is empty,
        /// unless ForceData is true, in which case both are wiped and rewritten.
        /// </summary>
        public static void _InitData(bool ForceData = false)
        {
            // Only these six categories get feed links; the other nCategories values are never
            // given links here.
            nCategories[] vTBL_Categ = new nCategories[] {nCategories.nNews, nCategories.nInternational, nCategories.nSport,
                nCategories.nTechnologie, nCategories.nSante, nCategories.nEconomy };
            var vResultRssCateg = myDb.Table<RssCateg>().ToList();
            if ((ForceData == true) || (vResultRssCateg.Count <= 0))
            {
                myDb.DeleteAll<RssCateg>();
                // Each row holds the title in three languages plus an icon file name.
                RssCateg vRssCateg1 = new RssCateg() { ID_Categ = nCategories.nNews, TitleAR = "الرئيسية", TitleFR = "Actualités", TitleEN = "Breaking", Icon = "news.png" };
                RssCateg vRssCateg2 = new RssCateg() { ID_Categ = nCategories.nInternational, TitleAR = "أخبار دولية", TitleFR = "International", TitleEN = "International", Icon = "international.png" };
                RssCateg vRssCateg3 = new RssCateg() { ID_Categ = nCategories.nSport, TitleAR = "رياضة", TitleFR = "Sports", TitleEN = "Sport", Icon = "sport.png" };
                RssCateg vRssCateg4 = new RssCateg() { ID_Categ = nCategories.nTechnologie, TitleAR = "تكنولوجيا", TitleFR = "Technologie", TitleEN = "Technology", Icon = "technology.png" };
                RssCateg vRssCateg5 = new RssCateg() { ID_Categ = nCategories.nSante, TitleAR = "صحة", TitleFR = "Santé", TitleEN = "Health", Icon = "sante.png" };
                RssCateg vRssCateg6 = new RssCateg() { ID_Categ = nCategories.nEconomy, TitleAR = "اقتصاد", TitleFR = "Economie", TitleEN = "Economy", Icon = "economy.png" };

                myDb.Insert(vRssCateg1);
                myDb.Insert(vRssCateg2);
                myDb.Insert(vRssCateg3);
                myDb.Insert(vRssCateg4);
                myDb.Insert(vRssCateg5);
                myDb.Insert(vRssCateg6);
            }

            var vResultRssCategLinks = myDb.Table<RssCategLinks>().ToList();
            if ((ForceData == true) || (vResultRssCategLinks.Count <= 0))
            {
                myDb.DeleteAll<RssCategLinks>();
                FeedSources vFeedSources = new FeedSources(SeldeTra.Models.RssDB.vAPPPays);

                for (int i = 0; i < vTBL_Categ.Length; i++)
                {
                    nCategories vCateg = vTBL_Categ[i];
                    // The list comes from FeedSources for the current vAPPPays, so changing
                    // vAPPPays after seeding has no effect without a reseed.
                    List<string> lstFeeds = vFeedSources.getListFeed(vCateg);
                    for (int j = 0; j < lstFeeds.Count; j++)
                    {
                        string itemFeed = lstFeeds[j];
                        // A malformed URL throws here with no catch. Seeding stops there, and the
                        // links already inserted stay in the table.
                        Uri myUri = new Uri(itemFeed);
                        string sourcename = myUri.Host;
                        sourcename = sourcename.Replace("www.", "");
                        sourcename = sourcename.Replace(".com", "");
                        sourcename = sourcename.Replace(".ma", "");
                        sourcename = sourcename.Replace(".org", "");
                        sourcename = sourcename.Replace(".net", "");
                        sourcename = sourcename.Replace(".fr", "");
                        sourcename = sourcename.Replace(".uk", "");
                        sourcename = sourcename.Replace(".ca", "");
                        sourcename = sourcename.Replace(".be", "");

                        RssCategLinks vRssCategLinks = new RssCategLinks(vCateg, itemFeed, sourcename, true);
                        myDb.Insert(vRssCategLinks);
                    }
                    // Only the news category also gets the YouTube channels. Each value fills the
                    // {0} in YTlinkChannel, and each key becomes the source name.
                    if (vCateg == nCategories.nNews)
                    {
                        Dictionary<string, string> dictVideos = vFeedSources.getListVideos();
                        foreach (var item in dictVideos)
                        {
                            string URLChannel = string.Format(RssDB.YTlinkChannel, item.Value);
                            RssCategLinks vRssCategLinks = new RssCategLinks(vCateg, URLChannel, item.Key, true);
                            myDb.Insert(vRssCategLinks);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A plain static flag. It is set and cleared here and also by _fnRefreshRssTitles.
        /// </summary>
        public static bool bIsBusy = false;
        public static int iInterstetialShowing = 1;
        public static bool NewRealeasShown = false;
        /// <summary>
        /// Returns at once when the flag is already set; otherwise it queues a refresh of the six
        /// categories on the thread pool and returns without waiting for it. Each fnLoadLinks call
        /// runs in full mode, so every enabled link is read with a cap of 15 items.
        /// </summary>
        public static void _RefreshingBackgroundRSS()
        {
            try
            {
                if (bIsBusy == true) return;
                bIsBusy = true;
                Task.Run(() =>
               {
                   RssDB.fnLoadLinks(nCategories.nSport, false);
                   RssDB.fnLoadLinks(nCategories.nInternational, false);
                   RssDB.fnLoadLinks(nCategories.nEconomy, false);
                   RssDB.fnLoadLinks(nCategories.nNews, false);
                   RssDB.fnLoadLinks(nCategories.nSante, false);
                   RssDB.fnLoadLinks(nCategories.nTechnologie, false);
                   bIsBusy = false;
               });
            }
            catch
            {
            }
            finally
            {
                bIsBusy = false;
            }
        }
        /// <summary>
        /// Reads both tables into memory and joins them there. It keeps items from enabled links
        /// published within the last five minutes and returns the newest one. Items whose date
        /// failed to parse hold DateTime.MinValue and never qualify.
        /// </summary>
        public static RssItemsTitles fnGetLastNewsNOTIFY()
        {
            try
            {
                var vrssTitles = myDb.Table<RssItemsTitles>().ToList();
                var vrssLinks = myDb.Table<RssCategLinks>().ToList();
                var sqlQuery = from title in vrssTitles
                               join links in vrssLinks on title.ID_Link equals links.ID_Link
                               where (links.Link_Enabled == true)
                                 && (title.PubDateTime >= DateTime.Now.AddMinutes(-5))
                               select new { title, links };

                // The newest item is taken. When no item is newer than five minutes, indexing the
                // empty list throws, and the catch turns that into a null result.
                return sqlQuery.OrderByDescending(b => b.title.PubDateTime).Select(b => b.title).Take(1).ToList()[0];
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// With quick loading, fnLoadLinks stops after the link at this index, so at most six links
        /// (indexes 0 to 5) are refreshed.
        /// </summary>
        public static int iLinkQuickLoading = 5;
        /// <summary>
        /// Item cap per plain RSS feed in quick mode; it replaces whatever cap the caller passed.
        /// </summary>
        public static int iMaxItemsQuick = 8;
        /// <summary>
        /// Used only when a caller passes -1 as the cap and quick mode is off.
        /// </summary>
        public static int iMaxItemsLoad = 10;
        /// <summary>
        /// The matching pair of caps for YouTube feeds: quick mode, and the value used when -1 is
        /// passed.
        /// </summary>
        public static int iYT_QuickMaxItems=2;
        public static int iYT_MaxItems = 5;
        /// <summary>
        /// Refreshes the single link with this id, whether or not it is enabled, under the category
        /// stored on its row. There is no network check here. The default cap is 30 items, or
        /// iMaxItemsQuick in quick mode for plain RSS.
        /// </summary>
        public static void fnLoadONELinks(int IdLink, bool bQuickLoading, int iMaxOneLink=30)
        {
            try
            {
                var vrssLinks = myDb.Table<RssCategLinks>().Where(rssLink => (rssLink.ID_Link == IdLink)).ToList();
                for (int i = 0; i < vrssLinks.Count(); i++)
                {
                    _fnRefreshRssTitles(vrssLinks[i].ID_Link, vrssLinks[i].UrlLinks, vrssLinks[i].ID_Categ, vrssLinks[i].RssSource, vrssLinks[i].LastDtRefresh, bQuickLoading, iMaxOneLink);
                }
            }
            catch
            {
            }
            finally
            {
                // Runs even after a failure. It removes items published at or before now minus
                // five days, which includes every item whose date failed to parse, since those
                // hold DateTime.MinValue.
                var vDeadLine = DateTime.Now.AddDays(-5);
                myDb.Execute("Delete from RssItemsTitles Where ( PubDateTime<=? )", vDeadLine);
            }
        }
        /// <summary>
        /// Does nothing without internet access. Otherwise it refreshes each enabled link of the
        /// category in table order with a cap of 15 items per link.
        /// </summary>
        public static void fnLoadLinks(nCategories ID_Categ = nCategories.nNews, bool bDelLastData = false, bool bQuickLoading = false)
        {
            if (Connectivity.NetworkAccess != NetworkAccess.Internet) return;

            var vrssLinks = myDb.Table<RssCategLinks>().Where(rssLink => (rssLink.ID_Categ == ID_Categ) && (rssLink.Link_Enabled == true)).ToList();
            for (int i = 0; i < vrssLinks.Count(); i++)
            {
                _fnRefreshRssTitles(vrssLinks[i].ID_Link, vrssLinks[i].UrlLinks, ID_Categ, vrssLinks[i].RssSource, vrssLinks[i].LastDtRefresh, bQuickLoading,15);
                // The check comes after the refresh. With iLinkQuickLoading at 5, the loop returns
                // once index 5 is done.
                if (bQuickLoading == true) if (i >= iLinkQuickLoading) return;
            }
        }

        public static async void ParseRSS1(string rssURL)
        {
            using (var client = new HttpClient())
            {
                try
                {
                    var content = await client.GetStringAsync(rssURL);
                }
                catch
                {
                }
            }
        }
        public static void ParseRSS2(string rssURL)
        {
            using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(rssURL))
            {
                SyndicationFeed feed = SyndicationFeed.Load(reader);
            }
        }
        /// <summary>
        /// Routes by URL prefix. Plain RSS is downloaded, skipped when its build date is unchanged,
        /// and otherwise its items for this link and category are replaced by up to the capped
        /// number of new ones. The new build date is then stored on the link row.
        /// </summary>
        private static void _fnRefreshRssTitles(int ID_Link, string rssURL, nCategories ID_Categ, string RssSource, DateTime LastDtRefresh, bool bQuickLoading=false, int iMaxItems=15)
        {
            try
            {
                RssDB.bIsBusy = true;

                // This prefix is YTlinkChannel without its {0}, so the channel links written by
                // _InitData come here.
                if (rssURL.StartsWith("https://www.youtube.com/feeds/videos.xml?channel_id="))
                {
                    _fnRefreshYoutube(ID_Link, rssURL, ID_Categ, RssSource, LastDtRefresh, bQuickLoading,iMaxItems);
                    return;
                }
                // Google News links ignore the passed category and LastDtRefresh.
                if (rssURL.StartsWith("https://news.google.com"))
                {
                    _fnRefrechGoogleNews(rssURL, ID_Link, iMaxItems);
                    return;
                }

                // This blocks on the download. A failed download yields null, and the refresh
                // stops here, leaving the existing items untouched.
                XmlDocument rssXmlDoc = GetXmlCOntent(rssURL).Result;
                if (rssXmlDoc == null) return;
                DateTime DtUpdate = fnGetChannelDtBuild(rssXmlDoc);
                // A channel with no parsable build date gives MinValue, so the equality skip never
                // applies to it and it is reloaded on every call.
                if ((LastDtRefresh == DtUpdate) && (DtUpdate != DateTime.MinValue)) return;
                // If anything throws after this delete, the link keeps only the items inserted so
                // far. LastDtRefresh is then not updated, so the next call reloads the feed.
                myDb.Execute("Delete from RssItemsTitles Where ( ID_Link=? and ID_Categ =? )", ID_Link, ID_Categ);

                // The path has no namespace and starts at a root named rss. A document with any
                // other root yields no items here, so the delete above leaves the link empty.
                XmlNodeList rssNodes = rssXmlDoc.SelectNodes("rss/channel/item");
                // The cap is iMaxItemsQuick in quick mode, iMaxItemsLoad when -1 is passed, and
                // otherwise the caller's value: 15 from fnLoadLinks, or 30 by default from
                // fnLoadONELinks.
                if (bQuickLoading)
                    iMaxItems = iMaxItemsQuick;
                else
                    if (iMaxItems == -1)
                    iMaxItems = iMaxItemsLoad;
                int i = 0;

                foreach (XmlNode rssNode in rssNodes)
                {
                    i = i + 1;
                    // The count rises before the check, so with a cap of 8 items 1 to 8 are read
                    // and the 9th breaks the loop. Items later skipped for lack of a title still
                    // use up a place.
                    if (i > iMaxItems) break;
                    RssItemsTitles rssItem = new RssItemsTitles();
                    rssItem.ID_Link = ID_Link;
                    rssItem.ID_Categ = ID_Categ;
                    rssItem.RssSource = RssSource;
                    rssItem.ImgHeight = 0;
                    rssItem.IsNotAdsItem = true;
                    rssItem.IsAdsItem = false;

                    // Child names are compared with their prefixes, such as "media:content". Later
                    // children overwrite earlier ones, so the last image-bearing element decides
                    // ImageUrl. content:encoded is appended after a space; with no description
                    // before it, the result is " " plus its text, because a null string
                    // concatenates as empty.
                    for (int j = 0; j < rssNode.ChildNodes.Count; j++)
                    {
                        XmlNode rssSubNode = rssNode.ChildNodes[j];
                        switch (rssSubNode.Name)
                        {
                            case "pubDate":
                                // An unparsable date becomes MinValue, and the relative text from
                                // fnToPeriode then shows a very large number of days.
                                DateTime P_PubDate = fnToDateTime(rssSubNode.InnerText);
                                rssItem.PubDate = fnToPeriode(P_PubDate);
                                rssItem.PubDateTime = P_PubDate;
                                break;
                            case "title":
                                rssItem.Title = rssSubNode.InnerText;
                                break;
                            case "link":
                                rssItem.Link = rssSubNode.InnerText;
                                break;
                            case "category":
                                rssItem.Category = rssSubNode.InnerText;
                                break;
                            case "description":
                                rssItem.Description = rssSubNode.InnerText;
                                break;
                            case "content:encoded":
                                rssItem.Description += " " + rssSubNode.InnerText;
                                break;
                            case "media:thumbnail":
                            case "media:content":
                                rssItem.ImageUrl = fnGetAttributes(rssSubNode, "url");
                                break;
                            case "enclosure":
                                rssItem.ImageUrl = fnGetAttributes(rssSubNode, "url");
                                break;
                            case "image":
                                rssItem.ImageUrl = fnGetChild_url(rssSubNode);
                                break;
                        }
                    }
                    if ((rssItem != null) && (rssItem.Title != null) && (rssItem.Title != ""))
                    {
                        if (rssItem.ImageUrl != null)
                        {
                            // Only items with an image get a height. It comes from the ImageSize
                            // preference, which defaults to "Small" and so gives 120; items
                            // without an image keep 0.
                            rssItem.ImgHeight = fnImgSizeToInt(fnGetParamStr(RssDB.nPrefrerences.ImageSize, "Small"));
                        }

                        myDb.Insert(rssItem);
                    }
                }
                // The stored date is compared with the channel's build date on the next refresh.
                myDb.Execute("Update RssCategLinks set LastDtRefresh= ? Where ( ID_Link = ? )", DtUpdate, ID_Link);
            }
            catch
            {
            }
            finally
            {
                RssDB.bIsBusy = false;
            }
        }
        
        /// <summary>
        /// Turns a publish time into relative text: 45 minutes gives "45 Min", 150 minutes gives "2
        /// Hours" (2.5 truncated), 30 hours gives "1 Days", and a future time gives "...". The text
        /// is in English whatever vAPPLang is. It is computed once at insert time, so the stored
        /// text does not change later.
        /// </summary>
        private static string fnToPeriode(System.DateTime pubDate)
        {
            var Diffdate = (DateTime.Now - pubDate);
            int minutes = (int)Diffdate.TotalMinutes;
            if (minutes < 0)
            {
                return "...";
            }
            else
            if (minutes < 60)
            {
                return (minutes).ToString() + " Min";
            }
            else
            {
                var h = (int)Diffdate.TotalHours;
                if (h < 24)
                {
                    return (h).ToString() + " Hours";
                }

                int Jours = (int)Diffdate.TotalDays;
                return (Jours).ToString() + " Days";
            }
        }
        
        /// <summary>
        /// Returns null when the download fails, returns null, or the text is not well-formed XML.
        /// A null XmlResolver stops LoadXml from fetching external DTDs or entities.
        /// </summary>
        private static async Task<XmlDocument> GetXmlCOntent(string rssURL)
        {
            try
            {
                XmlDocument rssXmlDoc = new XmlDocument();
                rssXmlDoc.XmlResolver = null;
                string contents=null;
                using (var client = new HttpClient())
                {
                    try
                    {
                        // ConfigureAwait(false) lets the continuation run without the caller's
                        // synchronization context. This matters because callers block on .Result.
                        contents = await client.GetStringAsync(rssURL).ConfigureAwait(false);
                        if (contents == null) return null;
                    }
                    catch
                    {
                        return null;
                    }
                }
                rssXmlDoc.LoadXml(contents);
                return rssXmlDoc;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// The channel id is placed into {0}. The part before it is the prefix that
        /// _fnRefreshRssTitles and fnGetChannelTitle test to route YouTube links.
        /// </summary>
        public static string YTlinkChannel= "https://www.youtube.com/feeds/videos.xml?channel_id={0}";
        /// <summary>
        /// The cap is iYT_QuickMaxItems in quick mode, iYT_MaxItems when -1 is passed, and
        /// otherwise the caller's value, 15 from fnLoadLinks. The feed is read as Atom with
        /// media:group children.
        /// </summary>
        private static void _fnRefreshYoutube(int ID_Link, string rssURL, nCategories ID_Categ, string RssSource, DateTime LastDtRefresh, bool bQuickLoading = false, int iMaxItems = 5)
        {
            try
            {
                if (bQuickLoading)
                    iMaxItems = RssDB.iYT_QuickMaxItems;
                else if (iMaxItems == -1)
                    iMaxItems = RssDB.iYT_MaxItems;

                XNamespace xmlns = "http://www.w3.org/2005/Atom";
                XNamespace media = "http://search.yahoo.com/mrss/";
                Uri url = new Uri(rssURL);

                // The document is downloaded here, when the query is built, which comes before the
                // delete. The field reads run later, in ToList. An entry without media:group,
                // media:content or media:thumbnail throws there, after the delete, so the link is
                // left with no items.
                var query = from entry in XDocument.Load(url.AbsoluteUri).Root.Elements(xmlns + "entry")
                            let grp = entry.Element(media + "group")
                            select new
                            {
                                published= (string)entry.Element(xmlns + "published"),
                                title = (string)grp.Element(media + "title"),
                                description = (string)grp.Element(media + "description"),
                                content = (string)grp.Element(media + "content").Attribute("url"),
                                ImageUrl = (string)grp.Element(media + "thumbnail").Attribute("url")
                            };
                // YouTube feeds have no build-date check, so every call that downloads the feed
                // deletes and reloads the channel's items; a failed download keeps them.
                myDb.Execute("Delete from RssItemsTitles Where ( ID_Link=? and ID_Categ =? )", ID_Link, ID_Categ);
                int i = 0;
                DateTime DtUpdate = System.DateTime.MinValue;
                bool bFirst = true;
                foreach (var item in query.Take(iMaxItems).ToList())
                {
                    i = i + 1;
                    if (i > iMaxItems) break;

                    RssItemsTitles rssItem = new RssItemsTitles();
                    rssItem.Category = "Youtube";
                    rssItem.ID_Link = ID_Link;
                    rssItem.ID_Categ = ID_Categ;
                    rssItem.RssSource = RssSource;
                    rssItem.ImgHeight = 0;
                    rssItem.IsNotAdsItem = true;
                    rssItem.IsAdsItem = false;

                    rssItem.Title = item.title;
                    rssItem.Description = item.description;
                    rssItem.ImageUrl = item.ImageUrl;
                    rssItem.Link = item.content;
                    DateTime P_PubDate = fnToDateTime(item.published);
                    rssItem.PubDate = fnToPeriode(P_PubDate);
                    rssItem.PubDateTime = P_PubDate;
                    // The first entry in feed order supplies DtUpdate, which is stored as
                    // LastDtRefresh. The YouTube path never compares against it.
                    if (bFirst == true) { DtUpdate = P_PubDate; bFirst = false; }
                    if (rssItem != null)
                    {
                        if (rssItem.ImageUrl != null)
                        {
                            rssItem.ImgHeight = fnImgSizeToInt(fnGetParamStr(RssDB.nPrefrerences.ImageSize, "Small"));
                        }
                        myDb.Insert(rssItem);
                    }
                }
                myDb.Execute("Update RssCategLinks set LastDtRefresh= ? Where ( ID_Link = ? )", DtUpdate, ID_Link);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Reads the feed synchronously from the URL. Items are capped at iMaxItems, whose value
        /// comes from the caller, since quick mode is not applied here. The rss and channel
        /// elements are found by scanning child nodes. If either is missing, a null reference is
        /// thrown after the delete, and the catch leaves the link empty.
        /// </summary>
        private static void _fnRefrechGoogleNews(string UrlGoogleNews, int ID_Link, int iMaxItems = 10)
        {
            try
            {
                XmlDocument xmlMyDocument = new XmlDocument();
                xmlMyDocument.XmlResolver = null;
                XmlNode nodeRss = null;
                XmlNode nodeChanel = null;
                XmlNode nodeItem = null;

                XmlTextReader objXml = new XmlTextReader(UrlGoogleNews);
                // With a null resolver, the reader does not fetch external DTDs or entities while
                // loading.
                objXml.XmlResolver = null;

                xmlMyDocument.Load(objXml);
                objXml.Close();

                // The delete here is by link only, in every category, and the items below are
                // always stored under nNews. A failed download throws above and keeps them.
                myDb.Execute("Delete from RssItemsTitles Where ( ID_Link=?  )", ID_Link);

                for (int i = 0; i < xmlMyDocument.ChildNodes.Count; i++)
                {
                    if (xmlMyDocument.ChildNodes[i].Name == "rss")
                        nodeRss = xmlMyDocument.ChildNodes[i];
                }
                for (int i = 0; i < nodeRss.ChildNodes.Count; i++)
                {
                    if (nodeRss.ChildNodes[i].Name == "channel")
                        nodeChanel = nodeRss.ChildNodes[i];
                }
                // These values are declared outside the item loop. An item that lacks one of these
                // elements keeps the previous item's value for it.
                string RssDetailTitle = null;
                string RssDetailDescription = null;
                string Rsslink = null;
                string RsspubDate = null;
                string RssSourceName = null;
                int i1 = 0;

                DateTime DtUpdate = System.DateTime.MinValue;
                bool bFirst = true;

                for (int i = 0; i < nodeChanel.ChildNodes.Count; i++)
                {
                    // Non-item children are skipped before counting, so i1 counts items only.
                    if (nodeChanel.ChildNodes[i].Name != "item") continue;

                    i1 = i1 + 1;
                    if (i1 > iMaxItems) break;

                    if (nodeChanel.ChildNodes[i].Name == "item")
                    {
                        nodeItem = nodeChanel.ChildNodes[i];
                        for (int i2 = 0; i2 < nodeItem.ChildNodes.Count; i2++)
                        {
                            if (nodeItem.ChildNodes[i2].Name == "title")
                                RssDetailTitle = nodeItem.ChildNodes[i2].InnerText;
                            if (nodeItem.ChildNodes[i2].Name == "description")
                                RssDetailDescription = nodeItem.ChildNodes[i2].InnerText;
                            if (nodeItem.ChildNodes[i2].Name == "pubDate")
                                RsspubDate = nodeItem.ChildNodes[i2].InnerText;
                            if (nodeItem.ChildNodes[i2].Name == "link")
                                Rsslink = nodeItem.ChildNodes[i2].InnerText;
                            if (nodeItem.ChildNodes[i2].Name == "source")
                                RssSourceName = nodeItem.ChildNodes[i2].InnerText;
                        }
                    }
                    RssItemsTitles rssItem = new RssItemsTitles();
                    rssItem.Category = "Google";
                    rssItem.ID_Link = ID_Link;
                    // Every Google item is filed under nNews, whatever category the link has.
                    rssItem.ID_Categ = nCategories.nNews;
                    rssItem.RssSource = RssSourceName;
                    rssItem.ImgHeight = 0;
                    rssItem.IsNotAdsItem = true;
                    rssItem.IsAdsItem = false;
                    rssItem.Title = RssDetailTitle;
                    rssItem.Description = RssDetailDescription;
                    rssItem.Link = Rsslink;
                    DateTime P_PubDate = fnToDateTime(RsspubDate);
                    rssItem.PubDate = fnToPeriode(P_PubDate);
                    rssItem.PubDateTime = P_PubDate;
                    if (bFirst == true) { DtUpdate=P_PubDate; bFirst = false; }
                    myDb.Insert(rssItem);
                }
                myDb.Execute("Update RssCategLinks set LastDtRefresh= ? Where ( ID_Link = ? )", DtUpdate, ID_Link);
                return;
            }
            catch (Exception)
            {
                return;
            }
        }
        /// <summary>
        /// Returns null when the node has no attributes. If the named attribute is missing, the
        /// indexer gives null, reading Value throws, and the catch also returns null.
        /// </summary>
        private static string fnGetAttributes(XmlNode vNode, string sNodeAttribute)
        {
            try
            {
                if (vNode.Attributes.Count > 0)
                {
                    return vNode.Attributes[sNodeAttribute].Value;
                }
                return null;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Returns the text of the first child named "url", or null when there is none.
        /// </summary>
        private static string fnGetChild_url(XmlNode vNode)
        {
            try
            {
                if (vNode.HasChildNodes == true)
                {
                    for (int i = 0; i < vNode.ChildNodes.Count; i++)
                    {
                        XmlNode rssChildSubNode = vNode.ChildNodes[i];
                        switch (rssChildSubNode.Name)
                        {
                            case "url":
                                return rssChildSubNode.InnerText;
                        }
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Replaces the link's items with the first 10 items read through GetFeed. The first link
        /// is taken as the article and the second, if any, as the image, with height 240; otherwise
        /// the height stays 5. PubDate holds the date's ToString text rather than relative text,
        /// and PubDateTime is not set. A failing item is skipped alone; a null feed throws after
        /// the delete.
        /// </summary>
        private static void _fnRefreshRssTitlesSyndicationFeed(int ID_Link, string rssURL, nCategories ID_Categ, string RssSource, DateTime LastDtRefresh)
        {
            try
            {
                myDb.Execute("Delete from RssItemsTitles Where ( ID_Link=? and ID_Categ =? )", ID_Link, ID_Categ);
                List<SyndicationItem> lstSyndicationItem = GetFeed(rssURL).Items.Take(10).ToList();
                for (int i = 0; i < lstSyndicationItem.Count; i++)
                {
                    try
                    {
                        RssItemsTitles rssItem = new RssItemsTitles();
                        SyndicationItem vSyndicationItem = lstSyndicationItem[i];
                        rssItem.ID_Link = ID_Link;
                        rssItem.ID_Categ = ID_Categ;
                        rssItem.RssSource = RssSource;
                        rssItem.ImgHeight = 5;
                        rssItem.Title = vSyndicationItem.Title.Text;
                        rssItem.Description = vSyndicationItem.Summary.Text;
                        rssItem.PubDate = vSyndicationItem.PublishDate.DateTime.ToString();

                        if (vSyndicationItem.Links.Count > 0)
                        {
                            rssItem.Link = vSyndicationItem.Links[0].Uri.AbsoluteUri;
                        }
                        if (vSyndicationItem.Links.Count > 1)
                        {
                            rssItem.ImageUrl = vSyndicationItem.Links[1].Uri.AbsoluteUri;
                            rssItem.ImgHeight = 240;
                        }
                        if (rssItem != null)
                            myDb.Insert(rssItem);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Reads only RSS 2.0, through Rss20FeedFormatter, loading synchronously from the URI. Null
        /// or empty gives null, and a document that is not RSS 2.0 makes ReadFrom throw to the
        /// caller.
        /// </summary>
        public static SyndicationFeed GetFeed(string uri)
        {
            if (!String.IsNullOrEmpty(uri))
            {
                Rss20FeedFormatter formatter = new Rss20FeedFormatter();
                using (XmlReader reader = XmlReader.Create(uri))
                    formatter.ReadFrom(reader);
                return formatter.Feed;
            }
            return null;
        }
        /// <summary>
        /// Fills title, description and language from the channel's children and measures the time
        /// spent downloading and parsing in refTimeLoading. It returns false on any failure,
        /// including a failed download, because the null document throws at the node lookup.
        /// </summary>
        public static bool fnGetChannelTitle(string rssURL, ref TimeSpan refTimeLoading, ref string refTitle, ref string refDesc, ref string ImgUrl,ref string refLang)
        {
            try
            {
                if (rssURL.StartsWith("https://www.youtube.com/feeds/videos.xml?channel_id="))
                {
                    return _fnGetChannelTitleYoutube(rssURL,ref refTimeLoading, ref refTitle, ref refDesc, ref ImgUrl,ref refLang);
                }
                

                DateTime DtStart = DateTime.Now;

                XmlDocument rssXmlDoc = GetXmlCOntent(rssURL).Result;
                XmlNodeList rssNodes = rssXmlDoc.SelectNodes("rss/channel").Item(0).ChildNodes;

                for (int i = 0; i < rssNodes.Count; i++)
                {
                    XmlNode rssSubNode = rssNodes[i];
                    switch (rssSubNode.Name)
                    {
                        case "title":
                            refTitle = rssSubNode.InnerText;
                            break;
                        case "description":
                            refDesc = rssSubNode.InnerText;
                            break;
                        case "language":
                            refLang = rssSubNode.InnerText;
                            break;
                    }
                }

                DateTime DtEnd = DateTime.Now;
                refTimeLoading = DtEnd.Subtract(DtStart);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Only the feed's Atom title is read, and it is copied into both title and description;
        /// refLang is not set. Returns true only when the title element exists.
        /// </summary>
        public static bool _fnGetChannelTitleYoutube(string rssURL, ref TimeSpan refTimeLoading, ref string refTitle, ref string refDesc, ref string ImgUrl,ref string refLang)
        {
            try
            {
                DateTime DtStart = DateTime.Now;

                XNamespace xmlns = "http://www.w3.org/2005/Atom";
                XNamespace media = "http://search.yahoo.com/mrss/";
                Uri url = new Uri(rssURL);
                var xml = XDocument.Load(url.AbsoluteUri);
                string vTitle = (string)xml.Root.Element(xmlns + "title");

                refTitle = vTitle;
                refDesc = vTitle;

                DateTime DtEnd = DateTime.Now;
                refTimeLoading = DtEnd.Subtract(DtStart);
                return (vTitle!=null);
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Returns the first lastBuildDate or pubDate child of the channel in document order,
        /// whichever comes first. Returns MinValue when there is neither, when there is no channel,
        /// or when the date does not parse.
        /// </summary>
        public static DateTime fnGetChannelDtBuild(XmlDocument rssXmlDoc)
        {
            try
            {
                XmlNodeList rssNodes = rssXmlDoc.SelectNodes("rss/channel").Item(0).ChildNodes;

                for (int i = 0; i < rssNodes.Count; i++)
                {
                    XmlNode rssSubNode = rssNodes[i];
                    switch (rssSubNode.Name)
                    {
                        case "lastBuildDate":
                            return fnToDateTime(rssNodes[i].InnerText);
                        case "pubDate":
                            return fnToDateTime(rssNodes[i].InnerText);
                    }
                }
                return System.DateTime.MinValue;
            }
            catch
            {
                return System.DateTime.MinValue;
            }
        }
        /// <summary>
        /// Convert.ToDateTime parses with the current culture and turns a string with a time-zone
        /// offset into local time. A null string gives MinValue, and so does any string that fails
        /// to parse, through the catch.
        /// </summary>
        public static DateTime fnToDateTime(string pubDate)
        {
            try
            {
                return System.Convert.ToDateTime(pubDate);
            }
            catch
            {
                return DateTime.MinValue;
            }
        }
        /// <summary>
        /// Copies the listed fields into a new favourites row. No check for an existing favourite
        /// is made here.
        /// </summary>
        public static void AddToFavorites(RssItemsTitles vRssItemViewModel)
        {
            RssItemsTitlesFavorites vRssItemsTitlesFavorites = new RssItemsTitlesFavorites
            {
                ID_Link = vRssItemViewModel.ID_Link,
                ID_Categ = vRssItemViewModel.ID_Categ,
                Category = vRssItemViewModel.Category,
                Title = vRssItemViewModel.Title,
                Description = vRssItemViewModel.Description,
                RssSource = vRssItemViewModel.RssSource,
                Link = vRssItemViewModel.Link,
                PubDate = vRssItemViewModel.PubDate,
                ImageUrl = vRssItemViewModel.ImageUrl,
                ImgHeight = vRssItemViewModel.ImgHeight
            };
            myDb.Insert(vRssItemsTitlesFavorites);
        }

        /// <summary>
        /// These numbers are stored in ID_Categ on link and item rows, so renumbering members would
        /// mismatch existing rows. Only the first six are seeded with links.
        /// </summary>
        public enum nCategories
        {
            nNews = 1,
            nInternational = 2,
            nSport = 3,
            nTechnologie = 4,
            nSante = 5,
            nEconomy = 6,
            nAbout = 7,
            nParams = 8,
            nSources = 9,
            nFavoris = 10,
            nShare = 11
        }
        /// <summary>
        /// Each member's name, through ToString, is its key in Preferences, so renaming a member
        /// reads a different key and loses the value stored under the old one.
        /// </summary>
        public enum nPrefrerences
        {
            ImageSize,
            TextSize,
            TextFont,
            MenuFont,
            ColorMode,
            Notification,
            AutoLoad,
            CheckedVersion,
            LocalNotification,
            DescriptionTextSize
        }
        /// <summary>
        /// The member names match the strings accepted by fnImgSizeToInt and fnTextSizeToInt.
        /// </summary>
        public enum nSize
        {
            XXSmall,
            XSmall,
            Small,
            Medium,
            Large,
            XLarge,
            XXLarge
        }
        /// <summary>
        /// Bool settings are stored under the enum name. On read, a missing key gives false, and
        /// any exception also gives false.
        /// </summary>
        public static void fnSetParamBool(RssDB.nPrefrerences nParam, bool bValue)
        {
            Preferences.Set(nParam.ToString(), bValue);
        }
        public static bool fnGetParamBool(RssDB.nPrefrerences nParam)
        {
            try
            {
                return Preferences.Get(nParam.ToString(), false);
            }
            catch
            {
                return false;
            }
        }
        public static void fnSetParamInt(RssDB.nPrefrerences nParam, int iValue)
        {
            Preferences.Set(nParam.ToString(), iValue);
        }
        /// <summary>
        /// Returns the stored int, or iDefautValue when the key is missing or the read throws.
        /// </summary>
        public static int fnGetParamInt(RssDB.nPrefrerences nParam, int iDefautValue = 0)
        {
            try
            {
                return Preferences.Get(nParam.ToString(), iDefautValue);
            }
            catch
            {
                return iDefautValue;
            }
        }

        public static void fnSetParamStr(RssDB.nPrefrerences nParam, string sValue)
        {
            Preferences.Set(nParam.ToString(), sValue);
        }
        /// <summary>
        /// The default "Small" is what the image-height lookups rely on when no size has been
        /// saved.
        /// </summary>
        public static string fnGetParamStr(RssDB.nPrefrerences nParam, string sDefautValue = "Small")
        {
            try
            {
                return Preferences.Get(nParam.ToString(), sDefautValue);
            }
            catch
            {
                return sDefautValue;
            }
        }
        /// <summary>
        /// Maps size names to pixel heights from 50 to 300. A null or unknown name gives 200, while
        /// calling with no argument uses "Medium" and gives 160.
        /// </summary>
        internal static int fnImgSizeToInt(string ImgSize = "Medium")
        {
            switch (ImgSize)
            {
                case "XXSmall":
                    return 50;
                case "XSmall":
                    return 80;
                case "Small":
                    return 120;
                case "Medium":
                    return 160;
                case "Large":
                    return 200;
                case "XLarge":
                    return 240;
                case "XXLarge":
                    return 300;
            }
            return 200;
        }
        /// <summary>
        /// Maps the same size names to text sizes from 8 to 30. An unknown or null name gives 18,
        /// the same as "Medium".
        /// </summary>
        internal static int fnTextSizeToInt(string TextSize = "Medium")
        {
            switch (TextSize)
            {
                case "XXSmall":
                    return 8;
                case "XSmall":
                    return 11;
                case "Small":
                    return 14;
                case "Medium":
                    return 18;
                case "Large":
                    return 23;
                case "XLarge":
                    return 26;
                case "XXLarge":
                    return 30;
            }
            return 18;
        }
    }
}
