/*
 * Defines the single call used to display an interstitial advertisement, leaving the display work
 * to each platform implementation.
 */
namespace SeldeTra.Models
{
    public interface IAdInterstitial
    {
        void ShowAd();
    }
}
