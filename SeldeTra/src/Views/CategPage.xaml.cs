/*
 * A XAML-compiled content page whose constructor only builds the components declared in its
 * markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SeldeTra.Models;
using static SeldeTra.Models.RssDB;

namespace SeldeTra.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CategPage : ContentPage
    {
        public CategPage()
        {
            InitializeComponent();
        }
    }
}
