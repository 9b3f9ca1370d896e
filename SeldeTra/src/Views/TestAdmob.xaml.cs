/*
 * Code-behind for a content page that only loads its compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SeldeTra.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TestAdmob : ContentPage
	{
		public TestAdmob ()
		{
			InitializeComponent ();
		}
	}
}
