using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Webkit;
using AndroidStandIn;
using tk.supernova.tmtimer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Supernova.Tests
{
    /// <summary>Each test gets a phone with a fresh data folder and default settings.</summary>
    public abstract class DeviceTest : IDisposable
    {
        readonly string dataDir = Directory.CreateTempSubdirectory("supernova-test-").FullName;

        protected DeviceTest()
        {
            Environment.SetEnvironmentVariable("ANDROID_DATA_DIR", dataDir);
            Device.Reset();
        }

        /// <summary>The home screen starts MainActivity, as its icon or a pinned shortcut does.</summary>
        protected static void Launch(string? customTime = null)
        {
            var intent = new Intent(Application.Context, typeof(MainActivity)).SetAction(Intent.ActionMain);
            if (customTime != null)
                intent.PutExtra("customTime", customTime);
            Device.Launch(intent);
        }

        /// <summary>The page calls window.Android.METHOD(args) on the WebView that MainActivity shows.</summary>
        protected static void Page(string method, params object[] args) =>
            ((WebView)Device.Screen!).CallFromPage("Android", method, args);

        protected static string[] Logged(string prefix) => Device.Log.Where(l => l.StartsWith(prefix)).ToArray();

        public void Dispose() => Directory.Delete(dataDir, true);
    }
}
