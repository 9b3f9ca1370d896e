using SQLite;

namespace SeldeTra.Models
{
    /// <summary>
    /// A news category. Title is not stored: it follows RssDB.vAPPLang.
    /// </summary>
    public class RssCateg
    {
        [PrimaryKey]
        public RssDB.nCategories ID_Categ { get; set; }
        public string TitleAR { get; set; }
        public string TitleFR { get; set; }
        public string TitleEN { get; set; }
        public string Icon { get; set; }

        [Ignore]
        public string Title
        {
            get { return RssTranslate.fnTranslate(TitleAR, TitleFR, TitleEN); }
        }
    }
}
