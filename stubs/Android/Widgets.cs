// Stand-in: the views, toasts and WebView of the Android platform (Android.Views, Android.Widget, Android.Webkit,
// Android.Content.Res). Nothing is drawn: what the screen would show goes to the device log. The WebView does not
// render or run the page; CallFromPage is the host's part of the page calling the bridge.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Content.Res;
using AndroidStandIn;

namespace Android.Content.Res
{
    public class ColorStateList
    {
        ColorStateList(int color) { DefaultColor = color; }
        public int DefaultColor { get; }
        public static ColorStateList ValueOf(int color) => new ColorStateList(color);
    }
}

namespace Android.Views
{
    public class View
    {
        public View(Context context) { }
        /// <summary>What the view shows, for the device log.</summary>
        internal virtual string Describe() => GetType().Name;
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();
        public ViewGroup(Context context) : base(context) { }
        public IReadOnlyList<View> Children => children;
        public void AddView(View child) => children.Add(child);
        internal override string Describe() => string.Join(", ", children.Select(c => c.Describe()));
    }
}

namespace Android.Widget
{
    using Android.Views;

    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast
    {
        readonly string text;
        readonly ToastLength duration;
        Toast(string text, ToastLength duration) { this.text = text; this.duration = duration; }
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text, duration);
        public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast(context.GetString(resId), duration);
        public void Show() => Device.Record($"toast ({duration.ToString().ToLowerInvariant()}): {text}");
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
    }

    public class TextView : View
    {
        public TextView(Context context) : base(context) { }
        public string? Text { get; set; }
        internal override string Describe() => $"text \"{Text}\"";
    }

    public class Button : TextView
    {
        readonly Action? click;
        internal Button(Context context, string text, Action click) : base(context) { Text = text; this.click = click; }

        /// <summary>The user taps the button.</summary>
        public bool PerformClick()
        {
            click?.Invoke();
            return click != null;
        }
    }

    public class RatingBar : View
    {
        public RatingBar(Context context) : base(context) { }
        public int NumStars { get; set; } = 5;
        public float StepSize { get; set; } = 0.5f;
        public float Rating { get; set; }
        public ColorStateList? ProgressTintList { get; set; }

        internal override string Describe() =>
            $"rating bar {NumStars} stars" + (ProgressTintList == null ? "" : $" tint #{ProgressTintList.DefaultColor:X8}");
    }
}

namespace Android.Webkit
{
    using Android.Views;

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class JavascriptInterfaceAttribute : Attribute
    {
    }

    public interface IValueCallback
    {
    }

    public class WebSettings
    {
        public bool JavaScriptEnabled { get; set; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageFinished(WebView view, string url)
        {
        }
    }

    public class WebView : View
    {
        const string Assets = "file:///android_asset/";
        readonly Dictionary<string, Java.Lang.Object> interfaces = new Dictionary<string, Java.Lang.Object>();
        WebViewClient client = new WebViewClient();

        public WebView(Context context) : base(context) { }

        public WebSettings Settings { get; } = new WebSettings();

        public void AddJavascriptInterface(Java.Lang.Object obj, string interfaceName)
        {
            interfaces[interfaceName] = obj;
            Device.Record($"javascript interface: window.{interfaceName} = {obj.GetType().Name}");
        }

        public void SetWebViewClient(WebViewClient client) => this.client = client;

        /// <summary>A page of the app's Assets is looked up and reported, then the client hears it finished; a javascript: URL is run.</summary>
        public void LoadUrl(string url)
        {
            if (url.StartsWith("javascript:"))
            {
                Device.Record($"script run: {url}");
                return;
            }
            bool found = url.StartsWith(Assets) && File.Exists(Path.Combine(Device.AppDir, "Assets", url.Substring(Assets.Length)));
            Device.Record($"page loaded: {url} ({(found ? "found" : "not found")}), javascript {(Settings.JavaScriptEnabled ? "on" : "off")}");
            // Android loads the page asynchronously and calls OnPageFinished afterwards; here the
            // client hears it before LoadUrl returns.
            client.OnPageFinished(this, url);
        }

        /// <summary>
        /// Android hands the script's result to the callback; this stub ignores the callback and
        /// never calls it.
        /// </summary>
        public void EvaluateJavascript(string script, IValueCallback? resultCallback) => Device.Record($"script run: {script}");

        /// <summary>
        /// The host's part of the page calling window.NAME.METHOD(args): only methods that carry both [Export] and
        /// [JavascriptInterface] are reachable, and only with JavaScript on.
        /// </summary>
        public object? CallFromPage(string interfaceName, string method, params object?[] args)
        {
            if (!Settings.JavaScriptEnabled || !interfaces.TryGetValue(interfaceName, out var target))
                throw new MissingMemberException($"Uncaught ReferenceError: {interfaceName} is not defined");
            var m = target.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length
                    && x.GetCustomAttribute<Java.Interop.ExportAttribute>() != null && x.GetCustomAttribute<JavascriptInterfaceAttribute>() != null)
                ?? throw new MissingMethodException($"Uncaught TypeError: {interfaceName}.{method} is not a function");
            return JavaVM.Invoke(m, target, args);
        }
    }

    public class MimeTypeMap
    {
        /// <summary>
        /// Only these two extensions are known, so any other gives null here, while Android's own
        /// map knows many more types.
        /// </summary>
        static readonly Dictionary<string, string> types = new Dictionary<string, string>
        {
            ["xlsx"] = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
            ["html"] = "text/html",
        };

        public static MimeTypeMap Singleton { get; } = new MimeTypeMap();

        public string? GetMimeTypeFromExtension(string extension) =>
            types.TryGetValue(extension.ToLower(CultureInfo.InvariantCulture), out var t) ? t : null;

        /// <summary>The extension of the URL's file name, when that name has only the characters Android allows.</summary>
        public static string GetFileExtensionFromUrl(string url)
        {
            url = url.Split('#')[0].Split('?')[0];
            var name = url.Substring(url.LastIndexOf('/') + 1);
            return name.Contains('.') && Regex.IsMatch(name, @"^[a-zA-Z_0-9\.\-\(\)%]+$") ? name.Substring(name.LastIndexOf('.') + 1) : "";
        }
    }
}
