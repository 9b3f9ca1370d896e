/*
 * Checks the app's ads by what the ad stubs print. Each test launches the app through Phone, takes
 * a mark of the output, drives pages on the main thread, and then searches only the text printed
 * after that mark. The interstitial test counts shown ads over three departures from one article.
 * The banner test pushes a page holding one visible and one hidden AdBanner, then looks for their
 * request lines.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using SeldeTra.Models;
using SeldeTra.Views;
using Xamarin.Forms;
using Xunit;

namespace SeldeTra.Tests
{
    public class AdsTests
    {
        [Fact]
        public void Leaving_an_article_shows_the_interstitial_on_two_departures_of_three()
        {
            Phone.Launch();
            var (carousel, article) = Phone.ServedArticle("articles", "First article");

            int mark = Phone.Mark();
            // Each pass opens the same article, checks its title and goes back; the assertion
            // below expects exactly two interstitials over these three departures.
            for (int departure = 0; departure < 3; departure++)
            {
                var page = Phone.OpenArticle(carousel, article);
                Assert.Equal("First article", Phone.OnMain(() => page.FindByName<Label>("labelTitle").Text));
                Phone.Back();
            }

            // The brackets are escaped so the pattern matches the literal prefix that
            // InterstitialAd.Show prints, not a character class.
            var shown = Regex.Matches(Phone.PrintedSince(mark), @"\[ad interstitial\] YOUR_MAR_ADMOB_INTERSTITIAL_ID").Count;
            Assert.Equal(2, shown);
        }

        [Fact]
        public void A_shown_banner_gets_its_size_and_the_edition_unit_and_a_hidden_one_makes_no_request()
        {
            Phone.Launch();
            int mark = Phone.Mark();
            var page = new ContentPage
            {
                Content = new StackLayout
                {
                    Children =
                    {
                        new AdBanner { Size = AdBanner.Sizes.MediumRectangle },
                        new AdBanner { Size = AdBanner.Sizes.Leaderboard, IsVisible = false }
                    }
                }
            };
            Phone.OnMain(() => Phone.Main.Detail.Navigation.PushAsync(page));
            Phone.Settle();
            Phone.Back();

            var printed = Phone.PrintedSince(mark);
            Assert.Contains("[ad banner] YOUR_MAR_ADMOB_BANNER_ID MEDIUM_RECTANGLE 300x250", printed);
            // A hidden banner must print no line at all, so its size name must not appear anywhere
            // in the output.
            Assert.DoesNotContain("LEADERBOARD", printed);
        }
    }
}
