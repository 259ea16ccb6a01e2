using Android.App;
using Android.OS;
using Android.Webkit;
using Supernova.Generic;
using Supernova.Helpers;
using Zendedor.Com.Fivestarslibrary;

namespace tk.supernova.tmtimer
{
    /// <summary>
    /// MainActivity - hosts the timer page in a WebView, with CallJSInterface as its bridge, and asks for a rating.
    /// </summary>
    [Activity(Label = "@string/app_name", Icon = "@drawable/icon", MainLauncher = true)]
    public class MainActivity : Activity
    {
        // Stars above this count as a satisfied rating.
        private const int RATE_UPPER_BOUND = 3;
        // The rating dialog is asked for from this launch on.
        private const int RATE_AFTER_ACCESSES = 3;

        protected override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var webView = new WebView(this);
            webView.Settings.JavaScriptEnabled = true;
            webView.AddJavascriptInterface(new CallJSInterface(this), "Android");

            // A pinned shortcut carries the times of its timer; the page gets them once it has loaded.
            string customTime = Intent.GetStringExtra("customTime");
            if (customTime != null)
            {
                webView.SetWebViewClient(new JavaScriptWebViewClient($"javascript:setCustomTime('{customTime}')"));
            }
            SetContentView(webView);
            webView.LoadUrl("file:///android_asset/index.html");

            new FiveStarsDialog(this, GetString(Resource.String.support_email))
                .SetTitle(GetString(Resource.String.rate_title))
                .SetRateText(GetString(Resource.String.rate_text))
                .SetUpperBound(RATE_UPPER_BOUND)
                .ShowAfter(RATE_AFTER_ACCESSES);
        }
    }
}
