using Android.App;
using Android.OS;

namespace SeldeTra.Droid
{
    [Activity(ConfigurationChanges = global::Android.Content.PM.ConfigChanges.ScreenSize | global::Android.Content.PM.ConfigChanges.Orientation)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            // The banner renderer reads the ad ids, so they are set before the app loads.
            Admob_ID.InitAdmob_ID();
            LoadApplication(new App());
        }
    }
}
