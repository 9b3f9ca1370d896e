using Xamarin.Forms;

namespace SeldeTra.Models
{
    /// <summary>
    /// An ad banner; each platform draws it with its own renderer.
    /// </summary>
    public class AdBanner : View
    {
        public enum Sizes { Standardbanner, Banner, LargeBanner, MediumRectangle, FullBanner, Leaderboard, SmartBanner, SmartBannerPortrait }

        public static readonly BindableProperty SizeProperty =
            BindableProperty.Create(nameof(Size), typeof(Sizes), typeof(AdBanner), Sizes.Standardbanner);

        public Sizes Size
        {
            get { return (Sizes)GetValue(SizeProperty); }
            set { SetValue(SizeProperty, value); }
        }
    }
}
