/*
 * Shows one RSS feed as a page. The constructor puts the feed title on the page and label, keeps
 * the URL and title, and binds the list to two default RssItemViewModel rows. Selecting a row
 * clears the selection at once.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SeldeTra.Models;
using Xamarin.Essentials;

namespace SeldeTra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Titles : ContentPage
    {
        string _sTitleRSS;
        string _sUrlRSS;

        public Titles(string UrlRSS, string TitleRss)
        {
            // Must run first, since lbRssTitle and listView are created from the XAML here.
            InitializeComponent();
            Title = TitleRss;
            _sTitleRSS = TitleRss;
            _sUrlRSS = UrlRSS;
            lbRssTitle.Text = _sTitleRSS;
            List<RssItemViewModel> itemSource = new List<RssItemViewModel>();
            itemSource.Add(new RssItemViewModel());
            itemSource.Add(new RssItemViewModel());
            listView.ItemsSource = itemSource;
        }

        void OnListViewItemSelected(object sender, SelectedItemChangedEventArgs args)
        {
            if (args.SelectedItem != null)
            {
                var listView = (ListView)sender;
                // Clearing the selection raises this handler again with a null item, which the
                // check above ignores; it also lets the same row be tapped again.
                listView.SelectedItem = null; // de-select the row
            }
        }

        private void PbShare_Clicked(object sender, EventArgs e)
        {
            try
            {
                // A missing CommandParameter throws here and is swallowed by the empty catch.
                string myLink = ((Button)sender).CommandParameter.ToString();
            }
            catch { }
        }
    }
}
