/*
 * Builds the side menu from the categories stored in the local database, followed by fixed
 * entries, and handles taps on it. A tap on the share entry opens the platform share sheet, and
 * any other entry is handed to the main page to navigate. The selection is cleared after each
 * change, so no row stays highlighted.
 */
using SeldeTra.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SeldeTra.Views
{
    [DesignTimeVisible(false)]
    public partial class MenuPage : ContentPage
    {
        /// <summary>
        /// This is read on every access, so it follows whatever page is current. The as-cast gives
        /// null when the main page is not a MainPage, and navigation then fails.
        /// </summary>
        MainPage RootPage { get => Application.Current.MainPage as MainPage; }

        public MenuPage()
        {
            InitializeComponent();

            // The stored categories come first. The five fixed entries are appended after them, so
            // they always end the menu.
            List<RssCateg> lCategs = RssDB.myDb.Table<RssCateg>().ToList();
            lCategs.Add(new RssCateg { ID_Categ = RssDB.nCategories.nFavoris, TitleAR = "مفضلة", TitleFR = "Favoris", TitleEN = "Favorites", Icon = "favorite.png" });
            lCategs.Add(new RssCateg { ID_Categ = RssDB.nCategories.nSources, TitleAR = "مصادر", TitleFR = "Sources", TitleEN = "Sources", Icon = "rss.png" });
            lCategs.Add(new RssCateg { ID_Categ = RssDB.nCategories.nShare, TitleAR = "شارك", TitleFR = "Partager", TitleEN = "Share", Icon = "share.png" });
            lCategs.Add(new RssCateg { ID_Categ = RssDB.nCategories.nAbout, TitleAR = "من نحن", TitleFR = "à Propos", TitleEN = "About", Icon = "about.png" });
            lCategs.Add(new RssCateg { ID_Categ = RssDB.nCategories.nParams, TitleAR = "إعدادات", TitleFR = "Paramètres", TitleEN = "Settings", Icon = "settings.png" });
            ListViewMenu.ItemsSource = lCategs;

            ListViewMenu.ItemTapped += async (sender, e) =>
            {
                if (e.Item == null)
                    return;

                var item = (RssCateg)e.Item;

                if (item.ID_Categ == RssDB.nCategories.nShare)
                {
                    // The store link names the installed package.
                    await Share.RequestAsync(new ShareTextRequest { Uri = "https://play.google.com/store/apps/details?id=" + AppInfo.PackageName, Title = "Share APP-Link." });
                }
                else
                {
                    // The category ID is passed twice, once as the enum value and once cast to
                    // int, together with the item's Title.
                    await RootPage.NavigateFromMenu(item.ID_Categ, (int)item.ID_Categ, item.Title);
                }
            };

            ListViewMenu.ItemSelected += ListViewCancel_ItemSelected;
        }

        /// <summary>
        /// Clearing the selection raises ItemSelected again with a null item. Setting null again
        /// changes nothing, so the chain stops there.
        /// </summary>
        void ListViewCancel_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
        }
    }
}
