/*
 * Draws an ad banner on Android for the shared Xamarin.Forms AdBanner element. The assembly
 * attribute registers this renderer for that element type. When an element is first attached, the
 * renderer builds a Google Mobile Ads AdView, maps the element's Size to an ad size and takes the
 * unit ID from the static Admob_ID.AdsBanner. If the renderer view is visible, it then requests an
 * ad and installs the AdView as the native control. Admob_ID.InitAdmob_ID must run before the
 * first banner renders, or the initial TEST banner ID is used.
 */
using Android.Util;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;

[assembly: ExportRenderer(typeof(SeldeTra.Models.AdBanner), typeof(SeldeTra.Droid.AdBanner_Droid))]
namespace SeldeTra.Droid
{
    /* Android visual component implementation of Ads Banner */
    public class AdBanner_Droid : ViewRenderer
    {
        Android.Content.Context context;
        /// <summary>
        /// Xamarin.Forms creates this renderer with the Android context, which the base
        /// ViewRenderer requires.
        /// </summary>
        public AdBanner_Droid(Android.Content.Context _context) : base(_context)
        {
            context = _context;
        }
        protected override void OnElementChanged(ElementChangedEventArgs<View> e)
        {
            base.OnElementChanged(e);

            // The banner is built only when there was no previous element, that is on first
            // attach; later element changes do nothing here.
            if (e.OldElement == null)
            {
                var vBanner = new Android.Gms.Ads.AdView(this.Context);

                // The cast holds because the ExportRenderer attribute binds this renderer to
                // AdBanner. Any Size value not listed falls to the standard Banner size.
                switch (((SeldeTra.Models.AdBanner)Element).Size)
                {
                    case Models.AdBanner.Sizes.Banner:
                        vBanner.AdSize = Android.Gms.Ads.AdSize.Banner;
                        break;
                    case Models.AdBanner.Sizes.LargeBanner:
                        vBanner.AdSize = Android.Gms.Ads.AdSize.LargeBanner;
                        break;
                    case Models.AdBanner.Sizes.MediumRectangle:
                        vBanner.AdSize = Android.Gms.Ads.AdSize.MediumRectangle;
                        break;
                    case Models.AdBanner.Sizes.FullBanner:
                        vBanner.AdSize = Android.Gms.Ads.AdSize.FullBanner;
                        break;
                    case Models.AdBanner.Sizes.Leaderboard:
                        vBanner.AdSize = Android.Gms.Ads.AdSize.Leaderboard;
                        break;
                    case Models.AdBanner.Sizes.SmartBanner:
                        vBanner.AdSize = Android.Gms.Ads.AdSize.SmartBanner;
                        break;
                    default:
                        vBanner.AdSize = Android.Gms.Ads.AdSize.Banner;
                        break;
                }

                // This is read at render time, so it holds whatever the last InitAdmob_ID call
                // set, or the TEST banner ID if that method has not run.
                vBanner.AdUnitId = Admob_ID.AdsBanner;

                // When the view is not visible, no request is made and no native control is set,
                // so the element shows nothing.
                if (Visibility == Android.Views.ViewStates.Visible)
                {
                    var adRequestBuilder = new Android.Gms.Ads.AdRequest.Builder();

                    adRequestBuilder.AddTestDevice("YOUR_TEST_DEVICE_ID_1");
                    adRequestBuilder.AddTestDevice("YOUR_TEST_DEVICE_ID_2");
                    vBanner.LoadAd(adRequestBuilder.Build());
                    // The AdView becomes the native view only after its ad request is started, and
                    // only in the visible branch.
                    SetNativeControl(vBanner);

                    // Minimum sizes are in pixels. Banner gets a 55 px minimum height,
                    // MediumRectangle gets 300 by 250 px, and the other sizes get no minimum.
                    if (vBanner.AdSize == Android.Gms.Ads.AdSize.Banner)
                    {
                        vBanner.SetMinimumHeight(55);
                    }
                    else if (vBanner.AdSize == Android.Gms.Ads.AdSize.MediumRectangle)
                    {
                        vBanner.SetMinimumHeight(250);
                        vBanner.SetMinimumWidth(300);
                    }
                }


            }
        }
    }
}
