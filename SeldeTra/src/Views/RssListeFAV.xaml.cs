/*
 * Shows the favorite RSS items stored in a local SQLite table and lets the user share or open each
 * item's link. The list is reloaded from the table every time the page appears, so it shows the
 * table's rows as they are at that moment. Both button handlers take the link from the tapped
 * button's CommandParameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CardView;
using SeldeTra.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Plugin.StoreReview;
using System.ServiceModel.Syndication;
using SQLite;
using Newtonsoft.Json;
using System.Net.Http;



namespace SeldeTra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RssListeFAV : ContentPage
    {
        #region Constructor  


        public RssListeFAV()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Loading here rather than in the constructor refreshes the list whenever the user
            // returns to this page.
            listView.ItemsSource = GetDataSource();
        }

        #endregion

        private List<RssItemsTitlesFavorites> GetDataSource()
        {
            #region "Load Local Sqlitedb Table"
            // Reads every row with no filter or sort, and an empty table gives an empty list.
            // RssDB.myDb must already be set by the time the page appears.
            List<RssItemsTitlesFavorites> lstFavorites = RssDB.myDb.Table<RssItemsTitlesFavorites>().ToList();
            #endregion

            return lstFavorites;

        }



        private async void PbShare_Clicked(object sender, EventArgs e)
        {
            #region "Share Btn"

            // The cast assumes the sender is a Button, and a null CommandParameter would throw
            // here.
            string myShareUrl = ((Button)sender).CommandParameter.ToString();
            var request = new ShareTextRequest()
            {
                Uri = myShareUrl,
                Title = "Share Web-Link"
            };
            await Share.RequestAsync(request);
            #endregion

        }

        private async void PbWebview_Clicked(object sender, EventArgs e)
        {
            #region "Webview Btn"

            string myLink = ((Button)sender).CommandParameter.ToString();

            // SystemPreferred uses an in-app system browser where the platform offers one.
            await Browser.OpenAsync(myLink, new BrowserLaunchOptions
            {
                LaunchMode = BrowserLaunchMode.SystemPreferred,
                TitleMode = BrowserTitleMode.Show,
                PreferredToolbarColor = Color.AliceBlue,
                PreferredControlColor = Color.Violet
            });



            #endregion

        }
    }
}
