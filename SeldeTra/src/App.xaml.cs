/*
 * Sets up the app's colour and size resources, prepares the RssDB parameters, tables and
 * notifications, then shows MainPage. A separate timer routine runs a notification step on the
 * main thread, starts the next 30-second wait and bumps a counter.
 */
using Xamarin.Forms;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.ServiceModel.Syndication;
using SeldeTra.Views;
using SeldeTra.Models;

namespace SeldeTra
{
    public partial class App : Application
    {
        /// <summary>
        /// Number of notification cycles run so far, incremented on the main thread.
        /// </summary>
        int count = 0;

        public App()
        {
            InitializeComponent();

            // The resources are reset before MainPage is created, starting from the White theme
            // with Medium and Large sizes.
            AppColors.ResetDynamicRessources(nTheme.White, RssDB.nSize.Medium,
                                                           RssDB.nSize.Large);
            //Init Database
            RssDB.InitParamsAPP();
            RssDB.InitDBTables();
            RssDB.InitNotifications();

            //Start application
            MainPage = new MainPage();

        }

        protected override void OnStart()
        {
            // Handle when your app starts
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        private void _ScheduleNotification()
        {
            // Returning false makes each timer fire only once; the repeat comes from the recursive
            // call, so cycles run about 30 seconds apart.
            Device.StartTimer(TimeSpan.FromSeconds(30), () =>
            {
                // The callback starts a task on the default scheduler, which then posts the work
                // back to the main thread.
                Task.Factory.StartNew(() =>
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        __PerformNotification();
                        _ScheduleNotification();
                        count++;
                    });
                },
                CancellationToken.None,
                TaskCreationOptions.DenyChildAttach,
                TaskScheduler.Default);

                return false;
            });
        }

        private void __PerformNotification()
        {
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }
    }
}
