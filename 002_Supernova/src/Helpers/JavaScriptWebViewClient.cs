using Android.OS;
using Android.Webkit;

namespace Supernova.Helpers
{
    /// <summary>
    /// JavaScriptWebViewClient - webview client for injecting JavaScript
    /// </summary>
    public class JavaScriptWebViewClient : WebViewClient
    {
        /// <summary>
        /// Stores the script to run after every page load; the client holds only this one script.
        /// </summary>
        public JavaScriptWebViewClient(string script)
        {
            Script = script;
        }

        /// <summary>
        /// Gets or sets the script.
        /// </summary>
        /// <value>The script.</value>
        public string Script { get; set; }

        /// <see cref="M:Android.Webkit.WebViewClient.OnPageFinished"/>
        public override void OnPageFinished(WebView view, string url)
        {
            base.OnPageFinished(view, url);
            // API 19 added EvaluateJavascript; older versions can only run script through LoadUrl,
            // so Script must then carry a "javascript:" URL.
            if ((int)Build.VERSION.SdkInt >= 19)
            {
                view.EvaluateJavascript(Script, null);
            }
            else { view.LoadUrl(Script); }
        }
    }
}
