// Stand-in for Android.Views and the ad service (Android.Gms.Ads): a native view, and an ad view
// that prints the unit id and size it shows.
using System;
using Android.Content;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    public class View
    {
        public View(Context context) => Context = context;

        public Context Context { get; }
        public ViewStates Visibility { get; set; } = ViewStates.Visible;
        public int MinimumHeight { get; private set; }
        public int MinimumWidth { get; private set; }

        public void SetMinimumHeight(int minHeight) => MinimumHeight = minHeight;
        public void SetMinimumWidth(int minWidth) => MinimumWidth = minWidth;
    }
}

namespace Android.Gms.Ads
{
    public sealed class AdSize
    {
        AdSize(string name, int width, int height)
        {
            Name = name;
            Width = width;
            Height = height;
        }

        public string Name { get; }
        public int Width { get; }
        public int Height { get; }

        public static readonly AdSize Banner = new AdSize("BANNER", 320, 50);
        public static readonly AdSize LargeBanner = new AdSize("LARGE_BANNER", 320, 100);
        public static readonly AdSize MediumRectangle = new AdSize("MEDIUM_RECTANGLE", 300, 250);
        public static readonly AdSize FullBanner = new AdSize("FULL_BANNER", 468, 60);
        public static readonly AdSize Leaderboard = new AdSize("LEADERBOARD", 728, 90);
        public static readonly AdSize SmartBanner = new AdSize("SMART_BANNER", -1, -2);

        public override string ToString() => $"{Name} {Width}x{Height}";
    }

    public class AdRequest
    {
        public class Builder
        {
            /// <summary>
            /// This stub ignores the device id and builds an empty request, whereas the real
            /// builder records test devices in the request.
            /// </summary>
            public Builder AddTestDevice(string deviceId) => this;
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdView : Android.Views.View
    {
        public AdView(Context context) : base(context)
        {
        }

        public AdSize AdSize { get; set; }
        public string AdUnitId { get; set; }

        /// <summary>
        /// Prints the unit id and size and requests nothing, unlike the real AdView, which fetches
        /// an ad.
        /// </summary>
        public void LoadAd(AdRequest request) => Console.WriteLine($"[ad banner] {AdUnitId} {AdSize}");
    }
}

namespace Android.Gms.Ads
{
    /// <summary>A full-screen ad: prints the unit id it shows.</summary>
    public class InterstitialAd
    {
        public InterstitialAd(Context context)
        {
        }

        public string AdUnitId { get; set; }
        public bool IsLoaded { get; private set; }

        /// <summary>
        /// Marks the ad loaded at once if a unit id is set; the real interstitial loads
        /// asynchronously, so IsLoaded turns true later.
        /// </summary>
        public void LoadAd(AdRequest request) => IsLoaded = AdUnitId != null;

        public void Show()
        {
            if (!IsLoaded) return;
            IsLoaded = false;
            Console.WriteLine($"[ad interstitial] {AdUnitId}");
        }
    }
}
