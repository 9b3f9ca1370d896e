// Plays the phone: starts the activity marked MainLauncher, waits (bounded) until the News list
// has finished loading, prints the menu and the shown page's title with its rows, and exits.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using SeldeTra.Models;
using Xamarin.Forms;

var launcher = typeof(SeldeTra.Droid.MainActivity).Assembly.GetTypes()
    .Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
Android.App.Application.Context.StartActivity(launcher);

T OnMainThread<T>(Func<T> read)
{
    var result = new TaskCompletionSource<T>();
    new Handler(Looper.MainLooper).Post(() =>
    {
        try { result.SetResult(read()); }
        catch (Exception e) { result.SetException(e); }
    });
    return result.Task.Result;
}

// The list has loaded once its progress bar is hidden.
var deadline = DateTime.Now.AddSeconds(60);
while (DateTime.Now < deadline && OnMainThread(() =>
    !(Xamarin.Forms.Application.Current?.MainPage is MasterDetailPage main
      && ((NavigationPage)main.Detail).CurrentPage.FindByName<ProgressBar>("myProgressBar")?.IsVisible == false)))
    Thread.Sleep(200);

OnMainThread(() =>
{
    var main = (MasterDetailPage)Xamarin.Forms.Application.Current.MainPage;
    Console.WriteLine("Menu:");
    foreach (RssCateg item in main.Master.FindByName<ListView>("ListViewMenu").ItemsSource)
        Console.WriteLine("  " + item.Title);
    var page = ((NavigationPage)main.Detail).CurrentPage;
    Console.WriteLine($"Page: {page.Title}");
    foreach (RssItemsTitles row in (IEnumerable)page.FindByName<ListView>("listView").ItemsSource)
        Console.WriteLine($"  {row.PubDate,-9} {row.RssSource}: {row.Title}");
    return 0;
});
