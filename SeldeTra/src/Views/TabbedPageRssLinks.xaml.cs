/*
 * Builds a tabbed page with one CategLinksPage tab per RssCateg row read from the shared
 * Models.RssDB.myDb table, with the Android tab bar placed at the top.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using static Xamarin.Forms.PlatformConfiguration.AndroidSpecific.TabbedPage;
using Xamarin.Forms.Xaml;

namespace SeldeTra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabbedPageRssLinks : TabbedPage
    {
        public TabbedPageRssLinks ()
        {
            InitializeComponent();

            On<Xamarin.Forms.PlatformConfiguration.Android>().SetToolbarPlacement(Xamarin.Forms.PlatformConfiguration.AndroidSpecific.ToolbarPlacement.Top);

            // Create Tabs
            List<Models.RssCateg> vRss = Models.RssDB.myDb.Table<Models.RssCateg>().ToList();

            for (int i = 0; i< vRss.Count(); i++)
            {
                // Each tab receives its row's category ID, title and icon, and tabs appear in the
                // order the query returns the rows.
                Children.Add(new CategLinksPage(vRss[i].ID_Categ, vRss[i].Title, vRss[i].Icon));
            }
        }
    }
}
