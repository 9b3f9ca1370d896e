/*
 * Holds the seven color strings of one visual skin and builds the preset for a theme;
 * ResetDynamicRessources converts these strings with ToColor and writes them as app resources.
 */
using Xamarin.Forms;
using static SeldeTra.Models.RssDB;

namespace SeldeTra.Views
{
    public class XfSkin
    {
        /// <summary>
        /// Black applies only to instances made directly with new; getXfSkin always sets it.
        /// </summary>
        public nTheme ThemeName = nTheme.Black;

        public static XfSkin getXfSkin(nTheme vTheme)
        {
            // default shares the White case, so Vert, Move, Grey, Blue and any other value return
            // the White skin; a new object is built on each call, so a caller changing it affects
            // no other caller.
            switch (vTheme)
            {
                default:
                case nTheme.White:
                    return new XfSkin()
                    {
                        ThemeName = nTheme.White,
                        ContentPageBgColor = "AliceBlue",
                        NavBarColor = "#0077b6",
                        TextNavBarColor = "#FFFFFF",
                        TabBarColor = "#0096c7",
                        TextTabBarColor = "#FFFFFF",
                        NavigationPrimaryLigth = "#FFFFFF",
                        NavigationPrimaryText = "#282f44"
                    };

                case nTheme.Black:
                    return new XfSkin()
                    {
                        ThemeName = nTheme.Black,
                        ContentPageBgColor = "#3d3b3c",
                        NavBarColor = "#36453b",
                        TextNavBarColor = "#f8f9fa",
                        TabBarColor = "#a3c9a8",
                        TextTabBarColor = "#f8f9fa",
                        NavigationPrimaryLigth = "#36453b",
                        NavigationPrimaryText = "#f8f9fa"
                    };
            }
        }

        /// <summary>
        /// The color fields take hex strings or named colors such as AliceBlue, both read by
        /// ColorTypeConverter in AppColors.ToColor; they stay null unless set, as getXfSkin does
        /// for all seven.
        /// </summary>
        public string ContentPageBgColor;
        public string NavBarColor;
        public string TextNavBarColor;
        public string TabBarColor;
        public string TextTabBarColor;
        public string NavigationPrimaryLigth;
        public string NavigationPrimaryText;
    }
}
