/*
 * A master-detail shell that swaps its detail area when a menu category is chosen.
 * NavigateFromMenu builds a category's navigation page on first request, caches it by id and
 * reuses it afterwards, then shows it and closes the menu.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;

using SeldeTra.Models;
using static SeldeTra.Models.RssDB;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;

namespace SeldeTra.Views
{
    [DesignTimeVisible(false)]
    public partial class MainPage : MasterDetailPage
    {
        /// <summary>
        /// Cache of wrapped pages keyed by category id, so a reused page keeps its navigation stack
        /// across menu switches.
        /// </summary>
        Dictionary<int, NavigationPage> MenuPages = new Dictionary<int, NavigationPage>();
        public MainPage()
        {
            InitializeComponent();
            MasterBehavior = MasterBehavior.SplitOnPortrait;
        }

        public async Task NavigateFromMenu(nCategories nCateg, int IdCateg, string title)
        {
            if (!MenuPages.ContainsKey(IdCateg))
            {
                // These fixed categories ignore the title; the switch picks one page type for each
                // of them.
                if (nCateg == nCategories.nSources || nCateg == nCategories.nAbout || nCateg == nCategories.nFavoris || nCateg == nCategories.nParams)
                {
                    switch (nCateg)
                    {
                        case nCategories.nSources:
                            MenuPages.Add(IdCateg, new NavigationPage(new TabbedPageRssLinks()));
                            break;
                        case nCategories.nAbout:
                            MenuPages.Add(IdCateg, new NavigationPage(new AboutPage()));
                            break;
                        case nCategories.nParams:
                            MenuPages.Add(IdCateg, new NavigationPage(new ParamsPage()));
                            break;
                        case nCategories.nFavoris:
                            MenuPages.Add(IdCateg, new NavigationPage(new RssListeFAV()));
                            break;
                    }
                }
                else
                {
                    // News gets a tabbed list; every other category gets a list built from its
                    // title and category.
                    if (nCateg == nCategories.nNews)
                        MenuPages.Add(IdCateg, new NavigationPage(new TabbedPageRssListe()));
                    else
                        MenuPages.Add(IdCateg, new NavigationPage(new RssListe(title, nCateg)));
                }                    
            }

            var newPage = MenuPages[IdCateg];

            // Skips reassignment when the page is already shown, so reselecting the current item
            // changes nothing.
            if (newPage != null && Detail != newPage)
            {
                Detail = newPage;
                // On Android a short pause follows the detail swap before the menu is hidden.
                if (Device.RuntimePlatform == Device.Android)
                    await Task.Delay(10);
                IsPresented = false;
            }
        }
    }
}
