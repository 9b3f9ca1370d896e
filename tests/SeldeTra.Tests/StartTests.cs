/*
 * Checks the launched app's starting state: its edition, its menu and its first page. A second
 * test runs a copied build whose manifest names another package and checks from its printed output
 * that the ad ids follow the package name.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using SeldeTra.Droid;
using SeldeTra.Models;
using SeldeTra.Views;
using Xamarin.Forms;
using Xunit;

namespace SeldeTra.Tests
{
    public class StartTests
    {
        [Fact]
        public void The_launched_app_shows_the_menu_and_the_news_list_of_its_edition()
        {
            Phone.Launch();
            var menu = Phone.OnMain(() => ((MenuPage)Phone.Main.Master).FindByName<ListView>("ListViewMenu")
                .ItemsSource.Cast<RssCateg>().Select(c => c.Title).ToList());
            var shown = Phone.FirstShown;

            // The launched package is expected to run the nMAR edition.
            Assert.Equal(nEnumAPP.nMAR, RssDB.vAPPPays);
            // The first six menu titles are expected to be categories, and the rest are the pages
            // PageTests opens from the menu.
            Assert.Equal(new[] { "الرئيسية", "أخبار دولية", "رياضة", "تكنولوجيا", "صحة", "اقتصاد", "مفضلة", "مصادر", "شارك", "من نحن", "إعدادات" }, menu);
            Assert.IsType<RssListe>(shown);
            Assert.Equal("الرئيسية", shown.Title);
        }

        [Fact]
        public void The_ad_ids_follow_the_package_and_an_unknown_package_gets_the_test_ids()
        {
            Phone.Launch();
            // The launched package is expected to get the edition's own ad ids.
            Assert.Equal("YOUR_MAR_ADMOB_BANNER_ID", Admob_ID.AdsBanner);
            Assert.Equal("YOUR_MAR_ADMOB_INTERSTITIAL_ID", Admob_ID.AdsInterstitial);

            // The same start command, in a copy whose manifest names another package.
            var copy = Directory.CreateTempSubdirectory("seldetra-unknown").FullName;
            // Copies every file of the test output, keeping its relative path, so the copy can
            // start on its own.
            foreach (var file in Directory.GetFiles(AppContext.BaseDirectory, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(copy, Path.GetRelativePath(AppContext.BaseDirectory, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            var manifest = Path.Combine(copy, "AndroidManifest.xml");
            // Only the package name in the copied manifest changes; every other file in the copy
            // stays the same.
            File.WriteAllText(manifest, File.ReadAllText(manifest).Replace("com.akhbar.APP_INFO_MAG", "com.example.unknown"));
            // The copy gets its own data folder through XDG_DATA_HOME, so it does not share the
            // running app's store.
            var start = new ProcessStartInfo("dotnet", "example.dll") { WorkingDirectory = copy, RedirectStandardOutput = true };
            start.Environment["XDG_DATA_HOME"] = copy;
            using var example = Process.Start(start);
            // Reading all output before WaitForExit keeps a full output pipe from blocking the
            // child process.
            var printed = example.StandardOutput.ReadToEnd();
            example.WaitForExit();

            // The unknown package is expected to request a banner with this fixed id rather than
            // the edition's id. "Menu:" in the output shows the copy got as far as its menu.
            Assert.Contains("[ad banner] ca-app-pub-3940256099942544/6300978111 BANNER 320x50", printed);
            Assert.Contains("Menu:", printed);
        }
    }
}
