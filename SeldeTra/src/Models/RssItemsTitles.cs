using System;
using SQLite;

namespace SeldeTra.Models
{
    /// <summary>
    /// One article read from a feed link.
    /// </summary>
    public class RssItemsTitles
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public int ID_Link { get; set; }
        public RssDB.nCategories ID_Categ { get; set; }
        public string Category { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string RssSource { get; set; }
        public string Link { get; set; }
        public string PubDate { get; set; }
        public DateTime PubDateTime { get; set; }
        public string ImageUrl { get; set; }
        public int ImgHeight { get; set; }
        public bool IsAdsItem { get; set; }
        public bool IsNotAdsItem { get; set; }
    }

    /// <summary>
    /// A saved copy of an article, kept in a table of its own.
    /// </summary>
    public class RssItemsTitlesFavorites : RssItemsTitles
    {
    }
}
