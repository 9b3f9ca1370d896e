/*
 * Shows the stored feed items of one link, newest first, and lets the user refresh, open or share
 * them. The constructor keeps the link id and address and takes the page title from the channel
 * details. On appearing, items are read from the local database on a background task, and the feed
 * is fetched only when nothing is stored yet. Pull-to-refresh always fetches first and then reads
 * again. Both paths query through GetDataSource and hand the list to the view on the main thread.
 */
using SeldeTra.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SeldeTra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RssListeOneLink : ContentPage
    {
        #region Fileds
        /// <summary>
        /// Link id used as the filter in GetDataSource and passed to fnLoadONELinks.
        /// </summary>
        int _IdLink;
        /// <summary>
        /// Feed address; it is read only in the constructor to get the title.
        /// </summary>
        string _Rssurl;
        #endregion
        public RssListeOneLink(int IdLink, string Rssurl)
        {
            InitializeComponent();

            _IdLink = IdLink;

            _Rssurl = Rssurl;
            TimeSpan tsLoading = default;
            string channelTitle = null, channelDesc = null, channelImgUrl = null, channelLang = null;

            // The call fills its ref arguments; only channelTitle is used, as the page title.
            RssDB.fnGetChannelTitle(_Rssurl, ref tsLoading, ref channelTitle, ref channelDesc, ref channelImgUrl, ref channelLang);
            Title = channelTitle;

        }
        protected override void OnAppearing()
        {
            base.OnAppearing();


            try
            {
                listView.IsRefreshing = false;
                myProgressBar.IsVisible = true;
                // The database work runs off the UI thread, so the ItemsSource assignment below is
                // marshalled back with BeginInvokeOnMainThread.
                Task.Run(() =>
                {

                    myProgressBar.ProgressTo(.9999, 2500, Easing.CubicOut);
                    List<RssItemsTitles> data = GetDataSource();
                    // An empty result means nothing is stored for this link yet, so the feed is
                    // loaded once and the query repeated. If it is still empty, the list simply
                    // shows no rows.
                    if (data.Count() <= 0)
                    {
                        RssDB.fnLoadONELinks(_IdLink, false, 30);
                        data = GetDataSource();
                    }

                    Device.BeginInvokeOnMainThread(() =>
                    {

                        listView.ItemsSource = data;


                    });
                    // A duration of 0 snaps the bar back to empty straight away.
                    myProgressBar.ProgressTo(0, 0, Easing.Linear);

                });
            }
            catch
            {
                listView.Header = "ERR. Connexion !";
            }

        }

        void listView_Refreshing(object sender, EventArgs e)
        {

            try
            {
                myProgressBar.IsVisible = true;

                // Unlike OnAppearing, this path always reloads from the feed before querying.
                Task.Run(() =>
                {
                    myProgressBar.ProgressTo(.9999, 2000, Easing.Linear);
                    RssDB.fnLoadONELinks(_IdLink, false, 30);
                    var results = GetDataSource();

                    Device.BeginInvokeOnMainThread(() =>
                    {

                        listView.ItemsSource = results;

                        // Clears the header, which may hold the connection error text set in
                        // OnAppearing.
                        listView.Header = null;

                        listView.IsRefreshing = false;
                        listView.EndRefresh();
                    });

                    myProgressBar.ProgressTo(0, 0, Easing.Linear);

                });
            }
            catch (Exception)
            {


            }
            finally
            {
                // This runs as soon as Task.Run returns, before the background load finishes. The
                // main-thread callback ends the refresh again once the data arrives.
                listView.IsRefreshing = false;
                listView.EndRefresh();
            }

        }

        /// <summary>
        /// Joins items to category links on ID_Link and keeps rows for _IdLink only. Results are
        /// sorted by PubDateTime descending and only the item side is returned. An item matched by
        /// two category-link rows appears twice.
        /// </summary>
        List<RssItemsTitles> GetDataSource()
        {
            var itemsTable = RssDB.myDb.Table<SeldeTra.Models.RssItemsTitles>();
            var categLinksTable = RssDB.myDb.Table<SeldeTra.Models.RssCategLinks>();
            return itemsTable
                  .Join(
                      categLinksTable,
                      title => title.ID_Link,
                      links => links.ID_Link,
                      (title, links) => new { title, links })
                      .Where(b => b.links.ID_Link == _IdLink)
                      .OrderByDescending(b => b.title.PubDateTime)
                      .Select(b => b.title).ToList();


        }
        /// <summary>
        /// Clearing the selection keeps the row from staying highlighted, so tapping the same row
        /// again still works.
        /// </summary>
        void listView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {

            ((ListView)sender).SelectedItem = null;
        }
        async void listView_ItemTapped(object sender, ItemTappedEventArgs e)
        {


            var t_item = (RssItemsTitles)e.Item;
            // Items without a description do not navigate anywhere.
            if (t_item.Description == null)
            {
                listView.SelectedItem = null;
                return;
            }
            await Navigation.PushAsync(new RssDescription(t_item));
        }
        private void ListView_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
    

        }

        private async void PbShare_Clicked(object sender, EventArgs e)
        {
            // The button's CommandParameter carries the item's link.
            string link = ((Button)sender).CommandParameter.ToString();

            await Xamarin.Essentials.Share.RequestAsync(new ShareTextRequest
            {
                Uri = link,
                Title = "Share Web Link"
            });
        }

        private  void SwipeItem_Favorite(object sender, EventArgs e)
        {
        

        }

        private  void SwipeItem_Delete(object sender, EventArgs e)
        {
           
        }
    }
}
