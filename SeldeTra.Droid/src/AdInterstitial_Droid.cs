using Android.Gms.Ads;
using SeldeTra.Models;
using Xamarin.Forms;

[assembly: Dependency(typeof(SeldeTra.Droid.AdInterstitial_Droid))]
namespace SeldeTra.Droid
{
    /* Android implementation of the interstitial ad */
    public class AdInterstitial_Droid : IAdInterstitial
    {
        InterstitialAd interstitialAd;

        public AdInterstitial_Droid()
        {
            interstitialAd = new InterstitialAd(Android.App.Application.Context);
            interstitialAd.AdUnitId = Admob_ID.AdsInterstitial;
            LoadAd();
        }

        void LoadAd()
        {
            interstitialAd.LoadAd(new AdRequest.Builder().Build());
        }

        /// <summary>
        /// Shows the loaded ad, then loads the next one.
        /// </summary>
        public void ShowAd()
        {
            if (interstitialAd.IsLoaded)
                interstitialAd.Show();
            LoadAd();
        }
    }
}
