/*
 * Builds the app's look at run time. ResetDynamicRessources reads stored preferences through RssDB
 * and takes its colors from an XfSkin chosen by the theme argument. It turns the color strings
 * into Xamarin.Forms colors with ToColor and writes them, with font files, text sizes and an icon
 * name, into Application.Current.Resources under fixed keys; it also writes the image size and
 * article text size back to the preferences. fnGetTheme maps a theme name to nTheme,
 * fnGetCurrentPalette maps that to one of the six static five-color arrays, and ListPalettes gives
 * the theme names.
 */
using SeldeTra.Models;
using static SeldeTra.Models.RssDB;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SeldeTra.Views
{
    public class AppColors
    {
        /// <summary>
        /// Each palette holds five hex color strings; fnGetCurrentPalette hands out these arrays
        /// themselves, so changing an element changes it for every later caller.
        /// </summary>
        public static string[] arrThemeColors_Vert = new string[] { "#1F515F", "#E9F0F1", "#C7D9DD", "#61949F", "#e0f1f1" };
        public static string[] arrThemeColors_Move = new string[] { "#684997", "#ece8f2", "#d0c7df", "#563b87", "#ece8f2" };
        public static string[] arrThemeColors_Grey = new string[] { "#455A64", "#eceff1", "#607D8B", "#FFFFFF", "#eceff1" };
        public static string[] arrThemeColors_Blue = new string[] { "#0288D1", "#FFFFFF", "#FFFFFF", "#03A9F4", "#FFFFFF" };
        public static string[] arrThemeColors_White = new string[] { "#FFFFFF", "#082032", "#FFFFFF", "#37474f", "#37474f" };
        public static string[] arrThemeColors_Black = new string[] { "#5C5470", "#DBD8E3", "#352F44", "#DBD8E3", "#2A2438" };

        /// <summary>
        /// enum color list
        /// </summary>
        public static List<string> ListPalettes
        {
            get
            {
                // Gives the nTheme names in declaration order as a new list on each read;
                // fnGetTheme matches the six names it handles exactly as spelled here.
                return Enum.GetNames(typeof(nTheme)).ToList();
            }
        }

        /// <summary>
        /// conversion de couleurs Html en XFormColors
        /// </summary>
        public static Color ToColor(string ColorHex)
        {
            // ColorTypeConverter reads both hex strings like #0077b6 and named colors like
            // AliceBlue, which XfSkin uses; a string it cannot parse throws, and
            // ResetDynamicRessources swallows that in its catch.
            return (Color)new ColorTypeConverter().ConvertFromInvariantString(ColorHex);
        }

        /// <summary>
        /// redéfini le theme de l'application
        /// </summary>
        public static void ResetDynamicRessources(nTheme vThemeColor = nTheme.White, RssDB.nSize vSizeText = RssDB.nSize.Medium, RssDB.nSize vSizeImg = RssDB.nSize.Large)
        {
            // Any exception ends the method silently, leaving in place whatever resources and
            // preferences were written before it.
            try
            {
                // Nunito is the default for both fonts, so any language other than the three
                // handled below keeps it.
                nFont pTextFont = nFont.Nunito;
                nFont pMenufont = nFont.Nunito;
                nEnumLANG LangValue = RssDB.vAPPLang;

                switch (LangValue)
                {
                    case nEnumLANG.nAr:
                        pTextFont = nFont.MarkaziText;
                        pMenufont = nFont.ZahraRegular;
                        break;

                    case nEnumLANG.nFr:
                    case nEnumLANG.nEn:
                        pTextFont = nFont.Nunito;
                        pMenufont = nFont.Nunito;
                        break;
                }

                string[] TabColors = fnGetCurrentPalette(fnGetTheme(RssDB.fnGetParamStr(nPrefrerences.ColorMode,vThemeColor.ToString())));

                // The skin comes from the theme argument itself, not from the stored ColorMode
                // preference; XfSkin gives distinct colors only for White and Black.
                XfSkin skin = XfSkin.getXfSkin(vThemeColor);

                // All colors are converted before any resource is written, so an unparseable skin
                // string stops the method before any color resource changes.
                var contentBgColor = ToColor(skin.ContentPageBgColor); 

                var navBarColor = ToColor(skin.NavBarColor);

                var navBarTextColor = ToColor(skin.TextNavBarColor);

                var tabBarColor = ToColor(skin.TabBarColor);

                var tabBarTextColor = ToColor(skin.TextTabBarColor);

                var navColorPrimary = ToColor(skin.NavigationPrimaryText);

                var navColorPrimaryLigth = ToColor(skin.NavigationPrimaryLigth);

                Application.Current.Resources[nameof(XfSkin.ContentPageBgColor)] = contentBgColor;

                // NavigationPrimary and NavBarColor both receive the nav bar color, so the same
                // value can be read under either key.
                Application.Current.Resources["NavigationPrimary"] = navBarColor;

                Application.Current.Resources["NavigationPrimaryText"] = navColorPrimary;

                Application.Current.Resources["NavigationPrimaryLigth"] = navColorPrimaryLigth;

                Application.Current.Resources[nameof(XfSkin.NavBarColor)] = navBarColor;

                Application.Current.Resources[nameof(XfSkin.TextNavBarColor)] = navBarTextColor;

                Application.Current.Resources[nameof(XfSkin.TabBarColor)] = tabBarColor;

                Application.Current.Resources[nameof(XfSkin.TextTabBarColor)] = tabBarTextColor;

                // A stored TextFont wins and the language-based font is only the default; the name
                // is expanded into file#family form, so Nunito gives Nunito.ttf#Nunito, used for
                // both title and body text.
                string _txtFont = RssDB.fnGetParamStr(nPrefrerences.TextFont, pTextFont.ToString());

                Application.Current.Resources["FontTitle"] = string.Format("{0}.ttf#{0}", _txtFont);

                Application.Current.Resources["FontTexte"] = string.Format("{0}.ttf#{0}", _txtFont);

                // The menu font follows the same rule and form, and serves both menus and buttons.
                string _Menufont = RssDB.fnGetParamStr(nPrefrerences.MenuFont, pMenufont.ToString());

                Application.Current.Resources["FontMenu"] = string.Format("{0}.ttf#{0}", _Menufont);

                Application.Current.Resources["FontBouton"] = string.Format("{0}.ttf#{0}", _Menufont);

                // The stored TextSize name, or vSizeText when none is stored, is turned into a
                // number by fnTextSizeToInt; the other sizes are offsets from it, so a base of 14
                // gives SizeTitle 17 and SizeMenu 16.
                int _SizeText = RssDB.fnTextSizeToInt(RssDB.fnGetParamStr(nPrefrerences.TextSize, vSizeText.ToString()));

                Application.Current.Resources["FontSize"] = _SizeText;

                Application.Current.Resources["SizeTitle"] = _SizeText + 3;

                Application.Current.Resources["SizeTexte"] = _SizeText;

                Application.Current.Resources["SizeMenu"] = _SizeText + 2;

                // A saved ImageSize is kept; vSizeImg is only the default when nothing is stored.
                RssDB.fnSetParamStr(nPrefrerences.ImageSize, RssDB.fnGetParamStr(nPrefrerences.ImageSize, vSizeImg.ToString()));

                // The article text starts 2 larger than the base; it is saved under its own key, so
                // the TextSize name chosen in the settings stays.
                RssDB.fnSetParamInt(nPrefrerences.DescriptionTextSize, _SizeText + 2);

                // The fixed package prefix is replaced by icon_ and .png is appended, so that
                // prefix followed by abc gives icon_abc.png; a package name without the prefix
                // stays whole and only gains .png.
                string iconAPP = AppInfo.PackageName.Replace("com.akhbar.APP_INFO_", "icon_") + ".png";

                Application.Current.Resources["iconAPP"] = iconAPP;
            }
            catch
            {
            }
        }

        /// <summary>
        /// get array to theme
        /// </summary>
        public static string[] fnGetCurrentPalette(nTheme vPalette)
        {
            // The Vert start value is always overwritten by the switch; values outside the six
            // named themes fall to Move.
            string[] mSelecPal = arrThemeColors_Vert;

            switch (vPalette)
            {
                case nTheme.Vert:
                    mSelecPal = arrThemeColors_Vert;
                    break;

                case nTheme.Move:
                    mSelecPal = arrThemeColors_Move;
                    break;

                case nTheme.Grey:
                    mSelecPal = arrThemeColors_Grey;
                    break;

                case nTheme.Blue:
                    mSelecPal = arrThemeColors_Blue;
                    break;

                case nTheme.Black:
                    mSelecPal = arrThemeColors_Black;
                    break;

                case nTheme.White:
                    mSelecPal = arrThemeColors_White;
                    break;

                default:
                    mSelecPal = arrThemeColors_Move;
                    break;
            }
            return mSelecPal;
        }

        /// <summary>
        /// Get Theme from string
        /// </summary>
        public static nTheme fnGetTheme(string sTheme)
        {
            // Matching is exact and case-sensitive; null, an empty string or any unknown name
            // gives Blue, unlike the Move fallback of fnGetCurrentPalette.
            switch (sTheme)
            {
                case "Blue":
                    return nTheme.Blue;

                case "Vert":
                    return nTheme.Vert;

                case "Black":
                    return nTheme.Black;

                case "Move":
                    return nTheme.Move;

                case "Grey":
                    return nTheme.Grey;

                case "White":
                    return nTheme.White;

                default:
                    return nTheme.Blue;
            }
        }
    }
}
