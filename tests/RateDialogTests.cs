/*
 * Tests drive a five-star rating dialog on the simulated phone: each builds a dialog with chained
 * setters, calls ShowAfter, sets the star count and taps a button, then checks what the listeners
 * heard, which intents were sent and how many dialogs were shown. RatingActivity and
 * OverridingDialog record each callback together with the name of the first "n_" frame on the
 * stack, so a test can assert which binding handler dispatched it. Since ShowAfter counts accesses
 * across separate dialog objects, each test relies on the base class's fresh data folder to start
 * from zero.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using AndroidStandIn;
using Xunit;
using Zendedor.Com.Fivestarslibrary;

namespace Supernova.Tests
{
    /// <summary>An app's Activity that hears every rating, and through which binding handler each call came.</summary>
    public class RatingActivity : Activity, IReviewListener, INegativeReviewListener, IInAppReviewListener
    {
        public readonly List<string> Heard = new List<string>();
        public void OnReview(int p0) => Heard.Add($"review {p0} {Via()}");
        public void OnNegativeReview(int p0) => Heard.Add($"negative {p0} {Via()}");
        public void OnInAppReview() => Heard.Add($"in-app {Via()}");

        /// <summary>
        /// Walks the current stack from the innermost frame and takes the first method name
        /// starting with "n_", e.g. "via n_OnReview_I"; if no such frame exists, FirstOrDefault
        /// yields null and the result is just "via ".
        /// </summary>
        internal static string Via() =>
            "via " + new System.Diagnostics.StackTrace().GetFrames().Select(f => f.GetMethod()?.Name).FirstOrDefault(n => n != null && n.StartsWith("n_"));
    }

    /// <summary>A managed subclass whose OnClick override Java reaches, and which calls the base.</summary>
    public class OverridingDialog : FiveStarsDialog
    {
        public readonly List<string> Clicks = new List<string>();
        public OverridingDialog(Context context, string supportEmail) : base(context, supportEmail) { }

        /// <summary>
        /// Records the click before calling the base, so a test can check both that Java reached
        /// this override and that the base still rates.
        /// </summary>
        public override void OnClick(IDialogInterface? dialogInterface, int i)
        {
            Clicks.Add($"{i} {RatingActivity.Via()}");
            base.OnClick(dialogInterface, i);
        }
    }

    public class RateDialogTests : DeviceTest
    {
        readonly RatingActivity activity = new RatingActivity();

        /// <summary>
        /// With upper bound 3, these tests treat 4 and 5 stars as satisfied and 1 or 2 as
        /// dissatisfied.
        /// </summary>
        FiveStarsDialog Ask() =>
            new FiveStarsDialog(activity, "help@example.org").SetUpperBound(3)!.SetReviewListener(activity)!;

        [Fact]
        public void R1_setters_chain_on_one_object_and_the_dialog_shows_on_the_nth_access()
        {
            // A new dialog object each pass: the first ShowAfter(2) only counts the access, and
            // the second reaches 2 and shows, so the access count outlives the dialog instance.
            for (int access = 1; access <= 2; access++)
            {
                var dialog = new FiveStarsDialog(activity, "help@example.org");
                var returned = new[] { dialog.SetTitle("Rate"), dialog.SetRateText("Like it?"), dialog.SetUpperBound(3),
                    dialog.SetReviewListener(activity), dialog.SetNegativeReviewListener(activity) };
                Assert.All(returned, r => Assert.Same(dialog, r));
                dialog.ShowAfter(2);
                Assert.Equal(access == 2 ? 1 : 0, Device.Dialogs.Count);
            }
            Assert.Equal(new[] { "dialog shown: title \"Rate\" message \"Like it?\" views [text \"help@example.org\", rating bar 5 stars] "
                + "buttons [Positive \"Ok\", Neutral \"Not now\", Negative \"Never\"]" }, Logged("dialog shown"));
        }

        [Fact]
        public void R1_after_n_days_mode_counts_one_access_a_day_and_the_star_colour_tints_the_bar()
        {
            // Both day-mode calls fall on the same day, so together they count once; the third,
            // default-mode call brings the count to 2 and shows.
            Ask().SetAfterNDaysMode(true)!.ShowAfter(2);
            Ask().SetAfterNDaysMode(true)!.ShowAfter(2);
            Assert.Empty(Device.Dialogs);
            // unchecked is needed because 0xFFFFC107 exceeds int.MaxValue; the cast gives the
            // negative ARGB int, which the log prints back as #FFFFC107.
            Ask().SetStarColor(unchecked((int)0xFFFFC107))!.ShowAfter(2);
            Assert.Contains("rating bar 5 stars tint #FFFFC107", Logged("dialog shown").Single());
        }

        [Fact]
        public void R2_a_satisfied_rating_reaches_the_review_listener_and_opens_the_store_page()
        {
            Ask().ShowAfter(1);
            Device.SetStars(4);
            Device.Tap(DialogButtonType.Positive);
            Assert.Equal(new[] { "review 4 via n_OnReview_I" }, activity.Heard);
            Assert.Equal("{act=android.intent.action.VIEW dat=market://details?id=tk.supernova.tmtimer}", Device.Intents.Single().ToString());
        }

        [Fact]
        public void R2_in_app_review_mode_calls_the_in_app_listener_instead_of_the_store()
        {
            Ask().SetInAppReviewMode(true)!.SetInAppReviewListener(activity)!.ShowAfter(1);
            Device.SetStars(5);
            Device.Tap(DialogButtonType.Positive);
            Assert.Equal(new[] { "review 5 via n_OnReview_I", "in-app via n_OnInAppReview" }, activity.Heard);
            Assert.Empty(Device.Intents);
        }

        [Fact]
        public void R3_a_dissatisfied_rating_reaches_the_negative_listener_else_mails_support()
        {
            Ask().SetNegativeReviewListener(activity)!.ShowAfter(1);
            Device.SetStars(2);
            Device.Tap(DialogButtonType.Positive);
            Assert.Equal(new[] { "negative 2 via n_OnNegativeReview_I" }, activity.Heard);
            Assert.Empty(Device.Intents);

            // Force mode is needed here because the first rating would otherwise stop a second
            // dialog; with no negative listener set, one star falls back to mailing the support
            // address.
            Ask().SetForceMode(true)!.ShowAfter(1);
            Device.SetStars(1);
            Device.Tap(DialogButtonType.Positive);
            Assert.Equal("{act=android.intent.action.SENDTO dat=mailto:help@example.org}", Device.Intents.Single().ToString());
            Assert.Single(activity.Heard);
        }

        /// <summary>
        /// "Not now" (Neutral) lets the next ShowAfter(1) show again, giving 2 dialogs; "Never" and
        /// "Ok" stop later asks, giving 1; force mode adds one in every case.
        /// </summary>
        [Theory]
        [InlineData(DialogButtonType.Neutral, 2)]
        [InlineData(DialogButtonType.Negative, 1)]
        [InlineData(DialogButtonType.Positive, 1)]
        public void R4_only_later_asks_again_and_force_mode_always_asks(DialogButtonType button, int shownAfterNextAccess)
        {
            Ask().ShowAfter(1);
            Device.Tap(button);
            Ask().ShowAfter(1);
            Assert.Equal(shownAfterNextAccess, Device.Dialogs.Count);
            Ask().SetForceMode(true)!.ShowAfter(1);
            Assert.Equal(shownAfterNextAccess + 1, Device.Dialogs.Count);
        }

        [Fact]
        public void R5_a_managed_OnClick_override_runs_from_Java_and_its_base_call_still_rates()
        {
            var dialog = new OverridingDialog(activity, "help@example.org");
            dialog.SetReviewListener(activity)!.ShowAfter(1);
            Device.SetStars(5);
            Device.Tap(DialogButtonType.Positive);
            // -1 is Android's positive-button code, passed through from the Java-side click.
            Assert.Equal(new[] { "-1 via n_OnClick_Landroid_content_DialogInterface_I" }, dialog.Clicks);
            Assert.Equal(new[] { "review 5 via n_OnReview_I" }, activity.Heard);
        }
    }
}
