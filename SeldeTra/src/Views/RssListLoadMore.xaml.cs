/*
 * Shows the news titles of one category as a list that grows 15 rows at a time. Rows come from the
 * local store through the static RssDB members. On creation the page may first refresh the
 * category's feeds in the background when online, then loads the first page. Later pages load when
 * the last row scrolls into view or when the load-more button is pressed. Both paths go through
 * LoadItems, which reads the page at PgIndex and advances it.
 */
using SeldeTra.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using static SeldeTra.Models.RssDB;

namespace SeldeTra.Views
{
    public partial class RssListLoadMore : ContentPage
    {
        private ObservableCollection<RssItemsTitles> Items;
        /// <summary>
        /// Set by LoadItems and cleared only inside its timer callback, so repeated ItemAppearing
        /// events during the one-second delay schedule no second load.
        /// </summary>
        bool isLoading = false;
        const int PageSize = 15;
        /// <summary>
        /// Zero-based number of the next page to read; it advances even when the page read was
        /// empty.
        /// </summary>
        private int PgIndex = 0;


        private nCategories _nCateg = nCategories.nNews;

        public RssListLoadMore()
        {
            InitializeComponent();
            InitFunctions(_nCateg.ToString(), _nCateg);
        }


        public RssListLoadMore(string title, nCategories vCateg, String iconTab = null)
        {
            InitializeComponent();
            InitFunctions(title, vCateg);


        }

        void InitFunctions(string title, nCategories vCateg)
        {
            // Created before fnQuickLoad runs, so its count checks and LoadItems both work on an
            // existing, empty collection.
            Items = new ObservableCollection<RssItemsTitles>();
            _nCateg = vCateg;
            this.Title = title;

            fnQuickLoad();


            mylistview.ItemsSource = Items;

            // Each appearing row is compared by reference with the last row; a match while no load
            // is pending asks for the next page.
            mylistview.ItemAppearing += (sender, e) =>
            {
                if (isLoading || Items.Count == 0)
                    return;

                //hit bottom!
                if ((RssItemsTitles)e.Item == Items[Items.Count - 1])
                    LoadItems();
            };



        }

        /// <summary>
        /// The page is read one second later on the main thread. Returning false makes that timer
        /// fire only once.
        /// </summary>
        async Task LoadItems()
        {
            isLoading = true;

            Device.StartTimer(TimeSpan.FromSeconds(1), () =>
            {
                var list = getList(PgIndex);

                for (int i = 0; i < list.Count; i++)
                {
                    Items.Add(list[i]);
                }


                PgIndex++;

                isLoading = false;
                return false;
            });



        }

        private async void btnLoadMore_Clicked(object sender, EventArgs e)
        {
            await LoadItems();
        }



        /// <summary>
        /// Joins titles to their category links and keeps enabled links of this page's category
        /// from the last ten days, newest first.
        /// </summary>
        private List<RssItemsTitles> getList(int PgIndex = 0)
        {
           var _Items = from title in myDb.Table<RssItemsTitles>()
                     join links in myDb.Table<RssCategLinks>() on title.ID_Link equals links.ID_Link
                     where links.Link_Enabled == true && links.ID_Categ == this._nCateg && title.PubDateTime>= DateTime.Now.AddDays(-10)
                     orderby title.PubDateTime descending
                     select new { title, links };

          
            // The page is cut from the sorted titles; for PgIndex 2, Skip(30).Take(15) gives rows
            // 31 to 45.
            var Result = _Items.Select(b => b.title).Skip(PgIndex * PageSize).Take(PageSize).ToList();


            return Result;
        }

        private void listView_Refreshing(object sender, EventArgs e)
        {

        }

      
      

        void fnQuickLoad()
        {
            try
            {
                // Offline, the first page is read from the store and no refresh is started.
                if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                { LoadItems(); return; }

                Task.Run(() =>
                {
                    Device.BeginInvokeOnMainThread(() => myProgressBar.ProgressColor = Color.Orange);

                    // With no rows yet, the feeds are fetched with both flags true under an orange
                    // five-second bar. With rows, they are fetched with both flags false under a
                    // gray eight-second bar.
                    if (Items == null)
                    {
                        myProgressBar.ProgressTo(0.9999, 5000, Easing.Linear);
                        RssDB.fnLoadLinks(_nCateg,true, true);
                    }
                    else if (Items.Count == 0)
                    {
                        myProgressBar.ProgressTo(0.9999, 5000, Easing.Linear);
                        RssDB.fnLoadLinks(_nCateg, true, true);
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(() => myProgressBar.ProgressColor = Color.Gray);
                        myProgressBar.ProgressTo(0.9999, 8000, Easing.Linear);
                        RssDB.fnLoadLinks(_nCateg, false, false);
                    }

                    // After the fetch returns, the bar is reset and the next page is appended on
                    // the main thread.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        myProgressBar.ProgressTo(0, 0, Easing.Linear);
                        LoadItems();
                    });
                });
            }
            catch
            {

            }
        }


        /// <summary>
        /// Online only, fetches the category's feeds with both flags false under a gray ten-second
        /// bar. It does not reload the list afterwards.
        /// </summary>
        void fnFullLoad()
        {
            try
            {
                if (Connectivity.NetworkAccess != NetworkAccess.Internet)
                    return;

                Task.Run(() =>
                {
                    Device.BeginInvokeOnMainThread(() => myProgressBar.ProgressColor = Color.Gray);
                    myProgressBar.ProgressTo(0.9999, 10000, Easing.Linear);
                    RssDB.fnLoadLinks(_nCateg,false, false);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        myProgressBar.ProgressTo(0, 0, Easing.Linear);
                    });
                });
            }
            catch
            {

            }
        }


    }
}
