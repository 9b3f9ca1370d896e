/*
 * Builds a bottom-tabbed page with one RssListe tab for each of the first three RssCateg rows from
 * the shared database, then starts a check that may prompt the user to update from the store. The
 * check is async void and is not awaited, so the constructor returns before it finishes and the
 * tabs show at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using static Xamarin.Forms.PlatformConfiguration.AndroidSpecific.TabbedPage;
using Xamarin.Forms.Xaml;

namespace SeldeTra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabbedPageRssListe : TabbedPage
    {
        public TabbedPageRssListe ()
        {
            InitializeComponent();

            On<Xamarin.Forms.PlatformConfiguration.Android>().SetToolbarPlacement(Xamarin.Forms.PlatformConfiguration.AndroidSpecific.ToolbarPlacement.Bottom);

            // Create Tabs
            List<Models.RssCateg> vRss = Models.RssDB.myDb.Table<Models.RssCateg>().Take(3).ToList();

            for (int i = 0; i < vRss.Count(); i++)
            {
                Children.Add(new RssListe(vRss[i].Title, vRss[i].ID_Categ, null));
            }          

            // Once a session, the News tabs offer the store's newer version.
            VerifyLasVersion();
        }


        private async void VerifyLasVersion() // verify the last version
        {
            try {
                // The static flag is set just before the prompt, so once it is true, later
                // instances skip the network and store lookup.
                if (Models.RssDB.NewRealeasShown) {
                    return;
                }

                if (Xamarin.Essentials.Connectivity.NetworkAccess != Xamarin.Essentials.NetworkAccess.Internet) {
                    return;
                }

              string sVrsActual = Plugin.LatestVersion.CrossLatestVersion.Current.InstalledVersionNumber;
              string sVrsStore = await Plugin.LatestVersion.CrossLatestVersion.Current.GetLatestVersionNumber();

              // Versions compare as plain strings, so any difference prompts, such as 1.2
              // installed against 1.3 in the store; an empty or null store result does not.
              if (sVrsActual != sVrsStore && !string.IsNullOrEmpty(sVrsStore)) {
                    Models.RssDB.NewRealeasShown = true;

                    string sMsgAr = " هناك إصدار جديد متاح من هذا التطبيق. هل ترغب في تحديث الآن";
                    string sMsgFr = "Une nouvelle version de cette application est disponible. Souhaitez-vous la mettre à jour maintenant ?";

                    // Arabic is the default message; only nFr switches it to French.
                    string sMsg = sMsgAr;

                    if (Models.RssDB.vAPPLang == Models.RssDB.nEnumLANG.nFr) {
                        sMsg = sMsgFr;
                    }

                    // The alert title joins the app name and version string; Yes opens the store
                    // listing.
                    if (await DisplayAlert(Xamarin.Essentials.AppInfo.Name + " V" + Xamarin.Essentials.AppInfo.VersionString,  sMsg, "Yes", "No")) {
                        await Plugin.LatestVersion.CrossLatestVersion.Current.OpenAppInStore();
                    }
                }
            }
            catch
            {

            }
        }

    }

}
