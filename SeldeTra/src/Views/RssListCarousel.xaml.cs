/*
 * Shows up to twenty recent RSS items in a carousel, drawn either from one feed or from one
 * category of feeds. Each constructor chooses the source and title and then calls LoadNewData.
 * LoadNewData fills the carousel from the database right away. When online, it also refreshes the
 * feeds on a background task, queries again and replaces the items on the main thread. The buttons
 * inside each item read their link or title id from CommandParameter to share a link, open a
 * detail page or open a browser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SeldeTra.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace SeldeTra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RssListCarousel : ContentPage
    {
        /// <summary>
        /// Only the feed constructor sets this; GetDataSource's Favoris branch filters on it.
        /// </summary>
        int _IdLink;
        string _Rssurl;
        RssDB.nCategories _nCateg = RssDB.nCategories.nFavoris;
        public RssListCarousel()
        {
            InitializeComponent();
            // The title becomes the enum name, for example "nNews".
            _nCateg = RssDB.nCategories.nNews;
            this.Title = _nCateg.ToString();
            LoadNewData();
        }
        public RssListCarousel(int IdLink, string Rssurl, string Title)
        {
            InitializeComponent();
            _IdLink = IdLink;
            _Rssurl = Rssurl;
            this.Title = Title;
            LoadNewData();
        }
        public RssListCarousel(string title, RssDB.nCategories vCateg)
        {
            InitializeComponent();
            _nCateg = vCateg;
            this.Title = title;
            LoadNewData();
        }
        /// <summary>
        /// Both branches join item titles to their links, keep recent items newest first and cap
        /// the list at iMaxNews, which is 20 by default.
        /// </summary>
        private List<RssItemsTitles> GetDataSource(int iMaxNews = 20)
        {
            // Favoris is the field's default, so the feed constructor takes this branch; that
            // feed's items are kept for five days, newest first.
            if (_nCateg == RssDB.nCategories.nFavoris)
            {
                var table = RssDB.myDb.Table<RssItemsTitles>();
                var tableCategsLinks = RssDB.myDb.Table<RssCategLinks>();
                var query = (from title in table
                             join links in tableCategsLinks on title.ID_Link equals links.ID_Link
                             select new { title, links }
                  ).Where(b => b.links.ID_Link == _IdLink)
                  .Where(b => b.title.PubDateTime >= DateTime.Now.AddDays(-5))
                  .OrderByDescending(b => b.title.PubDateTime)
                  .Select(b => b.title);
                return query.Take(iMaxNews).ToList();
            }
            else
            {
                // The category branch looks back two days, or ten for Sante and Economy; for
                // example, an Economy item published eight days ago is kept, while a News item of
                // the same age is dropped.
                int iHistoricDays = 2;
                if (_nCateg == RssDB.nCategories.nSante || _nCateg == RssDB.nCategories.nEconomy)
                {
                    iHistoricDays = 10;
                }
                var table = RssDB.myDb.Table<RssItemsTitles>();
                var tableCategsLinks = RssDB.myDb.Table<RssCategLinks>();
                // Unlike the single-feed branch, this one also drops items whose link is disabled.
                var query = (from title in table
                             join links in tableCategsLinks on title.ID_Link equals links.ID_Link
                             select new { title, links }
            ).Where(b => b.links.Link_Enabled)
             .Where(b => b.links.ID_Categ == _nCateg)
             .Where(b => b.title.PubDateTime >= DateTime.Now.AddDays(-iHistoricDays))
             .OrderByDescending(b => b.title.PubDateTime)
             .Select(b => b.title);
                return query.Take(iMaxNews).ToList();
            }
        }
        private void LoadNewData()
        {
            List<RssItemsTitles> data;
            try
            {
                // Showing stored rows first gives the page content before any network work.
                data = GetDataSource();
                myCarousel.ItemsSource = data;
                // Without internet access the page keeps the stored rows and the progress bar
                // stays hidden.
                if (Xamarin.Essentials.Connectivity.NetworkAccess != NetworkAccess.Internet) return;
                myProgressBar.IsVisible = true;
                Task.Run(() =>
                {
                    // The bar animates toward full over three seconds whatever the reload's real
                    // progress is.
                    myProgressBar.ProgressTo(0.9999, 3000, Easing.Linear);
                    // Reloads the feed in _IdLink, or the category's links when the page shows a
                    // category.
                    if (_nCateg == RssDB.nCategories.nFavoris) RssDB.fnLoadONELinks(_IdLink, false);
                    else RssDB.fnLoadLinks(_nCateg, false);
                    // The same local variable is reassigned here, and the main-thread lambda reads
                    // this new list.
                    data = GetDataSource();
                    // Page controls are updated on the main thread, since this code runs on a
                    // worker thread.
                    Device.BeginInvokeOnMainThread(
                        () =>
                        {
                            myCarousel.ItemsSource = data;
                            // A zero-length animation resets the bar at once before it is hidden.
                            myProgressBar.ProgressTo(0, 0, Easing.Linear);
                            myProgressBar.IsVisible = false;
                        }
                    );
                }
                );

            }
            catch
            {
            }
        }
        private async void PbShare_Clicked(object sender, EventArgs e)
        {
            var theButton = (Button)sender;
            // The button's CommandParameter carries the item's link, which becomes the shared Uri.
            string sLink = theButton.CommandParameter.ToString();
            ShareTextRequest r = new ShareTextRequest
            {
                Uri = sLink,
                Title = "Share Web-Link"
            };
            await Share.RequestAsync(r);
        }
        private async void PbSource_Clicked(object sender, EventArgs e)
        {
            var theButton = (Button)sender;
            string sIdTitle = theButton.CommandParameter.ToString();
            // The CommandParameter here holds the title's id, which RssDescription receives.
            int IdTitle = Convert.ToInt32(sIdTitle);
            if (sIdTitle != null)
            {
                await Navigation.PushAsync(new RssDescription(IdTitle));
            }
            return;
        }
        async void PbWebview_Clicked(object sender, EventArgs e)
        {
            var theButton = (Button)sender;
            string sLink = theButton.CommandParameter.ToString();
            // SystemPreferred asks the platform for its in-app browser where it has one, with the
            // page title shown.
            await Browser.OpenAsync(sLink, new BrowserLaunchOptions
            {
                LaunchMode = BrowserLaunchMode.SystemPreferred,
                TitleMode = BrowserTitleMode.Show,
                PreferredToolbarColor = Color.AliceBlue,
                PreferredControlColor = Color.Violet
            });
            return;
        }
    }
}
