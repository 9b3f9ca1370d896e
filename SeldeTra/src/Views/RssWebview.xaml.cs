/*
 * Defines a list of RSS item titles labelled with a title and short name, and a page that shows a
 * given URL in a web view under a given title.
 */
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace SeldeTra.Views
{
/// <summary>
/// Items are added through the inherited list methods; the two labels describe the group as a
/// whole.
/// </summary>
public class PageTypeGroup : List<Models.RssItemsTitles>
   {
       public string GroupTitle {get;set;}
       public string GroupShortName {get;set;}

       public PageTypeGroup(string groupTitle, string shortName)
       {
           GroupTitle = groupTitle;
           GroupShortName = shortName;
       }

       public static IList<PageTypeGroup> All { get; private set; }
   }

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RssWebview : ContentPage
    {
        public RssWebview(string PageTitle,string URL)
        {
            // This must run first, because it creates myWebView from the XAML before the source is
            // assigned.
            InitializeComponent();
            Title = PageTitle;
            var uriSource = new UrlWebViewSource();
            uriSource.Url = URL;
            myWebView.Source = uriSource;
        }
    }
}
