/*
 * Lets the user add a feed: the typed address is normalized, RssDB reads the channel's metadata,
 * and after the user confirms, the feed is stored as a news-category link and this modal page
 * closes. Any exception, including a malformed address, ends in a warning alert rather than
 * propagating.
 */
using System;

using SeldeTra.Models;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SeldeTra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddRss : ContentPage
    {
        public AddRss()
        {
            InitializeComponent();
        }

        async void btnAddRSS_Clicked(object sender, EventArgs e)
        {
            try
            {
                string RssLink = dfRssUrl.Text;
                if (string.IsNullOrEmpty(RssLink)) return;
                RssLink = RssLink.Trim();
                if (!RssLink.StartsWith("http")) RssLink = "https://" + RssLink;

                TimeSpan tsLoading = new TimeSpan(0);
                string RssSource = null;
                string channelDesc = null;
                string channelImgUrl = null;
                string channelLang = null;

                Uri uri = new Uri(RssLink);
                // The Uri constructor throws on unparsable input, which the catch turns into an
                // alert; the host serves as a provisional title.
                dfRssTitle.Text = uri.Host;

                // Fills the ref values and returns whether the feed could be read; the dialog then
                // shows the source name and load time.
                if (RssDB.fnGetChannelTitle(RssLink, ref tsLoading, ref RssSource, ref channelDesc,
                                                     ref channelImgUrl, ref channelLang))
                {
                    bool bCreatRss = await DisplayAlert(RssSource + " ts:" + tsLoading.ToString(),
                                        channelDesc, "Save", "Cancel");

                    if (bCreatRss)
                    {
                        var newLinkRss = new RssCategLinks()
                        {
                            ID_Categ = RssDB.nCategories.nNews,
                            UrlLinks = RssLink,
                            RssSource = RssSource,
                            Link_Enabled = true
                        };
                        RssDB.myDb.Insert(newLinkRss);
                        // The page closes only after a saved insert; choosing Cancel keeps it
                        // open.
                        await Application.Current.MainPage.Navigation.PopModalAsync();
                    }
                }
                else
                {
                    await DisplayAlert("Warning", "FeedRss Invalid !", "Cancel");
                }
                RssLink = null;
                RssSource = null;
            }
            catch (Exception ex)
            {
                await DisplayAlert("Warning", "FeedRss Invalid !" + ex.Message, "Cancel");
            }
        }

        void btnListRSS_Clicked(object sender, EventArgs e)
        {
        }
    }
}
