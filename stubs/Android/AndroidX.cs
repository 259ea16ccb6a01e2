// Stand-in: the AndroidX pieces the app calls (custom tabs, FileProvider, default preferences) and
// Xamarin.Essentials' FileSystem, on the device of Device.cs.
using System;
using System.IO;
using System.Linq;
using Android.Content;
using AndroidStandIn;

namespace AndroidX.Browser.CustomTabs
{
    public class CustomTabsIntent
    {
        public void LaunchUrl(Context context, Android.Net.Uri url) => Device.Record($"custom tab: {url}");

        public class Builder
        {
            public CustomTabsIntent Build() => new CustomTabsIntent();
        }
    }
}

namespace AndroidX.Core.Content
{
    public class FileProvider
    {
        /// <summary>
        /// content://AUTHORITY/NAME/RELATIVE-PATH for a file under a root that the provider of that authority declares
        /// in the app's manifest and paths resource; throws for an unknown authority or a file outside every root.
        /// </summary>
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            var path = Path.GetFullPath(file.AbsolutePath);
            foreach (var (name, root) in Device.ProviderPaths(authority))
                if (path.StartsWith(root.TrimEnd('/') + "/"))
                    return Android.Net.Uri.Parse($"content://{authority}/{Uri.EscapeDataString(name)}/"
                        + string.Join("/", Path.GetRelativePath(root, path).Split('/').Select(Uri.EscapeDataString)));
            throw new ArgumentException($"Failed to find configured root that contains {path}");
        }
    }
}

namespace AndroidX.Preference
{
    public static class PreferenceManager
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context) =>
            context.GetSharedPreferences(context.PackageName + "_preferences", FileCreationMode.Private);
    }
}

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        public static string AppDataDirectory => Device.FilesDir;
    }
}
