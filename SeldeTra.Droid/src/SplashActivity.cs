/*
 * Launcher activity shown with the splash theme that immediately starts MainActivity and finishes
 * itself.
 */
using Android.App;
using Android.OS;

namespace SeldeTra.Droid
{
    [Activity(Theme = "@style/ThemeSplash", MainLauncher = true, ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.SmallestScreenSize, NoHistory = true)]
    public class SplashActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            StartActivity(typeof(MainActivity));
            Finish();
            // Zero enter and exit animations make the switch to MainActivity instant, and
            // NoHistory keeps the splash off the back stack.
            OverridePendingTransition(0, 0);
        }
    }
}
