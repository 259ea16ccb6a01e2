using Android.App;
using Android.Content;
using AndroidX.Browser.CustomTabs;
using tk.supernova.tmtimer;
using PreferenceManager = AndroidX.Preference.PreferenceManager;

namespace Supernova.Generic
{
    /// <summary>
    /// Asks the user for a donation; CallJSInterface.CheckDonation shows it until "HasDonated" is set.
    /// </summary>
    public class Donations
    {
        private readonly Context context;

        public Donations(Context context)
        {
            this.context = context;
        }

        public void DisplayDonatePopUp()
        {
            new AlertDialog.Builder(context)
                .SetTitle(context.GetString(Resource.String.donate_title))
                .SetMessage(context.GetString(Resource.String.donate_message))
                .SetPositiveButton(context.GetString(Resource.String.donate_button), (sender, e) =>
                {
                    // Opens the donation page as OpenURL does, and stops the popup for good.
                    new CustomTabsIntent.Builder().Build().LaunchUrl(context, Android.Net.Uri.Parse(context.GetString(Resource.String.donate_url)));
                    using (var sharedPreferences = PreferenceManager.GetDefaultSharedPreferences(context))
                    {
                        sharedPreferences.Edit().PutBoolean("HasDonated", true).Apply();
                    }
                })
                // Closing it leaves the popup to be shown next time.
                .SetNegativeButton(context.GetString(Resource.String.donate_later), (sender, e) => { })
                .Show();
        }
    }
}
