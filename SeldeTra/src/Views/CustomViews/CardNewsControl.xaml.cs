/*
 * A news card view for Xamarin.Forms. Five string bindable properties each copy their new value
 * into a named element of the XAML layout when they change. CommandId is copied into the
 * CommandParameter of both buttons, so the two click handlers read the link from the button that
 * raised the event rather than from the property. One handler passes that text as a URI to the
 * platform share sheet. The other opens it in the system-preferred browser.
 */
using CardView;
using System;
using System.Drawing;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SeldeTra.Views.CustomViews
{
    public partial class CardNewsControl : ContentView
    {
        /// <summary>
        /// The link text for both buttons. It defaults to empty and binds two-way, and it reaches
        /// the buttons only through HandleCommandIdPropertyChanged.
        /// </summary>
        public static BindableProperty CommandIdProperty =
            BindableProperty.Create("CommandId", typeof(string), typeof(ContentView), string.Empty, BindingMode.TwoWay, propertyChanged: HandleCommandIdPropertyChanged);
        public string CommandId
        {
            get { return (string)GetValue(CommandIdProperty); }
            // The setter compares with string equality, so assigning the current value skips
            // SetValue and raises no change callback. The other four setters work the same way.
            set { if (value != CommandId) { SetValue(CommandIdProperty, value); } }
        }
        /// <summary>
        /// This is a static callback, so the control instance arrives as bindable. The as cast with
        /// its null check ignores any other object.
        /// </summary>
        private static void HandleCommandIdPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            CardNewsControl control = bindable as CardNewsControl;
            if (control != null)
            {
                // Both click handlers read their link from CommandParameter, so this copy is the
                // only path from CommandId to the share and browser actions.
                control.PbShare.CommandParameter = (string)newValue;
                control.PbWebview.CommandParameter = (string)newValue;
            }
        }

        public static BindableProperty TitleProperty =
            BindableProperty.Create("Title", typeof(string), typeof(ContentView), string.Empty, BindingMode.TwoWay, propertyChanged: HandleTitlePropertyChanged);
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { if (value != Title) { SetValue(TitleProperty, value); } }
        }
        private static void HandleTitlePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            CardNewsControl control = bindable as CardNewsControl;
            if (control != null)
            {
                // The title is shown as given, with no formatting or length limit.
                control.CardTitle.Text = (string)newValue;
            }
        }

        public static BindableProperty ImageUrlProperty =
            BindableProperty.Create("ImageUrl", typeof(string), typeof(ContentView), string.Empty, BindingMode.TwoWay, propertyChanged: HandleImageUrlPropertyChanged);
        public string ImageUrl
        {
            get { return (string)GetValue(ImageUrlProperty); }
            set { if (value != ImageUrl) { SetValue(ImageUrlProperty, value); } }
        }
        private static void HandleImageUrlPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            CardNewsControl control = bindable as CardNewsControl;
            if (control != null)
            {
                // The string converts implicitly to an ImageSource. An absolute URI that is not a
                // file URI loads from the web, and anything else is treated as a file.
                control.CardImage.Source = (string)newValue;
            }
        }

        public static BindableProperty PubDateProperty =
            BindableProperty.Create("PubDate", typeof(string), typeof(ContentView), string.Empty, BindingMode.TwoWay, propertyChanged: HandlePubDatePropertyChanged);
        public string PubDate
        {
            get { return (string)GetValue(PubDateProperty); }
            set { if (value != PubDate) { SetValue(PubDateProperty, value); } }
        }
        private static void HandlePubDatePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            CardNewsControl control = bindable as CardNewsControl;
            if (control != null)
            {
                // The date stays a string and is shown without parsing, so its format is whatever
                // the binding source supplies.
                control.CardPubDate.Text = (string)newValue;
            }
        }

        public static BindableProperty RssSourceProperty =
            BindableProperty.Create("RssSource", typeof(string), typeof(ContentView), string.Empty, BindingMode.TwoWay, propertyChanged: HandleRssSourcePropertyChanged);
        public string RssSource
        {
            get { return (string)GetValue(RssSourceProperty); }
            set { if (value != RssSource) { SetValue(RssSourceProperty, value); } }
        }
        private static void HandleRssSourcePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            CardNewsControl control = bindable as CardNewsControl;
            if (control != null)
            {
                control.CardRssSource.Text = (string)newValue;
            }
        }

        public CardNewsControl()
        {
            // This builds the named elements that every change callback writes to. Callbacks that
            // run before it would find those fields unset.
            InitializeComponent();
        }

        private async void PbShare_Clicked(object sender, EventArgs e)
        {
            // ToString throws here if CommandParameter is null. Because the handler is async void,
            // that exception is not returned to any caller.
            var uriTxt = ((Button)sender).CommandParameter.ToString();
            await Share.RequestAsync(new ShareTextRequest
            {
                Uri = uriTxt,
                Title = "Share Web-Link"
            });
        }

        private async void PbWebview_Clicked(object sender, EventArgs e)
        {
            // The link string goes directly to Browser.OpenAsync with no check that it is a valid
            // URI. The toolbar and control colours are only preferences that the platform browser
            // may apply.
            await Browser.OpenAsync(((Button)sender).CommandParameter.ToString(), new BrowserLaunchOptions
            {
                LaunchMode = BrowserLaunchMode.SystemPreferred,
                TitleMode = BrowserTitleMode.Show,
                PreferredToolbarColor = System.Drawing.Color.AliceBlue,
                PreferredControlColor = System.Drawing.Color.Violet
            });
        }
    }
}
