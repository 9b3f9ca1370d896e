// Stand-in for the device side of Xamarin.Essentials: only the members the app calls, doing on
// this machine what the phone does (manifest, preferences file, app data folder, network state).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Xamarin.Essentials
{
    /// <summary>Package name, label and version, read from the Android manifest beside the program.</summary>
    public static class AppInfo
    {
        static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        static readonly Lazy<XElement> Manifest = new Lazy<XElement>(() =>
            XDocument.Load(Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml")).Root);

        public static string PackageName => (string)Manifest.Value.Attribute("package");
        public static string Name => (string)Manifest.Value.Element("application")?.Attribute(AndroidNs + "label");
        public static string VersionString => (string)Manifest.Value.Attribute(AndroidNs + "versionName");
    }

    /// <summary>The app's private data folder: one per package under the user's local data folder.</summary>
    public static class FileSystem
    {
        public static string AppDataDirectory
        {
            get
            {
                var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
                    Environment.SpecialFolderOption.Create), AppInfo.PackageName);
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
    }

    /// <summary>
    /// Settings kept in a file of the app data folder, so they last between runs. A key read with
    /// another type than it was stored with throws, as on the phone.
    /// </summary>
    public static class Preferences
    {
        static readonly object Gate = new object();
        static Dictionary<string, (string Type, string Value)> _all;
        static string FilePath => Path.Combine(FileSystem.AppDataDirectory, "preferences.xml");

        /// <summary>The stored settings, read from the file once.</summary>
        static Dictionary<string, (string Type, string Value)> All => _all ?? (_all = !File.Exists(FilePath)
            ? new Dictionary<string, (string, string)>()
            : XDocument.Load(FilePath).Root.Elements("pref").ToDictionary(
                e => (string)e.Attribute("key"), e => ((string)e.Attribute("type"), e.Value)));

        static void Store(string key, string type, string value)
        {
            lock (Gate)
            {
                All[key] = (type, value);
                new XDocument(new XElement("prefs", All.Select(p => new XElement("pref",
                    new XAttribute("key", p.Key), new XAttribute("type", p.Value.Type), p.Value.Value)))).Save(FilePath);
            }
        }

        static T Read<T>(string key, T defaultValue, Func<string, T> parse)
        {
            lock (Gate)
            {
                if (!All.TryGetValue(key, out var entry)) return defaultValue;
                if (entry.Type != typeof(T).Name)
                    throw new InvalidCastException($"Preference '{key}' is a {entry.Type}, not a {typeof(T).Name}.");
                return parse(entry.Value);
            }
        }

        public static void Set(string key, bool value) => Store(key, nameof(Boolean), value.ToString());
        public static void Set(string key, int value) => Store(key, nameof(Int32), value.ToString());
        public static void Set(string key, string value) => Store(key, nameof(String), value);
        public static bool Get(string key, bool defaultValue) => Read(key, defaultValue, bool.Parse);
        public static int Get(string key, int defaultValue) => Read(key, defaultValue, int.Parse);
        public static string Get(string key, string defaultValue) => Read(key, defaultValue, v => v);
    }

    public enum NetworkAccess { Unknown, None, Internet }

    /// <summary>Internet while a network interface other than loopback is up.</summary>
    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess =>
            NetworkInterface.GetAllNetworkInterfaces().Any(n => n.OperationalStatus == OperationalStatus.Up
                && n.NetworkInterfaceType != NetworkInterfaceType.Loopback) ? NetworkAccess.Internet : NetworkAccess.None;
    }

    public class ShareTextRequest
    {
        public string Title { get; set; }
        public string Uri { get; set; }
    }

    /// <summary>The share sheet: prints what it would offer.</summary>
    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            Console.WriteLine($"[share] {request.Title}: {request.Uri}");
            return Task.CompletedTask;
        }
    }

    public enum BrowserLaunchMode { SystemPreferred }
    public enum BrowserTitleMode { Default, Show }

    public class BrowserLaunchOptions
    {
        public BrowserLaunchMode LaunchMode { get; set; }
        public BrowserTitleMode TitleMode { get; set; }
        public System.Drawing.Color? PreferredToolbarColor { get; set; }
        public System.Drawing.Color? PreferredControlColor { get; set; }
    }

    /// <summary>The browser: prints the page it would open.</summary>
    public static class Browser
    {
        public static Task<bool> OpenAsync(string uri, BrowserLaunchOptions options)
        {
            Console.WriteLine($"[browser] {uri}");
            return Task.FromResult(true);
        }
    }
}
