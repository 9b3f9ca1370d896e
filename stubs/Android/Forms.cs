// Stand-in for the Forms Android platform: Forms.Init, the activity that loads the application,
// the main-thread platform services and ticker, and the screen that sends Appearing/Disappearing
// as pages are shown and hidden and creates the registered renderer of each view of a page shown.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }

    public static class Forms
    {
        internal static Android.Content.Context Context { get; private set; }

        public static void Init(Android.Content.Context activity, Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new AndroidPlatformServices();
            Device.Info = new AndroidDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, AndroidSystemResourcesProvider>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }

        class AndroidSystemResourcesProvider : ISystemResourcesProvider
        {
            /// <summary>
            /// Empty here, where Forms on Android fills it with the system text styles, so those
            /// style keys resolve to nothing.
            /// </summary>
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        class AndroidDeviceInfo : DeviceInfo
        {
            /// <summary>
            /// Fixed metrics of a 1080 by 1920 screen at scale 3, where Forms reads the device's
            /// display.
            /// </summary>
            public override Size PixelScreenSize => new Size(1080, 1920);
            public override Size ScaledScreenSize => new Size(360, 640);
            public override double ScalingFactor => 3;
        }

        class AndroidTicker : Ticker
        {
            Timer _timer;

            protected override void EnableTimer() =>
                _timer = new Timer(_ => Looper.MainLooper.Post(() => SendSignals()), null, 0, 16);

            protected override void DisableTimer()
            {
                _timer?.Dispose();
                _timer = null;
            }
        }

        /// <summary>The app's own store, where Forms keeps its image cache: a folder of the app's data folder.</summary>
        class AppStorageFile : IIsolatedStorageFile
        {
            static string FullPath(string path) =>
                Path.Combine(Xamarin.Essentials.FileSystem.AppDataDirectory, "isolated-storage", path);

            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(FullPath(path)));
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(FullPath(path)));
            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(FullPath(path)));

            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) =>
                Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(FullPath(path))));

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) =>
                Task.FromResult<Stream>(new FileStream(FullPath(path), mode, access));

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
                Task.FromResult<Stream>(new FileStream(FullPath(path), mode, access, share));
        }

        class AndroidPlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => !Looper.MainLooper.IsCurrentThread;
            public string RuntimePlatform => Device.Android;
            /// <summary>
            /// Always Light here, where Forms follows the system's dark or light setting.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public void BeginInvokeOnMainThread(Action action) => Looper.MainLooper.Post(action);

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(_ => Looper.MainLooper.Post(() =>
                {
                    if (!callback()) timer.Dispose();
                }), null, interval, interval);
            }

            public Ticker CreateTicker() => new AndroidTicker();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input) =>
                string.Concat(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: return 14;
                    case NamedSize.Medium: return 17;
                    case NamedSize.Large: return 22;
                    case NamedSize.Title: return 24;
                    case NamedSize.Caption: return 12;
                    default: return 16;
                }
            }

            public Color GetNamedColor(string name) => Color.Default;

            public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
            {
                using (var client = new HttpClient())
                    return new MemoryStream(await client.GetByteArrayAsync(uri));
            }

            public IIsolatedStorageFile GetUserStoreForApplication() => new AppStorageFile();
            /// <summary>
            /// Prints the address instead of opening it in a browser as Android would.
            /// </summary>
            public void OpenUriAction(Uri uri) => Console.WriteLine("[browser] " + uri);
            public void QuitApplication() => Environment.Exit(0);
            /// <summary>
            /// Gives an empty size instead of measuring a native view.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    interface IViewRenderer
    {
        void SetElement(VisualElement element);
    }

    public abstract class ViewRenderer<TView, TNativeView> : global::Android.Views.View, IRegisterable, IViewRenderer
        where TView : View where TNativeView : global::Android.Views.View
    {
        protected ViewRenderer(global::Android.Content.Context context) : base(context)
        {
        }

        public TView Element { get; private set; }
        public TNativeView Control { get; private set; }

        void IViewRenderer.SetElement(VisualElement element)
        {
            var oldElement = Element;
            Element = (TView)element;
            // Only records the element and its visibility; nothing is drawn or laid out, unlike a
            // real renderer.
            Visibility = element.IsVisible ? global::Android.Views.ViewStates.Visible : global::Android.Views.ViewStates.Gone;
            OnElementChanged(new ElementChangedEventArgs<TView>(oldElement, Element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
        }

        protected void SetNativeControl(TNativeView control) => Control = control;
    }

    public abstract class ViewRenderer : ViewRenderer<View, global::Android.Views.View>
    {
        protected ViewRenderer(global::Android.Content.Context context) : base(context)
        {
        }
    }

    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        protected void LoadApplication(Application application)
        {
            Application.SetCurrentApplication(application);
            Screen.Show(application);
            application.SendStart();
        }
    }

    /// <summary>
    /// After each message of the main thread, finds the pages shown (top modal or main page, the
    /// menu and detail of a master-detail page, the current page of a navigation or tabbed page),
    /// sends Disappearing to those hidden and Appearing to those newly shown (enabling them on the
    /// platform, so that their dialogs are shown), and creates the
    /// registered renderer of each view of a page shown.
    /// </summary>
    static class Screen
    {
        static Application _application;
        static List<Page> _shown = new List<Page>();
        static readonly ConditionalWeakTable<VisualElement, object> Renderers = new ConditionalWeakTable<VisualElement, object>();

        public static void Show(Application application)
        {
            if (_application == null) Looper.MainLooper.MessageHandled += Refresh;
            _application = application;
            Refresh();
        }

        static void Refresh()
        {
            var modals = _application.NavigationProxy.ModalStack;
            var shown = new List<Page>();
            Collect(modals.Count > 0 ? modals[modals.Count - 1] : _application.MainPage, shown);

            foreach (var page in _shown.Except(shown).Reverse())
                page.SendDisappearing();
            var appeared = shown.Except(_shown).ToList();
            _shown = shown;
            foreach (var page in appeared)
            {
                page.IsPlatformEnabled = true;
                page.SendAppearing();
                CreateRenderers(page);
            }
        }

        static void Collect(Page page, List<Page> shown)
        {
            if (page == null) return;
            shown.Add(page);
            if (page is MasterDetailPage masterDetail)
            {
                Collect(masterDetail.Master, shown);
                Collect(masterDetail.Detail, shown);
            }
            else if (page is IPageContainer<Page> container)
            {
                Collect(container.CurrentPage, shown);
            }
        }

        static void CreateRenderers(Page page)
        {
            if (page is MasterDetailPage || page is IPageContainer<Page>) return;
            foreach (var element in page.Descendants().OfType<VisualElement>())
            {
                var rendererType = Registrar.Registered.GetHandlerType(element.GetType());
                if (rendererType == null || Renderers.TryGetValue(element, out _)) continue;
                var renderer = (IViewRenderer)Activator.CreateInstance(rendererType, Forms.Context);
                Renderers.Add(element, renderer);
                renderer.SetElement(element);
            }
        }
    }
}
