/*
 * One stored feed address row, tied to a category, a source name and an on/off switch.
 */
using System;
using SQLite;

namespace SeldeTra.Models
{
    /// <summary>
    /// One feed address of a category.
    /// </summary>
    public class RssCategLinks
    {
        /// <summary>
        /// SQLite-net builds the rows it reads from the table through this parameterless
        /// constructor.
        /// </summary>
        public RssCategLinks()
        {
        }

        /// <summary>
        /// ID_Link stays 0 so the insert assigns it, and LastDtRefresh stays at DateTime.MinValue.
        /// </summary>
        public RssCategLinks(RssDB.nCategories vCateg, string vUrlLinks, string vRssSource, bool bEnabled)
        {
            ID_Categ = vCateg;
            UrlLinks = vUrlLinks;
            RssSource = vRssSource;
            Link_Enabled = bEnabled;
        }

        [PrimaryKey, AutoIncrement]
        public int ID_Link { get; set; }
        public RssDB.nCategories ID_Categ { get; set; }
        public string UrlLinks { get; set; }
        public string RssSource { get; set; }
        public bool Link_Enabled { get; set; }
        public DateTime LastDtRefresh { get; set; }
    }
}
