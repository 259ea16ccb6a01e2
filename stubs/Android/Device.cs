// Stand-in: one Android phone with this app installed. It keeps the app's data folder (ANDROID_DATA_DIR, else a
// fixed folder under the system temp folder), the settings a test or the launcher may set, and a log in plain
// lines of what the phone shows or does. It reads the app's resources, assets and manifest from the app's folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace AndroidStandIn
{
    public static class Device
    {
        public static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        /// <summary>The app's data folder: the setting ANDROID_DATA_DIR, else a fixed folder under the temp folder.</summary>
        public static string DataDir =>
            Environment.GetEnvironmentVariable("ANDROID_DATA_DIR") is { Length: > 0 } dir ? dir : Path.Combine(Path.GetTempPath(), "android-standin-data");

        public static string FilesDir => Directory.CreateDirectory(Path.Combine(DataDir, "files")).FullName;
        public static string SharedPrefsDir => Directory.CreateDirectory(Path.Combine(DataDir, "shared_prefs")).FullName;

        /// <summary>The folder the app was installed from: its Resources, Assets and Properties/AndroidManifest.xml.</summary>
        public static string AppDir => AppContext.BaseDirectory;

        public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.R;
        public static bool CanPinShortcuts { get; set; } = true;
        /// <summary>Actions that no installed app takes.</summary>
        public static HashSet<string> UnhandledActions { get; } = new HashSet<string>();

        public static List<string> Log { get; } = new List<string>();
        public static event Action<string>? Logged;
        /// <summary>Intents handed to other apps, in order.</summary>
        public static List<Intent> Intents { get; } = new List<Intent>();
        public static List<AlertDialog> Dialogs { get; } = new List<AlertDialog>();
        public static List<ShortcutInfo> Shortcuts { get; } = new List<ShortcutInfo>();
        /// <summary>What the activity in front shows.</summary>
        public static View? Screen { get; internal set; }

        public static void Record(string line)
        {
            Log.Add(line);
            Logged?.Invoke(line);
        }

        /// <summary>Clears the log and puts every setting back to its default.</summary>
        public static void Reset()
        {
            Log.Clear();
            Intents.Clear();
            Dialogs.Clear();
            Shortcuts.Clear();
            UnhandledActions.Clear();
            SdkInt = BuildVersionCodes.R;
            CanPinShortcuts = true;
            Java.Util.Locale.Default = new Java.Util.Locale("en", "US");
            Screen = null;
        }

        static XDocument Manifest => XDocument.Load(Path.Combine(AppDir, "Properties", "AndroidManifest.xml"));

        public static string PackageName => (string)Manifest.Root!.Attribute("package")!;

        /// <summary>The home screen starts an activity of the app, as a launcher icon or a pinned shortcut does.</summary>
        public static void Launch(Intent intent) => Application.Context.StartActivity(intent);

        internal static void StartActivity(Intent intent)
        {
            if (intent.ComponentType is { } type && typeof(Activity).IsAssignableFrom(type))
            {
                Record($"activity started: {type.FullName} {intent}");
                var activity = (Activity)Activator.CreateInstance(type)!;
                activity.Intent = intent;
                activity.Create();
                return;
            }
            if (intent.Action != null && UnhandledActions.Contains(intent.Action))
                throw new ActivityNotFoundException($"No Activity found to handle {intent}");
            Intents.Add(intent);
            Record(intent.Action == Intent.ActionChooser
                ? $"chooser \"{intent.GetStringExtra(Intent.ExtraTitle)}\": {intent.GetParcelableExtra(Intent.ExtraIntent)}"
                : $"intent: {intent}");
        }

        /// <summary>The user sets the stars of the rating bar on the dialog shown last.</summary>
        public static void SetStars(int stars) =>
            (Find<RatingBar>(Dialogs.Last().View) ?? throw new InvalidOperationException("no rating bar on the dialog")).Rating = stars;

        /// <summary>The user taps a button of the dialog shown last.</summary>
        public static void Tap(DialogButtonType button) => Dialogs.Last().GetButton((int)button)!.PerformClick();

        static T? Find<T>(View? view) where T : View =>
            view as T ?? (view as ViewGroup)?.Children.Select(c => Find<T>(c)).FirstOrDefault(v => v != null);

        /// <summary>The app's Resource class, named by its ResourceDesignerAttribute(IsApplication = true).</summary>
        static Type ResourceClass =>
            AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => (a, attr: a.GetCustomAttribute<ResourceDesignerAttribute>()))
                .Where(x => x.attr?.IsApplication == true)
                .Select(x => x.a.GetType(x.attr!.FullName))
                .FirstOrDefault(t => t != null) ?? throw new InvalidOperationException("the app's Resource class is not loaded");

        /// <summary>The name of a resource id of a kind (String, Raw, Drawable, Xml), through the app's Resource class.</summary>
        public static string ResourceName(string kind, int id) =>
            ResourceClass.GetNestedType(kind)?.GetFields().FirstOrDefault(f => f.IsLiteral && (int)f.GetRawConstantValue()! == id)?.Name
                ?? throw new InvalidOperationException($"Resources$NotFoundException: {kind} resource ID #0x{id:x}");

        /// <summary>The file of a resource in a folder of Resources (raw, drawable, xml), or null.</summary>
        public static string? ResourceFile(string folder, string name)
        {
            var dir = Path.Combine(AppDir, "Resources", folder);
            return Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").FirstOrDefault() : null;
        }

        public static string GetString(int id)
        {
            var name = ResourceName("String", id);
            var value = XDocument.Load(Path.Combine(AppDir, "Resources", "values", "strings.xml")).Root!
                .Elements("string").FirstOrDefault(e => (string?)e.Attribute("name") == name)?.Value
                ?? throw new InvalidOperationException($"Resources$NotFoundException: String resource ID #0x{id:x}");
            return value.Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n");
        }

        /// <summary>The file:// root and URI name of each path that the FileProvider of that authority declares.</summary>
        internal static IEnumerable<(string name, string root)> ProviderPaths(string authority)
        {
            var provider = Manifest.Descendants("provider")
                .FirstOrDefault(p => ((string?)p.Attribute(AndroidNs + "authorities"))?.Split(';').Contains(authority) == true)
                ?? throw new ArgumentException($"Couldn't find meta-data for provider with authority {authority}");
            var resource = (string)provider.Elements("meta-data")
                .First(m => (string?)m.Attribute(AndroidNs + "name") == "android.support.FILE_PROVIDER_PATHS").Attribute(AndroidNs + "resource")!;
            var paths = XDocument.Load(ResourceFile("xml", resource.Substring("@xml/".Length))!).Root!;
            return paths.Elements("files-path").Select(p => ((string)p.Attribute("name")!, Path.GetFullPath(Path.Combine(FilesDir, (string?)p.Attribute("path") ?? ""))));
        }
    }
}
