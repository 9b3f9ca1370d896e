/*
 * Sets the contract each edition implements: a name-to-identifier map of video channels, and one
 * URL list for each news category.
 */
using System.Collections.Generic;

namespace SeldeTra.Models
{
    interface IFeedSources
    {
        Dictionary<string, string> getListVideos();
        List<string> getListFeedNEWS();
        List<string> getListFeedINTER();
        List<string> getListFeedECO();
        List<string> getListFeedSPORT();
        List<string> getListFeedTECHNO();
        List<string> getListFeedSANTE();
    }
}
