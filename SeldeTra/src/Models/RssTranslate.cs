/*
 * Returns one of three texts chosen by RssDB.vAPPLang. fnTranslate holds the only switch, and each
 * getter passes its Arabic, French and English literals through it, so the language is read at
 * call time.
 */
namespace SeldeTra.Models
{
    /// <summary>
    /// Texts of the about page in the app's language.
    /// </summary>
    public class RssTranslate
    {
        /// <summary>
        /// The text of the app's language; Arabic unless French or English.
        /// </summary>
        internal static string fnTranslate(string sAR, string sFR, string sEN)
        {
            switch (RssDB.vAPPLang)
            {
                case RssDB.nEnumLANG.nFr:
                    return sFR;
                case RssDB.nEnumLANG.nEn:
                    return sEN;
                // Any language value other than nFr and nEn returns sAR, and a null argument comes
                // back as null with no fallback.
                default:
                    return sAR;
            }
        }

        /// <summary>
        /// A language change shows on the next call, not in text already on screen.
        /// </summary>
        public static string getEvaluateText()
        {
            return fnTranslate("تقييم التطبيق", "Evaluer.", "Rate the app.");
        }

        public static string getUpdateText()
        {
            return fnTranslate("تحديث", "Mettre à jour.", "Update.");
        }

        public static string getUpdatingMsgText()
        {
            // Arguments go in AR, FR, EN order; swapping them shows the wrong language.
            return fnTranslate("هناك إصدار جديد متاح من هذا التطبيق. هل ترغب في تحديث الآن",
                               "Une nouvelle version de cette application est disponible. Souhaitez-vous la mettre à jour maintenant ?",
                               "A new version of this app is available. Would you like to update now?");
        }
    }
}
