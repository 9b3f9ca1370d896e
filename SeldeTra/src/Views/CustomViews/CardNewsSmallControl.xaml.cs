/*
 * A news card view with five string bindable properties: CommandId, Title, ImageUrl, PubDate and
 * RssSource. Each property's change callback copies the new value into a named element from the
 * XAML, such as a label, the image or both buttons. CommandId becomes the CommandParameter of the
 * share and browser buttons. Their click handlers read it back from the sending button and pass it
 * to the Xamarin.Essentials share sheet or browser. The card keeps no state of its own beyond
 * these properties.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace SeldeTra.Views.CustomViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CardNewsSmallControl : ContentView
    {
        public CardNewsSmallControl()
        {
            // This creates the named XAML elements that every change callback writes to, so it has
            // to run before any property is set.
            InitializeComponent();
        }

        /// <summary>
        /// The callback runs only when the stored value changes, so the default empty string alone
        /// never reaches the buttons.
        /// </summary>
        public static BindableProperty CommandIdProperty =
            BindableProperty.Create(nameof(CommandId),
                typeof(string),
                typeof(ContentView),
                string.Empty,
                BindingMode.OneWay,
                propertyChanged: HandleCommandIdPropertyChanged);

        public string CommandId
        {
            get { return (string)GetValue(CommandIdProperty); }
            set
            {
                // The equality guard only covers assignments through this property; bindings call
                // SetValue directly and skip it.
                if (value != CommandId)
                {
                    SetValue(CommandIdProperty, value);
                }
            }
        }

        private static void HandleCommandIdPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (CardNewsSmallControl)bindable;
            if (control != null)
            {
                // Both buttons get the same string, so sharing and browsing always act on one
                // link. For example, setting CommandId to an article link makes both buttons use
                // that link.
                control.PbShare.CommandParameter = (string)newValue;
                control.PbWebview.CommandParameter = (string)newValue;
            }
        }

        public static BindableProperty TitleProperty =
            BindableProperty.Create(nameof(Title),
                typeof(string),
                typeof(ContentView),
                string.Empty,
                BindingMode.OneWay,
                propertyChanged: HandleTitlePropertyChanged);

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set
            {
                if (value != Title)
                {
                    SetValue(TitleProperty, value);
                }
            }
        }

        private static void HandleTitlePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (CardNewsSmallControl)bindable;
            if (control != null)
            {
                // The same pattern applies to the other text properties: only the matching label
                // changes, and the other elements keep their values.
                control.CardTitle.Text = (string)newValue;
            }
        }

        public static BindableProperty ImageUrlProperty =
            BindableProperty.Create(nameof(ImageUrl),
                typeof(string),
                typeof(ContentView),
                string.Empty,
                BindingMode.OneWay,
                propertyChanged: HandleImageUrlPropertyChanged);

        public string ImageUrl
        {
            get { return (string)GetValue(ImageUrlProperty); }
            set
            {
                if (value != ImageUrl)
                {
                    SetValue(ImageUrlProperty, value);
                }
            }
        }

        private static void HandleImageUrlPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (CardNewsSmallControl)bindable;
            if (control != null)
            {
                // The string is converted implicitly to an ImageSource. An absolute non-file URI
                // loads from that address, and any other string is treated as a file name.
                control.CardImage.Source = (string)newValue;
            }
        }

        public static BindableProperty PubDateProperty =
            BindableProperty.Create(nameof(PubDate),
                typeof(string),
                typeof(ContentView),
                string.Empty,
                BindingMode.OneWay,
                propertyChanged: HandlePubDatePropertyChanged);

        public string PubDate
        {
            get { return (string)GetValue(PubDateProperty); }
            set
            {
                if (value != PubDate)
                {
                    SetValue(PubDateProperty, value);
                }
            }
        }

        private static void HandlePubDatePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (CardNewsSmallControl)bindable;
            if (control != null)
            {
                // The date is shown exactly as given, with no parsing or formatting.
                control.CardPubDate.Text = (string)newValue;
            }
        }



        public static BindableProperty RssSourceProperty =
            BindableProperty.Create(nameof(RssSource),
                typeof(string),
                typeof(ContentView),
                string.Empty,
                BindingMode.OneWay,
                propertyChanged: HandleRssSourcePropertyChanged);

        public string RssSource
        {
            get { return (string)GetValue(RssSourceProperty); }
            set
            {
                if (value != RssSource)
                {
                    SetValue(RssSourceProperty, value);
                }
            }
        }

        private static void HandleRssSourcePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (CardNewsSmallControl)bindable;
            if (control != null)
            {
                control.CardRssSource.Text = (string)newValue;
            }
        }

        private async void PbShare_Clicked(object sender, EventArgs e)
        {
            // The link is taken from the clicked button's CommandParameter rather than from
            // CommandId, so it matches what the change callback copied there.
            var httpString = ((sender as Button).CommandParameter).ToString();
            // The string is passed as the share request's Uri with a fixed title, and the platform
            // share sheet then shows its own targets.
            await Share.RequestAsync(new ShareTextRequest
            {
                Uri = httpString,
                Title = "Share Web-Link"
            });
        }
        private async void PbWebview_Clicked(object sender, EventArgs e)
        {
            // SystemPreferred opens the link in the platform's in-app browser where one exists.
            // The toolbar and control colours are only preferences that the platform may ignore.
            await Browser.OpenAsync((sender as Button).CommandParameter.ToString(), new BrowserLaunchOptions
            {
                LaunchMode = BrowserLaunchMode.SystemPreferred,
                TitleMode = BrowserTitleMode.Show,
                PreferredToolbarColor = Color.AliceBlue,
                PreferredControlColor = Color.Violet
            });
        }
    }
}
