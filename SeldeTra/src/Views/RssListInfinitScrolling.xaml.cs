/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled at build time.
 */
using System.ServiceModel.Syndication;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SeldeTra.Views.CustomViews;

namespace SeldeTra.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RssListInfinitScrolling : ContentPage
	{
		public RssListInfinitScrolling ()
		{
			// Named XAML elements stay null until this call builds them.
			InitializeComponent ();
		}
 
	}
}
