/*
 * Settings page that loads stored preferences into its pickers and toggles when built, and writes
 * each later change back through RssDB. After saving a text size, image size, colour theme or
 * font, each handler calls AppColors.ResetDynamicRessources with nTheme.White so the shared
 * resources are rebuilt. The notification toggle stores its flag and cancels notification 0 when
 * switched off. A second switch schedules a notification for one minute ahead, or cancels
 * notification 0.
 */
using SeldeTra.Models;
using SeldeTra.Notifications;
using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SeldeTra.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ParamsPage : ContentPage
	{
		/// <summary>
		/// One array feeds both size pickers, so saved sizes are matched against these exact
		/// strings.
		/// </summary>
		string[] arrSize = new string[] {"XXSmall", "XSmall", "Small", "Medium", "Large", "XLarge", "XXLarge" };
		public ParamsPage()
		{
			InitializeComponent();

			// Colors pointers initialization  
			themePicker1.ItemsSource = AppColors.ListPalettes;

			PickerImageSize.ItemsSource = arrSize;
			PickerTextSize.ItemsSource = arrSize;
			// Initialisation de la valeur courante
			string textSize = RssDB.fnGetParamStr(RssDB.nPrefrerences.TextSize, "Small");
			// Setting SelectedItem here changes the selected index, which can raise the change
			// handler and write the same value back.
			PickerTextSize.SelectedItem = textSize;

			string currentSize = RssDB.fnGetParamStr(RssDB.nPrefrerences.ImageSize, "Small");
			PickerImageSize.SelectedItem = currentSize;

			cbNotifications.IsToggled = RssDB.fnGetParamBool(RssDB.nPrefrerences.LocalNotification);
		}

		void PickerTextSize_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			// Relies on an item being selected, since there is no null check here.
			string currentSize = PickerTextSize.SelectedItem.ToString();
			RssDB.fnSetParamStr(RssDB.nPrefrerences.TextSize, currentSize);
			AppColors.ResetDynamicRessources(nTheme.White);
		}

		void PickerImageSize_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			string currentSize = PickerImageSize.SelectedItem.ToString();
			RssDB.fnSetParamStr(RssDB.nPrefrerences.ImageSize, currentSize);
			AppColors.ResetDynamicRessources(nTheme.White);
		}

		void themePicker1_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			// A null selection is ignored, so nothing is saved.
			if (themePicker1.SelectedItem == null)
				return;
			string currentTheme = themePicker1.SelectedItem.ToString();

			RssDB.fnSetParamStr(RssDB.nPrefrerences.ColorMode, currentTheme);
			AppColors.ResetDynamicRessources(nTheme.White);
		}

		void PickerFontName_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			if (PickerFontName.SelectedItem == null)
				return;

			string currentFont = PickerFontName.SelectedItem.ToString();
			RssDB.fnSetParamStr(RssDB.nPrefrerences.TextFont, currentFont);
			AppColors.ResetDynamicRessources(nTheme.White);
		}

		void cbNotifications_Toggled(System.Object sender, Xamarin.Forms.ToggledEventArgs e)
		{
			// Retrieve the toggle state
			bool notify = cbNotifications.IsToggled;
			// Save it
			RssDB.fnSetParamBool(RssDB.nPrefrerences.LocalNotification, notify);
			// Cancel notifications if necessary
			if (notify == false)
			{
				// Notification id 0 is the only id this page schedules or cancels.
				DependencyService.Get<ILocalNotificationService>().Cancel(0);
			}
		}

		void XXXSwichLabelControl_ValueToggled(System.Object sender, Xamarin.Forms.ToggledEventArgs e)
		{
			if (e.Value == true)
			{

				#region LocalNotification

				// The date is built from the month, day and year one minute ahead, so a time past
				// midnight pairs with the next day's date.
				DateTime nextMinute = DateTime.Now.AddMinutes(1);
				String dateStr = nextMinute.Date.Month.ToString("00") + "-" + nextMinute.Date.Day.ToString("00") + "-" + nextMinute.Date.Year.ToString();
				String currentTimeStr = nextMinute.ToString("HH:mm");

				string futurDate = dateStr + " " + currentTimeStr;
				// The string round trip drops the seconds: at 10:15:42 this yields 10:16:00.
				DateTime dateTime = DateTime.ParseExact(futurDate, "MM-dd-yyyy HH:mm", CultureInfo.InvariantCulture);


				string aditionalNotificationText = "My first notofication..." + futurDate;

				if (!String.IsNullOrEmpty(aditionalNotificationText))
				{
					// Cancelling first replaces any pending notification 0, so only one stays
					// scheduled.
					DependencyService.Get<ILocalNotificationService>().Cancel(0);
					DependencyService.Get<ILocalNotificationService>().LocalNotification("Local Notification", aditionalNotificationText, 0, dateTime);

					Application.Current.MainPage.DisplayAlert("Notifications", "Notifications automatiques activées " , "Ok");

				}
				#endregion

			}
			else
			{
				// Turning the switch off removes the scheduled notification without touching the
				// stored preference.
				DependencyService.Get<ILocalNotificationService>().Cancel(0);
			}
		}
	}
}
