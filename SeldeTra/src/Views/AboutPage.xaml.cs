/*
 * Shows the app's name and version, and offers buttons to rate the app, open its store listing, or
 * set up the database tables again. The constructor starts a store version check without waiting
 * for it. When the device is online and the store version differs from the installed one, the user
 * is asked whether to update. Otherwise an in-app review is requested.
 */
using SeldeTra.Models;
using Plugin.LatestVersion;
using Plugin.StoreReview;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SeldeTra.Views
{
    public partial class AboutPage : ContentPage
    {
        public AboutPage()
        {
            InitializeComponent();

            this.lbVersion.Text = AppInfo.VersionString ?? "";
            this.lbAppName.Text = AppInfo.Name ?? "";

            // The constructor does not await this call, so the page appears before the check
            // finishes, and any exception inside it is swallowed by the empty catch.
            this.VerifyLasVersion();

            this.PbEval.Text = RssTranslate.getEvaluateText();
            this.PbMaj.Text = RssTranslate.getUpdateText();
        }

        private void PbInitAPP_Clicked(object sender, EventArgs e)
        {
            RssDB.InitDBTables();
        }

        async void VerifyLasVersion()
        {
            try
            {

                // Without internet access the method returns quietly, so there is neither an
                // update prompt nor a review request.
                if (Connectivity.NetworkAccess != NetworkAccess.Internet) return;

                string sVrsActual = CrossLatestVersion.Current.InstalledVersionNumber;

                var sVrsStore = await CrossLatestVersion
                    .Current
                    .GetLatestVersionNumber();

                // Any difference counts, not just a newer store version: installed "1.2" against
                // store "1.3" asks to update, and an empty store value falls through to the review
                // request.
                if(sVrsActual != sVrsStore && !String.IsNullOrEmpty(sVrsStore))
                {
                    var sMsg = RssTranslate.getUpdatingMsgText();
                    var response = await DisplayAlert(AppInfo.Name + " V" + AppInfo.VersionString, sMsg, "Yes", "No");
                    if (response)
                    {
                        await CrossLatestVersion
                            .Current
                            .OpenAppInStore();
                    }
                }
                else
                {
                    await CrossStoreReview
                        .Current
                        .RequestReview(false);
                }

            }
            catch { }
        }
        private void PbEval_Clicked(object sender, EventArgs e)
        {
            CrossStoreReview
                .Current
                .OpenStoreReviewPage(AppInfo.PackageName);
        }

        private async void PbMaj_Clicked(object sender, EventArgs e)
        {
            await CrossLatestVersion
                .Current
                .OpenAppInStore();
        }
    }
}
