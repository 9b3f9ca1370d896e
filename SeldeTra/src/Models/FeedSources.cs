/*
 * Picks the feed provider for an edition once, in the constructor, and then answers every request
 * through it: getListVideos passes straight through, and getListFeed turns a category value into
 * the matching provider call. The provider stays fixed for the object's life, so a change of
 * edition needs a new FeedSources.
 */
using System.Collections.Generic;
using SeldeTra.Feed;

namespace SeldeTra.Models
{
    /// <summary>
    /// The feed lists of one edition. Editions without a class of their own take the list of their
    /// language. Calls go through IFeedSources, so each edition's own methods are used.
    /// </summary>
    public class FeedSources
    {
        private readonly IFeedSources _feedSources;

        public FeedSources(nEnumAPP vAPPPays)
        {
            // Several editions share one provider: nSUI, nFRA and nBLG use FeedSourcesSUI, nUKI
            // and nCAN use FeedSourcesUKI, and any value not listed falls to FeedSourcesARABIC.
            switch (vAPPPays)
            {
                case nEnumAPP.nMAR:
                    _feedSources = new FeedSourcesMAR();
                    break;
                case nEnumAPP.nSAR:
                    _feedSources = new FeedSourcesSAR();
                    break;
                case nEnumAPP.nTUN:
                    _feedSources = new FeedSourcesTUN();
                    break;
                case nEnumAPP.nSUI:
                case nEnumAPP.nFRA:
                case nEnumAPP.nBLG:
                    _feedSources = new FeedSourcesSUI();
                    break;
                case nEnumAPP.nUKI:
                case nEnumAPP.nCAN:
                    _feedSources = new FeedSourcesUKI();
                    break;
                default:
                    _feedSources = new FeedSourcesARABIC();
                    break;
            }
        }

        public Dictionary<string, string> getListVideos()
        {
            return _feedSources.getListVideos();
        }

        public List<string> getListFeed(RssDB.nCategories vCateg)
        {
            switch (vCateg)
            {
                case RssDB.nCategories.nNews:
                    return _feedSources.getListFeedNEWS();
                case RssDB.nCategories.nInternational:
                    return _feedSources.getListFeedINTER();
                case RssDB.nCategories.nEconomy:
                    return _feedSources.getListFeedECO();
                case RssDB.nCategories.nSport:
                    return _feedSources.getListFeedSPORT();
                case RssDB.nCategories.nTechnologie:
                    return _feedSources.getListFeedTECHNO();
                case RssDB.nCategories.nSante:
                    return _feedSources.getListFeedSANTE();
                // A category with no case here gives an empty list, not null, so callers can loop
                // over the result without a check.
                default:
                    return new List<string>();
            }
        }
    }
}
