// Stand-in for the CardView UI package (no registry serves it): a card that shows its CardViewContent.
using Xamarin.Forms;

namespace CardView
{
    public class CardView : ContentView
    {
        public static readonly BindableProperty CardViewContentProperty = BindableProperty.Create(
            nameof(CardViewContent), typeof(View), typeof(CardView), null,
            propertyChanged: (bindable, oldValue, newValue) => ((CardView)bindable).Content = (View)newValue);

        public View CardViewContent
        {
            get => (View)GetValue(CardViewContentProperty);
            set => SetValue(CardViewContentProperty, value);
        }

        public bool CardViewHasShadow { get; set; }
    }
}
