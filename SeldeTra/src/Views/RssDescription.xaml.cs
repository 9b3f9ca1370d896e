/*
 * Shows one RSS item in a card, either from an item passed in or by looking up its ID in the local
 * table, and lets the user share or open its link, resize the description text and add the item to
 * favorites. The description font size is reloaded from a stored preference each time the page
 * appears, and each size button changes the label and that preference by 4. On leaving, a shared
 * counter decides whether an interstitial ad is shown.
 */
using System;
using System.Linq;
using SeldeTra.Models;
using SeldeTra.Views.CustomViews;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SeldeTra.Views
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  
  public partial class RssDescription : ContentPage
  {
    RssItemsTitles vCurrentRssItemsTitles;

    public RssDescription (RssItemsTitles vRssItemsTitles)
    {
      InitializeComponent ();

      cardViewDESC.BindingContext = vRssItemsTitles;
      vCurrentRssItemsTitles = vRssItemsTitles;
      Title = vRssItemsTitles.RssSource;
    }

    public RssDescription (int IdTitle)
    {
      InitializeComponent();

      // First throws if no row has this ID.
      vCurrentRssItemsTitles = RssDB.myDb.Table<RssItemsTitles>().Where(row => row.ID == IdTitle).First();
      cardViewDESC.BindingContext = vCurrentRssItemsTitles;
      Title = vCurrentRssItemsTitles.RssSource;
    }

    protected override void OnAppearing()
    {
      base.OnAppearing();
      // A stored size overrides whatever size the layout set.
      labelDescription.FontSize = RssDB.fnGetParamInt( RssDB.nPrefrerences.DescriptionTextSize, 0 );
    }

    protected override void OnDisappearing()
    {
      // Counter values 0, 2 and 3 show an ad and 1 does not, so two of every three departures show
      // one.
      if (RssDB.iInterstetialShowing%3==0 || RssDB.iInterstetialShowing % 3==2)
      {
        DependencyService.Get<IAdInterstitial>().ShowAd();
        base.OnDisappearing();
      }
      RssDB.iInterstetialShowing++;
    }

    private async void PbShare_Clicked(object sender, EventArgs e)
    {
      // The button's CommandParameter carries the item's link.
      var vLink = ((Button)sender).CommandParameter.ToString();
      var vShareRequest = new ShareTextRequest
      {
        Uri = vLink,
        Title = "Share Web-Link"
      };
      await Share.RequestAsync( vShareRequest );
    }

    private async void PbWebview_Clicked(object sender, EventArgs e)
    {
			await Browser.OpenAsync( ((Button)sender).CommandParameter.ToString(), new BrowserLaunchOptions
      {
        LaunchMode = BrowserLaunchMode.SystemPreferred,
        TitleMode = BrowserTitleMode.Show,
        PreferredToolbarColor = Color.AliceBlue,
        PreferredControlColor = Color.Violet
      });
    }

    private void pbSizeUP_Clicked(object sender, EventArgs e)
    {
      // The check runs before the step, so a size of 28 still grows to 32.
      if (labelDescription.FontSize >= 30)
        return;

      labelDescription.FontSize += 4;
      var value = RssDB.fnGetParamInt(RssDB.nPrefrerences.DescriptionTextSize, 0);
      RssDB.fnSetParamInt(RssDB.nPrefrerences.DescriptionTextSize, value + 4);
    }

    private void pbSizeDOWN_Clicked(object sender, EventArgs e)
    {
      // A size of 6 passes this check and drops to 2.
      if (labelDescription.FontSize <= 4)
        return;

      labelDescription.FontSize -= 4;
      var value = RssDB.fnGetParamInt(RssDB.nPrefrerences.DescriptionTextSize, 0);
      RssDB.fnSetParamInt(RssDB.nPrefrerences.DescriptionTextSize, value - 4);
    }

    private void pbAddRemoveFAV_Clicked(object sender, EventArgs e)
    {
      if( vCurrentRssItemsTitles!=null)
      RssDB.AddToFavorites(vCurrentRssItemsTitles);
    }
  }
}
