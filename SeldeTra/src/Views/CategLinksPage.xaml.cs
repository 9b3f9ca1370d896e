/*
 * Shows the RSS links of one category from the local SQLite table, newest ID first. Each row's
 * switch writes its enabled flag straight back to the table, and tapping a row opens that feed's
 * carousel. The constructor and the pull-to-refresh handler run the same query. They then start
 * the progress bar on a background task and hand the list to the ListView on the main thread,
 * which ends the refresh spinner.
 */
using SeldeTra.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#pragma warning disable CS4014

namespace SeldeTra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CategLinksPage : ContentPage
    {
        /// <summary>
        /// Category set by the constructor and reused by every refresh query.
        /// </summary>
        private RssDB.nCategories _nCateg = RssDB.nCategories.nNews;

        public CategLinksPage(RssDB.nCategories nCateg, string titleTab, string iconTab)
        {
            InitializeComponent();
            _nCateg = nCateg;

            Title = titleTab;
            IconImageSource = iconTab;
            try
            {
                // Ordering by ID_Link descending puts the most recently added links first; IDs 3,
                // 7 and 5 show as 7, 5, 3.
                List<RssCategLinks> oDataLinks = RssDB.myDb.Table<RssCategLinks>().Where(
                    links => links.ID_Categ == _nCateg).OrderByDescending(links => links.ID_Link).ToList();

                myProgressBar.IsVisible = true;
                Task.Run(() =>
                {
                    myProgressBar.ProgressTo(0.9999, 1000, Easing.Linear);
                    // ItemsSource and the refresh state are UI properties, so they are set through
                    // the main-thread dispatcher rather than inside the background task.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        listView_Links.ItemsSource = oDataLinks;
                        listView_Links.IsRefreshing = false;
                        listView_Links.EndRefresh();
                        myProgressBar.ProgressTo(0, 0, Easing.Linear);
                        myProgressBar.IsVisible = false;
                    }
                    );
                });

            }
            catch { }

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        private void listView_ItemSelected(object sender, SelectedItemChangedEventArgs args)
        {
            if (args.SelectedItem != null)
            {
                var myListView = (ListView)sender;
                // Clearing the selection raises this event again with a null item, which the check
                // above skips, so rows never stay highlighted.
                myListView.SelectedItem = null;
            }
        }

        private void Switch_Toggled(object sender, ToggledEventArgs e)
        {
            // The switch's ClassId serves as the row key for the update.
            string idLink = ((Switch)sender).ClassId;
            bool bEnabled = ((Switch)sender).IsToggled;

            // The parameterised update changes only the row whose Id_Link matches. The list is not
            // reloaded because the switch already shows the new state.
            RssDB.myDb.Execute("Update RssCategLinks set Link_Enabled=? Where (Id_Link = ?)", bEnabled, idLink);
        }

        private void pbAddLink_Clicked(object sender, EventArgs e)
        {
            // The list is not reloaded here, so a newly added link appears after a
            // pull-to-refresh.
            Navigation.PushModalAsync(new AddRss(), true);
        }

        private async void listView_Links_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            RssCategLinks sources = (RssCategLinks)e.Item;
            await Navigation.PushAsync(new RssListCarousel(sources.ID_Link, sources.UrlLinks, sources.RssSource));
        }

        private void listView_Links_Refreshing(object sender, EventArgs e)
        {
            try
            {
                // Re-reads the table so that links added or changed since the page opened are
                // shown.
                List<RssCategLinks> oDataLinks = RssDB.myDb.Table<RssCategLinks>().Where(
                  links => links.ID_Categ == _nCateg).OrderByDescending(links => links.ID_Link).ToList();

                myProgressBar.IsVisible = true;
                Task.Run(() =>
                {
                    myProgressBar.ProgressTo(0.9999, 1000, Easing.Linear);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        listView_Links.ItemsSource = oDataLinks;
                        listView_Links.IsRefreshing = false;
                        listView_Links.EndRefresh();
                        myProgressBar.ProgressTo(0, 0, Easing.Linear);
                        myProgressBar.IsVisible = false;
                    }
                    );
                });
            }
            catch { }
        }
    }
}
