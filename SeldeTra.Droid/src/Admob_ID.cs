/*
 * Picks one set of AdMob application, banner and interstitial IDs from the installed app's package
 * name and publishes them through static fields. InitAdmob_ID maps the package name to an nEnumAPP
 * value and copies that value's three constants into AdsAPPLICATION, AdsBanner and
 * AdsInterstitial. It then returns the application ID, and the banner renderer reads AdsBanner
 * later. Until the method runs, the fields hold the TEST set, and a package name that is not
 * listed also yields the TEST set.
 */
using SeldeTra.Models;

namespace SeldeTra.Droid
{
    /* ADMOB IDs for Banner/Interstitial */
    public class Admob_ID
    {
        // APP NEW TEST
        private const string TEST_AdsAPPLICATION = "ca-app-pub-3940256099942544/3419835294";
        /// <summary>
        /// The TEST constants serve as both the initial field values and the fallback for an
        /// unknown package name or enum value.
        /// </summary>
        private const string TEST_AdsBanner = "ca-app-pub-3940256099942544/6300978111";
        private const string TEST_AdsInterstitial = "ca-app-pub-3940256099942544/1033173712";
        private const string TEST_InterstitialVideo = "ca-app-pub-3940256099942544/8691691433";

        // APP NEW
        private const string MAR_AdsAPPLICATION = "YOUR_MAR_ADMOB_APP_ID";
        /// <summary>
        /// Each region prefix has an application, a banner and an interstitial constant.
        /// InitAdmob_ID always copies a whole triple, so the three published IDs come from the same
        /// region.
        /// </summary>
        private const string MAR_AdsBanner = "YOUR_MAR_ADMOB_BANNER_ID";
        private const string MAR_AdsInterstitial = "YOUR_MAR_ADMOB_INTERSTITIAL_ID";


        private const string ALG_AdsAPPLICATION = "YOUR_ALG_ADMOB_APP_ID";
        private const string ALG_AdsBanner = "YOUR_ALG_ADMOB_BANNER_ID";
        private const string ALG_AdsInterstitial = "YOUR_ALG_ADMOB_INTERSTITIAL_ID";

        private const string TUN_AdsAPPLICATION = "YOUR_TUN_ADMOB_APP_ID";
        private const string TUN_AdsBanner = "YOUR_TUN_ADMOB_BANNER_ID";
        private const string TUN_AdsInterstitial = "YOUR_TUN_ADMOB_INTERSTITIAL_ID";

   
        private const string EGY_AdsAPPLICATION = "YOUR_EGY_ADMOB_APP_ID";
        private const string EGY_AdsBanner = "YOUR_EGY_ADMOB_BANNER_ID";
        private const string EGY_AdsInterstitial = "YOUR_EGY_ADMOB_INTERSTITIAL_ID";

        private const string SAR_AdsAPPLICATION = "YOUR_SAR_ADMOB_APP_ID";
        private const string SAR_AdsBanner = "YOUR_SAR_ADMOB_BANNER_ID";
        private const string SAR_AdsInterstitial = "YOUR_SAR_ADMOB_INTERSTITIAL_ID";
        
        private const string FRA_AdsAPPLICATION = "YOUR_FRA_ADMOB_APP_ID"; 
        private const string FRA_AdsBanner = "YOUR_FRA_ADMOB_BANNER_ID";
        private const string FRA_AdsInterstitial = "YOUR_FRA_ADMOB_INTERSTITIAL_ID";
        
        
        private const string BLG_AdsAPPLICATION = "YOUR_BLG_ADMOB_APP_ID";
        private const string BLG_AdsBanner = "YOUR_BLG_ADMOB_BANNER_ID";
        private const string BLG_AdsInterstitial = "YOUR_BLG_ADMOB_INTERSTITIAL_ID";
  
        private const string CAN_AdsAPPLICATION = "YOUR_CAN_ADMOB_APP_ID";
        private const string CAN_AdsBanner = "YOUR_CAN_ADMOB_BANNER_ID";
        private const string CAN_AdsInterstitial = "YOUR_CAN_ADMOB_INTERSTITIAL_ID"; 
        
        private const string UKI_AdsAPPLICATION = "YOUR_UKI_ADMOB_APP_ID";
        private const string UKI_AdsBanner = "YOUR_UKI_ADMOB_BANNER_ID";
        private const string UKI_AdsInterstitial = "YOUR_UKI_ADMOB_INTERSTITIAL_ID";

        /// <summary>
        /// Marks which ID set is active. It is public, starts at nTEST and is overwritten on every
        /// InitAdmob_ID call.
        /// </summary>
        public static nEnumAPP vAdsAPP = nEnumAPP.nTEST;
        /// <summary>
        /// This field is private, so callers see it only through InitAdmob_ID's return value.
        /// </summary>
        private static string AdsAPPLICATION = TEST_AdsAPPLICATION;
        /// <summary>
        /// This field is public and mutable. AdBanner_Droid reads it each time it builds an AdView.
        /// </summary>
        public static string AdsBanner = TEST_AdsBanner;
        public static string AdsInterstitial = TEST_AdsInterstitial;

        /// <summary>
        /// Returns the application ID for the running package and, as a side effect, sets vAdsAPP,
        /// AdsBanner and AdsInterstitial. For example, package com.akhbar.APP_INFO_TUN sets vAdsAPP
        /// to nTUN and jumps to the outer default. There the inner switch copies the three TUN
        /// constants and returns TUN_AdsAPPLICATION.
        /// </summary>
        public static string InitAdmob_ID()
        {
            // The reset comes first so that the outcome depends only on the package name, not on a
            // value left by an earlier call or set from outside.
            vAdsAPP = nEnumAPP.nTEST;

            // C# forbids falling through between non-empty cases, so each match sets vAdsAPP and
            // uses goto default to reach the shared copying logic. A package that is not listed
            // reaches default directly with vAdsAPP still nTEST.
            switch (Xamarin.Essentials.AppInfo.PackageName) {

                // The package suffix MAG maps to the nMAR set, as written here.
                case "com.akhbar.APP_INFO_MAG":
                    vAdsAPP = nEnumAPP.nMAR;
                    goto default;

                case "com.akhbar.APP_INFO_ALG":
                    vAdsAPP = nEnumAPP.nALG;
                    goto default;

                case "com.akhbar.APP_INFO_SAR":
                    vAdsAPP = nEnumAPP.nSAR;
                    goto default;

                case "com.akhbar.APP_INFO_TUN":
                    vAdsAPP = nEnumAPP.nTUN;
                    goto default;

                case "com.akhbar.APP_INFO_EGY":
                    vAdsAPP = nEnumAPP.nEGY;
                    goto default;

                case "com.akhbar.APP_INFO_FRA":
                    vAdsAPP = nEnumAPP.nFRA;
                    goto default;

                case "com.akhbar.APP_INFO_BLG":
                    vAdsAPP = nEnumAPP.nBLG;
                    goto default;

                case "com.akhbar.APP_INFO_CAN":
                    vAdsAPP = nEnumAPP.nCAN;
                    goto default;

                case "com.akhbar.APP_INFO_UKI":
                    vAdsAPP = nEnumAPP.nUKI;
                    goto default;

                default:

                    // Every branch of this switch assigns all three fields and returns, so control
                    // never leaves the outer switch without a return value.
                    switch (Admob_ID.vAdsAPP)
                    {
                        case nEnumAPP.nTEST:
                            AdsAPPLICATION = TEST_AdsAPPLICATION;
                            AdsBanner = TEST_AdsBanner;
                            AdsInterstitial = TEST_AdsInterstitial;
                            return AdsAPPLICATION;

                        case nEnumAPP.nMAR:
                            AdsAPPLICATION = MAR_AdsAPPLICATION;
                            AdsBanner = MAR_AdsBanner;
                            AdsInterstitial = MAR_AdsInterstitial;
                            return AdsAPPLICATION;

                        case nEnumAPP.nALG:
                            AdsAPPLICATION = ALG_AdsAPPLICATION;
                            AdsBanner = ALG_AdsBanner;
                            AdsInterstitial = ALG_AdsInterstitial;
                            return AdsAPPLICATION;

                        case nEnumAPP.nSAR:
                            AdsAPPLICATION = SAR_AdsAPPLICATION;
                            AdsBanner = SAR_AdsBanner;
                            AdsInterstitial = SAR_AdsInterstitial;
                            return AdsAPPLICATION;

                        case nEnumAPP.nTUN:
                            AdsAPPLICATION = TUN_AdsAPPLICATION;
                            AdsBanner = TUN_AdsBanner;
                            AdsInterstitial = TUN_AdsInterstitial;
                            return AdsAPPLICATION;

                        case nEnumAPP.nEGY:
                            AdsAPPLICATION = EGY_AdsAPPLICATION;
                            AdsBanner = EGY_AdsBanner;
                            AdsInterstitial = EGY_AdsInterstitial;
                            return AdsAPPLICATION;

                        case nEnumAPP.nFRA:
                            AdsAPPLICATION = FRA_AdsAPPLICATION;
                            AdsBanner = FRA_AdsBanner;
                            AdsInterstitial = FRA_AdsInterstitial;
                            return AdsAPPLICATION;

                        case nEnumAPP.nBLG:
                            AdsAPPLICATION = BLG_AdsAPPLICATION;
                            AdsBanner = BLG_AdsBanner;
                            AdsInterstitial = BLG_AdsInterstitial;
                            return AdsAPPLICATION;

                        case nEnumAPP.nCAN:
                            AdsAPPLICATION = CAN_AdsAPPLICATION;
                            AdsBanner = CAN_AdsBanner;
                            AdsInterstitial = CAN_AdsInterstitial;
                            return AdsAPPLICATION;

                        case nEnumAPP.nUKI:
                            AdsAPPLICATION = UKI_AdsAPPLICATION;
                            AdsBanner = UKI_AdsBanner;
                            AdsInterstitial = UKI_AdsInterstitial;
                            return AdsAPPLICATION;

                        // This branch is reached only by an nEnumAPP value not handled above, and
                        // it repeats the TEST assignment.
                        default:
                            AdsAPPLICATION = TEST_AdsAPPLICATION;
                            AdsBanner = TEST_AdsBanner;
                            AdsInterstitial = TEST_AdsInterstitial;
                            return AdsAPPLICATION;
                    }
            }
        }
    }
}
