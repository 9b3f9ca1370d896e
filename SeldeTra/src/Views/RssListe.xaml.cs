/*
 * Shows a page of recent RSS titles for one category, read from the local RssDB database, with
 * banner rows mixed in. Loading first binds stored rows from GetDataSource. If the device has
 * internet access, it then refreshes the feeds through RssDB.fnLoadLinks on a background task and
 * rebinds a larger list on the main thread. The progress bar, IsBusy and the list's refresh flag
 * are shared state, set by both the foreground and the background steps. Tapping a row opens its
 * RssDescription page, while button handlers share or open a link and toggle the colour theme.
 */
using System;
using Xamarin.Forms;
using Xamarin.Essentials;
using SeldeTra.Models;
using System.Net.Http;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;

namespace SeldeTra.Views
{
    public partial class RssListe : ContentPage
    {
        /// <summary>
        /// Palette for the progress bar; fnSetProgressCOLOR picks one entry on each load.
        /// </summary>
        private string[] arrColorWIN8 = new string[] {
            "#B81B1B", "#B81B6C","#691BB8", "#1B58B8","#569CE3",
           "#00AAAA","#83BA1F","#D39D09","#E064B7","#00A3A3","#FE7C22","#77B900",
           "#2572EB","#AD103C","#2E1700","#4E0000","#4E0038","#2D004E","#1F0068",
           "#001E4E","#004D60","#004A00","#15992A","#E56C19",
        };
        private void fnSetProgressCOLOR()
        {
            // Seeded with the current second (0 to 59), so loads within the same second pick the
            // same colour; Next excludes its upper bound, giving indexes 0 to 23 of the 24
            // entries.
            Random rnd = new Random(System.DateTime.Now.Second);
            myProgressBar.ProgressColor = Color.FromHex(arrColorWIN8[rnd.Next(0, arrColorWIN8.Length)]);
        }

        /// <summary>
        /// Category whose titles this page lists; GetDataSource filters on it and fnLoadLinks
        /// refreshes it.
        /// </summary>
        private RssDB.nCategories _nCateg = RssDB.nCategories.nNews;

        public RssListe()
        {
            InitializeComponent();

            // Selection is cleared at once by ListView_ItemSelected, and opening an item happens
            // on tap, with the item cast to RssItemsTitles.
            listView.ItemSelected += ListView_ItemSelected;
            listView.ItemTapped += async (sender, e) =>
            {
                if (e.Item == null)
                    return;
                var titre = (RssItemsTitles)e.Item;
                if (titre != null) await Navigation.PushAsync(new RssDescription(titre));
            };

            _nCateg = RssDB.nCategories.nNews;
            // Only the three listed languages set a title; any other value leaves Title unset.
            switch (RssDB.vAPPLang)
            {
                case RssDB.nEnumLANG.nAr:
                    Title = "الرئيسية";
                    break;
                case RssDB.nEnumLANG.nFr:
                    Title = "Actualités";
                    break;
                case RssDB.nEnumLANG.nEn:
                    Title = "Breaking";
                    break;
            }
            LoadNewData();
        }

        public RssListe(string title, RssDB.nCategories nCateg, string iconTab = null)
        {
            InitializeComponent();

            listView.ItemSelected += ListView_ItemSelected;
            listView.ItemTapped += async (sender, e) =>
            {
                if (e.Item == null)
                    return;
                var titre = (RssItemsTitles)e.Item;
                if (titre != null) await Navigation.PushAsync(new RssDescription(titre));
            };

            Title = title;
            _nCateg = nCateg;
            // Optional tab icon, assigned null when none is given.
            IconImageSource = iconTab;
            LoadNewData();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Clears a refresh indicator that may still be showing when the page appears again,
            // such as after coming back from a description page.
            listView.IsRefreshing = false;
        }
        void ListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
        }

        private void LoadNewData()
        {
            try
            {
                fnSetProgressCOLOR();

                myProgressBar.IsVisible = true;
                IsBusy = true;
                // Shows up to 50 stored titles at once, before any network access.
                List<RssItemsTitles> data = GetDataSource(50);
                listView.ItemsSource = data;

                // Without internet the stored list stays, and the finally block resets the busy
                // state.
                if (Connectivity.NetworkAccess != NetworkAccess.Internet) { return; }

                listView.IsRefreshing = true;
                // The finally block below runs as soon as this task is queued, not when it ends,
                // so the background work sets the refresh flag again on the main thread.
                Task.Run(() =>
                {
                    Device.BeginInvokeOnMainThread(() => listView.IsRefreshing = true);
                    // With no stored titles, the feeds load with both flags true under a 5 second
                    // bar animation; otherwise they load with both flags false under a 10 second
                    // animation.
                    if (data == null) { myProgressBar.ProgressTo(0.9999, 5000, Easing.Linear); RssDB.fnLoadLinks(_nCateg, true, true); }
                    else if (data.Count == 0) { myProgressBar.ProgressTo(0.9999, 5000, Easing.Linear); RssDB.fnLoadLinks(_nCateg, true, true); }
                    else { myProgressBar.ProgressTo(0.9999, 10000, Easing.Linear); RssDB.fnLoadLinks(_nCateg, false, false); }

                    // Re-reads the database after the load, now taking up to 100 titles.
                    data = GetDataSource(100);

                    // Binding the list and resetting the bar are marshalled to the main thread
                    // because this code runs on a background task.
                    Device.BeginInvokeOnMainThread(() => {
                        listView.ItemsSource = data;
                        myProgressBar.ProgressTo(0.75, 500, Easing.Linear);
                        listView.IsRefreshing = false;
                        listView.EndRefresh();

                        myProgressBar.ProgressTo(0, 0, Easing.Linear);
                        myProgressBar.IsVisible = false;
                        IsBusy = false;
                    });
                });
            }
            catch
            {
            }
            finally
            {
                listView.IsRefreshing = false;
                listView.EndRefresh();
                IsBusy = false;
                myProgressBar.ProgressTo(0, 0, Easing.Linear);
            }
        }

        void listView_Refreshing(object sender, EventArgs e)
        {
            // The refresh flag is cleared straight after LoadNewData returns; its background part
            // raises the flag again while the feeds load.
            LoadNewData();
            listView.IsRefreshing = false;
        }

        private List<RssItemsTitles> GetDataSource(int iItemTake = 50)
        {
            int iHistoricDays = 2;
            // Health and economy keep ten days of titles; every other category keeps two.
            if (_nCateg == RssDB.nCategories.nSante || _nCateg == RssDB.nCategories.nEconomy) { iHistoricDays = 10; }

            var dbt = RssDB.myDb.Table<RssItemsTitles>();
            var dbc = RssDB.myDb.Table<RssCategLinks>();

            // Joins titles to their links on ID_Link, keeps enabled links of this category
            // published within the window, sorts newest first and takes at most iItemTake.
            var combinedList = dbt.Join(dbc, title => title.ID_Link, links => links.ID_Link, (title, links) => new { title, links })
                .Where(b => b.links.Link_Enabled == true && b.links.ID_Categ == _nCateg && b.title.PubDateTime >= DateTime.Now.AddDays(-iHistoricDays))
                .OrderByDescending(b => b.title.PubDateTime)
                .Select(b => b.title)
                .Take(iItemTake)
                .ToList();

            //Insertion des Annonces Google Banners
            if (RssDB.bIntermediarAds)
            {
                // Adds one banner for each full step of titles: with 25 titles and a step of 10, i
                // runs from 1 to 2, so banners go to index 10 and then 20, and the second index
                // counts the first banner.
                for (int i = 1; i <= combinedList.Count() / RssDB.iIntermediarAdsSTEPS; i++)
                {
                    RssItemsTitles Newbanners = new RssItemsTitles();
                    // ID_Link -1 and IsAdsItem true mark the row as a banner rather than a feed
                    // title.
                    Newbanners.ID_Link = -1;
                    Newbanners.ID_Categ = _nCateg;
                    Newbanners.RssSource = null;
                    Newbanners.ImgHeight = 1; //1 uniquement pour ne pas etre null
                    Newbanners.IsNotAdsItem = false;
                    Newbanners.IsAdsItem = true;
                    combinedList.Insert(RssDB.iIntermediarAdsSTEPS * i, Newbanners);
                }
            }
            return combinedList;
        }

        //***************************************************************************************************
        //Actions ButtonCustom
        //***************************************************************************************************
        private async void PbShare_Clicked(object sender, EventArgs e)
        {
            // CommandParameter carries the link text to share.
            string strCmdParameter = ((Button)sender).CommandParameter.ToString();
            var shareRequest = new ShareTextRequest
            {
                Uri = strCmdParameter,
                Title = "Share Web-Link"
            };
            await Share.RequestAsync(shareRequest);
        }
        private async void PbWebview_Clicked(object sender, EventArgs e)
        {
            string strCmdParameter = ((Button)sender).CommandParameter.ToString();
            await Browser.OpenAsync(strCmdParameter, new BrowserLaunchOptions
            {
                LaunchMode = BrowserLaunchMode.SystemPreferred,
                TitleMode = BrowserTitleMode.Show,
                PreferredToolbarColor = Color.AliceBlue,
                PreferredControlColor = Color.Violet
            });
        }

        void imgdark_Clicked(object sender, EventArgs e)
        {
            // Any stored mode other than Black, including the default Small when nothing is
            // stored, switches to Black, and Black switches to White; font sizes stay Medium and
            // Large either way.
            if (RssDB.fnGetParamStr(RssDB.nPrefrerences.ColorMode, "Small") == "Black")
            {
                RssDB.fnSetParamStr(RssDB.nPrefrerences.ColorMode, "White");
                AppColors.ResetDynamicRessources(nTheme.White, RssDB.nSize.Medium, RssDB.nSize.Large);
            }
            else
            {
                RssDB.fnSetParamStr(RssDB.nPrefrerences.ColorMode, "Black");
                AppColors.ResetDynamicRessources(nTheme.Black, RssDB.nSize.Medium, RssDB.nSize.Large);
            }
        }
    }
}
