/*
 * Runs the app once per test process and gives tests blocking access to it. Launch gives the run a
 * fresh data folder through XDG_DATA_HOME, records all console output, serves Feeds over HTTP on a
 * free loopback port, and answers every alert. It then starts the main launcher activity and waits
 * for the MainPage. Page reads and taps go through OnMain, which runs work on the UI thread and
 * waits for its result; navigation helpers then Settle or WaitUntil the screen catches up. The
 * helpers chain as ServeFeed, AddSource, SourcesTab, OpenSource and then OpenArticle, and the
 * assembly attribute runs tests one at a time because they all share these statics.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using SeldeTra.Views;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SeldeTra.Tests
{
    /// <summary>
    /// The app launched once, as the phone launches it, on a fresh data folder; what the screen
    /// printed; dialogs answered by the test; and feed files served on 127.0.0.1.
    /// </summary>
    static class Phone
    {
        /// <summary>
        /// Every character written to the console after Launch, guarded by its own lock. Mark
        /// offsets index into it, and the object also serves as the MessagingCenter subscriber.
        /// </summary>
        static readonly StringBuilder Printed = new StringBuilder();
        /// <summary>
        /// Maps a request path, with its slashes trimmed, to the RSS body served there. Storing a
        /// new body at the same path changes what the next request receives.
        /// </summary>
        public static readonly ConcurrentDictionary<string, string> Feeds = new ConcurrentDictionary<string, string>();
        /// <summary>
        /// Counts requests per trimmed path, including requests for paths that have no feed.
        /// </summary>
        public static readonly ConcurrentDictionary<string, int> Requests = new ConcurrentDictionary<string, int>();
        /// <summary>
        /// Holds each alert as "title: message". The list also serves as the lock for the launch
        /// flag.
        /// </summary>
        public static readonly List<string> Alerts = new List<string>();
        /// <summary>
        /// The answer given to every alert, so a page awaiting a yes/no choice continues with this
        /// value.
        /// </summary>
        public static bool AlertAnswer = true;
        public static string FeedRoot { get; private set; }
        static bool _launched;
        /// <summary>
        /// Set on the first OnMain run. Until then, OnMain always posts to the main looper.
        /// </summary>
        static Thread _mainThread;

        /// <summary>The page the app showed when it started.</summary>
        public static Page FirstShown { get; private set; }

        /// <summary>Launches the app on first call.</summary>
        public static void Launch()
        {
            lock (Alerts)
            {
                // Only the first caller launches the app; every later call returns here at once.
                if (_launched) return;
                _launched = true;
            }

            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("seldetra").FullName);
            // Wrapping the current console writer records output while still passing it through to
            // the original writer.
            Console.SetOut(new Tee(Console.Out));

            var listener = new HttpListener();
            int port = FreePort();
            FeedRoot = $"http://127.0.0.1:{port}/";
            // The feed URLs that tests build all start with this prefix, and StoreTests uses it to
            // tell added links apart from seeded ones.
            listener.Prefixes.Add(FeedRoot);
            listener.Start();
            // The listener loop runs on a pool thread for as long as the listener is listening.
            Task.Run(() => Serve(listener));

            // The app's alerts arrive as this message. Each one is recorded and answered with
            // AlertAnswer, which completes the page's awaited result.
            MessagingCenter.Subscribe<Page, AlertArguments>(Printed, "Xamarin.SendAlert", (page, args) =>
            {
                lock (Alerts) Alerts.Add(args.Title + ": " + args.Message);
                args.SetResult(AlertAnswer);
            });

            // Single fails unless exactly one activity in the app assembly is marked MainLauncher.
            var launcher = typeof(SeldeTra.Droid.MainActivity).Assembly.GetTypes()
                .Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Android.App.Application.Context.StartActivity(launcher);
            WaitUntil(() => Xamarin.Forms.Application.Current?.MainPage is MainPage);
            FirstShown = OnMain(() =>
            {
                // The lambda runs on the UI thread, so the thread is recorded here. Later OnMain
                // calls made from this thread then run directly instead of posting to themselves.
                _mainThread = Thread.CurrentThread;
                // The detail is a NavigationPage, and its root is the first page the app showed.
                return ((NavigationPage)Main.Detail).RootPage;
            });
        }

        public static MainPage Main => (MainPage)Xamarin.Forms.Application.Current.MainPage;

        /// <summary>The page on top of the shown navigation stack, or the top modal.</summary>
        public static Page Top => OnMain(() =>
        {
            var modals = Main.Navigation.ModalStack;
            // A modal, when one is open, covers the detail stack, so the last modal is the top
            // page.
            if (modals.Count > 0) return modals[modals.Count - 1];
            var page = ((NavigationPage)Main.Detail).CurrentPage;
            // For a tabbed page, the selected tab counts as the top page.
            return page is TabbedPage tabs ? tabs.CurrentPage : page;
        });

        public static T OnMain<T>(Func<T> read)
        {
            // On the main thread, posting and then blocking on Result would wait forever, so the
            // read runs inline instead.
            if (Thread.CurrentThread == _mainThread) return read();
            var result = new TaskCompletionSource<T>();
            new Handler(Looper.MainLooper).Post(() =>
            {
                // An exception is stored in the task, so Result rethrows it (wrapped in an
                // AggregateException) on the calling thread.
                try { result.SetResult(read()); }
                catch (Exception e) { result.SetException(e); }
            });
            return result.Task.Result;
        }

        /// <summary>
        /// The action overload returns a dummy 0 so it can reuse the generic path.
        /// </summary>
        public static void OnMain(Action act) => OnMain(() => { act(); return 0; });

        public static void WaitUntil(Func<bool> condition, int seconds = 30)
        {
            var deadline = DateTime.Now.AddSeconds(seconds);
            // Each check runs on the UI thread. The loop polls every 50 ms and fails the test once
            // the deadline, 30 seconds by default, has passed.
            while (!OnMain(condition))
            {
                Assert.True(DateTime.Now < deadline, "timed out waiting for the screen");
                Thread.Sleep(50);
            }
        }

        /// <summary>Lets the main thread run everything posted so far, timers included.</summary>
        public static void Settle(int milliseconds = 300)
        {
            // The sleep lets timers come due. The empty OnMain then returns only after the looper
            // has run everything queued ahead of it.
            Thread.Sleep(milliseconds);
            OnMain(() => 0);
        }

        /// <summary>What the screen printed since the mark.</summary>
        public static int Mark()
        {
            // For example, a mark of 120 followed by 30 more printed characters makes PrintedSince
            // return exactly those 30 characters.
            lock (Printed) return Printed.Length;
        }

        public static string PrintedSince(int mark)
        {
            lock (Printed) return Printed.ToString(mark, Printed.Length - mark);
        }

        /// <summary>Taps the menu entry with this title and waits until its page is shown.</summary>
        public static Page TapMenu(string title)
        {
            OnMain(() =>
            {
                var menu = ((MenuPage)Main.Master).FindByName<ListView>("ListViewMenu");
                var items = menu.ItemsSource.Cast<SeldeTra.Models.RssCateg>().ToList();
                // The tap goes to the row index of the menu category whose title matches, just as
                // a user tap on that row would.
                menu.NotifyRowTapped(items.FindIndex(c => c.Title == title), null);
            });
            Settle();
            // Returns the root of the detail navigation, which is the page the menu entry put
            // there.
            return OnMain(() => ((NavigationPage)Main.Detail).RootPage);
        }

        public static void Click(Page page, string toolbarItem) =>
            OnMain(() => ((IMenuItemController)page.ToolbarItems.Single(t => t.Text == toolbarItem || t.IconImageSource?.ToString().EndsWith(toolbarItem) == true)).Activate());

        /// <summary>Sources, the add button, the address, Save: returns the stored link.</summary>
        public static SeldeTra.Models.RssCategLinks AddSource(string address)
        {
            var sources = (TabbedPage)TapMenu("مصادر");
            // The add button is the zoom_in toolbar item on the first sources tab, so added links
            // go to that tab's category.
            Click(OnMain(() => sources.Children[0]), "zoom_in.png");
            WaitUntil(() => Main.Navigation.ModalStack.LastOrDefault() is AddRss);
            OnMain(() =>
            {
                var addRss = (AddRss)Main.Navigation.ModalStack.Last();
                addRss.FindByName<Entry>("dfRssUrl").Text = address;
                addRss.FindByName<Button>("btnAddRSS").SendClicked();
            });
            // The dialog closing shows that Save has finished.
            WaitUntil(() => Main.Navigation.ModalStack.Count == 0);
            // Returns the last stored link with this address, which is the newest one when an
            // address is added twice.
            return OnMain(() => SeldeTra.Models.RssDB.myDb.Table<SeldeTra.Models.RssCategLinks>().ToList().Last(l => l.UrlLinks == address));
        }

        public static void Push(Page page)
        {
            OnMain(() => Main.Detail.Navigation.PushAsync(page));
            // Settling after a push or pop lets the page's appearing work run before the test
            // reads it.
            Settle();
        }

        public static void Back()
        {
            OnMain(() => Main.Detail.Navigation.PopAsync());
            Settle();
        }

        /// <summary>The element of a list row that a tap would reach, the row showing this item.</summary>
        public static T InRow<T>(DataTemplate template, object item, Func<T, bool> pick) where T : Element
        {
            // Builds a fresh copy of the row rather than the on-screen one. Because the copy is
            // bound to the same item, its buttons and switches act on that item through their
            // bindings and handlers.
            var content = template.CreateContent();
            var row = content is ViewCell cell ? cell.View : (View)content;
            row.BindingContext = item;
            // The row itself is searched before its descendants, so a row that is itself a T is
            // returned.
            return new Element[] { row }.Concat(row.Descendants()).OfType<T>().First(pick);
        }

        /// <summary>The Sources tab of a category, pulled to refresh until it lists the link.</summary>
        public static CategLinksPage SourcesTab(SeldeTra.Models.RssCategLinks link)
        {
            var sources = (TabbedPage)TapMenu("مصادر");
            // Tabs are ordered by category ID starting at 1. For example, ID_Categ 1 selects tab
            // 0.
            var tab = OnMain(() => sources.Children.Cast<CategLinksPage>().ElementAt((int)link.ID_Categ - 1));
            // Triggers pull-to-refresh so the tab reloads its links from the store.
            OnMain(() => tab.FindByName<ListView>("listView_Links").SendRefreshing());
            WaitUntil(() => Links(tab).Any(l => l.ID_Link == link.ID_Link));
            return tab;
        }

        /// <summary>
        /// Reads page state without OnMain, so callers must already be on the UI thread, as in
        /// SetEnabled and inside WaitUntil. Returns an empty list while ItemsSource is unset.
        /// </summary>
        public static List<SeldeTra.Models.RssCategLinks> Links(CategLinksPage tab) =>
            (tab.FindByName<ListView>("listView_Links").ItemsSource as IEnumerable<SeldeTra.Models.RssCategLinks>)?.ToList()
            ?? new List<SeldeTra.Models.RssCategLinks>();

        /// <summary>Flips the switch of the link's row on its Sources tab.</summary>
        public static void SetEnabled(CategLinksPage tab, SeldeTra.Models.RssCategLinks link, bool enabled) => OnMain(() =>
        {
            var row = Links(tab).Single(l => l.ID_Link == link.ID_Link);
            // Toggling the switch in a row copy bound to the same link works through that switch's
            // binding and handler.
            InRow<Switch>(tab.FindByName<ListView>("listView_Links").ItemTemplate, row, _ => true).IsToggled = enabled;
        });

        /// <summary>Taps the link on its Sources tab and waits for the carousel of its items.</summary>
        public static RssListCarousel OpenSource(SeldeTra.Models.RssCategLinks link)
        {
            var tab = SourcesTab(link);
            OnMain(() =>
            {
                var list = tab.FindByName<ListView>("listView_Links");
                list.NotifyRowTapped(Links(tab).FindIndex(l => l.ID_Link == link.ID_Link), null);
            });
            // A carousel on top with a hidden progress bar shows that its items have finished
            // loading.
            WaitUntil(() => Top is RssListCarousel carousel && carousel.FindByName<ProgressBar>("myProgressBar").IsVisible == false);
            return (RssListCarousel)Top;
        }

        /// <summary>Serves a feed of one article, adds it as a source and opens its carousel.</summary>
        public static (RssListCarousel Carousel, SeldeTra.Models.RssItemsTitles Item) ServedArticle(string path, string title)
        {
            var carousel = OpenSource(AddSource(ServeFeed(path, path + " feed", (title, TimeSpan.FromHours(1)))));
            // Single checks that the carousel shows exactly the one served item.
            return (carousel, Items(carousel.FindByName<CarouselView>("myCarousel")).Single());
        }

        /// <summary>Taps "Source ..." on the carousel's item and waits for the article.</summary>
        public static RssDescription OpenArticle(RssListCarousel carousel, SeldeTra.Models.RssItemsTitles item)
        {
            OnMain(() => InRow<Button>(carousel.FindByName<CarouselView>("myCarousel").ItemTemplate, item, b => b.Text == "Source ...").SendClicked());
            WaitUntil(() => Top is RssDescription);
            return (RssDescription)Top;
        }

        public static List<SeldeTra.Models.RssItemsTitles> Items(ItemsView view) =>
            OnMain(() => ((IEnumerable<SeldeTra.Models.RssItemsTitles>)view.ItemsSource).ToList());

        public static List<SeldeTra.Models.RssItemsTitles> Items(ListView view) =>
            OnMain(() => ((IEnumerable<SeldeTra.Models.RssItemsTitles>)view.ItemsSource).ToList());

        /// <summary>Serves an RSS 2.0 file at the path, items given as (title, age).</summary>
        public static string ServeFeed(string path, string channel, params (string Title, TimeSpan Age)[] items)
        {
            // The channel's title and description are both set to the channel name.
            var xml = new StringBuilder($"<?xml version=\"1.0\"?><rss version=\"2.0\" xmlns:media=\"http://search.yahoo.com/mrss/\"><channel><title>{channel}</title><description>{channel}</description>");
            foreach (var (title, age) in items)
                xml.Append($"<item><title>{title}</title><link>{FeedRoot}{path}/{Uri.EscapeDataString(title)}</link>")
                   .Append($"<description>About {title}</description><pubDate>{(DateTime.UtcNow - age):R}</pubDate></item>");
            Feeds[path] = xml.Append("</channel></rss>").ToString();
            // Returns the full URL, which is what AddSource types into the dialog.
            return FeedRoot + path;
        }

        static void Serve(HttpListener listener)
        {
            while (listener.IsListening)
            {
                var context = listener.GetContext();
                // Trimming makes "/article" and "/article/" both look up the key "article". A
                // nested path such as an item link finds no feed and gets 404.
                var path = context.Request.Url.AbsolutePath.Trim('/');
                Requests.AddOrUpdate(path, 1, (_, n) => n + 1);
                if (Feeds.TryGetValue(path, out var body))
                {
                    var bytes = Encoding.UTF8.GetBytes(body);
                    context.Response.ContentType = "application/rss+xml";
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                // Closing the response sends it, whether it carries a body or only the 404 status.
                context.Response.Close();
            }
        }

        static int FreePort()
        {
            // Binding to port 0 makes the OS pick a free port. The socket is stopped at once so
            // that HttpListener can bind to that port.
            var socket = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }

        /// <summary>
        /// Only Write(char) and Write(string) are overridden. TextWriter's other write methods
        /// route through these, so all printed text is recorded.
        /// </summary>
        class Tee : TextWriter
        {
            readonly TextWriter _inner;
            public Tee(TextWriter inner) => _inner = inner;
            public override Encoding Encoding => _inner.Encoding;

            public override void Write(char value)
            {
                lock (Printed) Printed.Append(value);
                _inner.Write(value);
            }

            public override void Write(string value)
            {
                lock (Printed) Printed.Append(value);
                _inner.Write(value);
            }
        }
    }
}
