/*
 * Holds one RSS item's text fields plus display heights kept as strings, which start at defaults
 * and can only be reduced by fnFormatRssItem.
 */
namespace SeldeTra.Views
{
    public class RssItemViewModel
    {
        public RssItemViewModel()
        {
            ImageHeight = "200";
            TitleHeight = "80";
            ImageUrl = "";
        }
        /// <summary>
        /// Call after Title and ImageUrl are set: an empty image URL cuts ImageHeight from 200 to
        /// 5, and a title of 1 to 49 characters cuts TitleHeight from 80 to 30; nothing here raises
        /// them back.
        /// </summary>
        public void fnFormatRssItem()
        {
            if(string.IsNullOrEmpty(ImageUrl))
            {
                ImageHeight = "5";
            }

            if (!string.IsNullOrEmpty(Title) && Title.Length < 50)
            {
                TitleHeight = "30";
            }
        }

        public string Title { get; set; }
        public string TitleHeight { get; set; }
        public string Description { get; set; }
        public string Link { get; set; }
        public string PubDate { get; set; }
        public string Category { get; set; }
        public string ImageUrl { get; set; }
        public string ImageHeight { get; set; }

    }
}
