// App-store stand-in for Plugin.LatestVersion and Plugin.StoreReview: the store's version is the
// installed one unless a test sets another; opening the store or a review prints the store page.
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Plugin.LatestVersion
{
    public class LatestVersion
    {
        internal static string StorePage => "https://play.google.com/store/apps/details?id=" + AppInfo.PackageName;

        /// <summary>The version the store lists; null means the installed one. Only tests set it.</summary>
        public string StoreVersion { get; set; }

        public string InstalledVersionNumber => AppInfo.VersionString;

        public Task<string> GetLatestVersionNumber() => Task.FromResult(StoreVersion ?? InstalledVersionNumber);

        public Task OpenAppInStore()
        {
            Console.WriteLine("[store] " + StorePage);
            return Task.CompletedTask;
        }
    }

    public static class CrossLatestVersion
    {
        public static LatestVersion Current { get; } = new LatestVersion();
    }
}

namespace Plugin.StoreReview
{
    public class StoreReview
    {
        public void OpenStoreReviewPage(string appId) =>
            Console.WriteLine("[store review] https://play.google.com/store/apps/details?id=" + appId);

        public Task RequestReview(bool testMode)
        {
            Console.WriteLine("[store review] " + Plugin.LatestVersion.LatestVersion.StorePage);
            return Task.CompletedTask;
        }
    }

    public static class CrossStoreReview
    {
        public static StoreReview Current { get; } = new StoreReview();
    }
}
