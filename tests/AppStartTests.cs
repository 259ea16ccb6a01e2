using System;
using System.Linq;
using Android.Content;
using AndroidStandIn;
using Xunit;

namespace Supernova.Tests
{
    public class AppStartTests : DeviceTest
    {
        [Fact]
        public void A1_launch_loads_the_page_from_Assets_with_JavaScript_on_and_the_bridge_as_Android()
        {
            Launch();
            Assert.Contains("page loaded: file:///android_asset/index.html (found), javascript on", Device.Log);
            Page("Alert", "Hello", true);
            Assert.Equal("toast (short): Hello", Device.Log.Last());
        }

        [Theory]
        [InlineData("300;360;420")]
        [InlineData(null)]
        public void A2_the_custom_time_is_set_by_script_once_the_page_has_loaded(string? customTime)
        {
            Launch(customTime);
            var scripts = Logged("script run");
            if (customTime == null)
                Assert.Empty(scripts);
            else
            {
                Assert.Equal(new[] { "script run: javascript:setCustomTime('300;360;420')" }, scripts);
                // The script line must come after the first page-loaded line, since setCustomTime
                // may only run once the page has loaded.
                Assert.True(Device.Log.IndexOf(scripts[0]) > Device.Log.FindIndex(l => l.StartsWith("page loaded")));
            }
        }

        [Fact]
        public void A10_the_donation_dialog_shows_until_the_user_donates()
        {
            Launch();
            Page("CheckDonation");
            Device.Tap(DialogButtonType.Negative);
            Page("CheckDonation");
            Assert.Equal(2, Device.Dialogs.Count);
            Device.Tap(DialogButtonType.Positive);
            Assert.Contains("custom tab: https://example.org/donate", Device.Log);
            Launch();
            Page("CheckDonation");
            // Still two, not three: after the Positive tap the relaunch's CheckDonation shows no
            // dialog, and the two earlier dialogs stay in Device.Dialogs across Launch.
            Assert.Equal(2, Device.Dialogs.Count);
        }

        [Fact]
        public void A1_the_rating_dialog_shows_on_the_third_launch_and_a_satisfied_rating_opens_the_store()
        {
            Launch();
            Launch();
            // Two launches show no dialog; only the third brings the rating dialog.
            Assert.Empty(Device.Dialogs);
            Launch();
            Assert.Equal("Rate Speech Timer", Device.Dialogs.Single().Title);
            Device.SetStars(5);
            Device.Tap(DialogButtonType.Positive);
            Assert.Equal("market://details?id=tk.supernova.tmtimer", Device.Intents.Single().Data?.ToString());
        }
    }
}
