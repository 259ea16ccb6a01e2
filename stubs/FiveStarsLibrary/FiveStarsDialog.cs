// Stand-in for the Java library that 001_Fivestarslibrary binds: the class zendedor.com.fivestarslibrary.FiveStarsDialog
// and its listener types, in the Java package's own names, written from the binding's documentation. The binding
// reaches it only through the VM of stubs/Android; its own calls to onClick and to the listeners go back through
// the VM, so that managed overrides and listeners run through the binding's connectors.
using System;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Widget;
using AndroidStandIn;

namespace zendedor.com.fivestarslibrary
{
    public interface ReviewListener
    {
        void onReview(int stars);
    }

    public interface NegativeReviewListener
    {
        void onNegativeReview(int stars);
    }

    public interface InAppReviewListener
    {
        void onInAppReview();
    }

    public class FiveStarsDialog
    {
        const string Preferences = "zendedor.com.fivestarslibrary";
        const string Disabled = "disabled";
        const string Accesses = "numOfAccess";
        const string LastAccessDay = "lastAccessDay";
        const string OnClick = "(Landroid/content/DialogInterface;I)V";

        readonly Context context;
        string? supportEmail, title = "Rate this app", rateText = "How much do you like this app?";
        string positiveButtonText = "Ok", neutralButtonText = "Not now", negativeButtonText = "Never";
        int upperBound = 3;
        int? starColor;
        bool afterNDaysMode, forceMode, inAppReviewMode;
        object? reviewListener, negativeReviewListener, inAppReviewListener;
        RatingBar? ratingBar;

        public FiveStarsDialog(Context context, string? supportEmail)
        {
            this.context = context;
            this.supportEmail = supportEmail;
        }

        public FiveStarsDialog setTitle(string? title) { this.title = title; return this; }
        public FiveStarsDialog setRateText(string? rateText) { this.rateText = rateText; return this; }
        public FiveStarsDialog setSupportEmail(string? supportEmail) { this.supportEmail = supportEmail; return this; }
        public FiveStarsDialog setUpperBound(int bound) { upperBound = bound; return this; }
        public FiveStarsDialog setStarColor(int color) { starColor = color; return this; }
        public FiveStarsDialog setAfterNDaysMode(bool afterNDaysMode) { this.afterNDaysMode = afterNDaysMode; return this; }
        public FiveStarsDialog setForceMode(bool isForceMode) { forceMode = isForceMode; return this; }
        public FiveStarsDialog setInAppReviewMode(bool inAppReviewMode) { this.inAppReviewMode = inAppReviewMode; return this; }
        public FiveStarsDialog setPositiveButtonText(string? text) { positiveButtonText = text ?? positiveButtonText; return this; }
        public FiveStarsDialog setNeutralButton(string? text) { neutralButtonText = text ?? neutralButtonText; return this; }
        public FiveStarsDialog setNegativeButtonText(string? text) { negativeButtonText = text ?? negativeButtonText; return this; }
        public FiveStarsDialog setReviewListener(object? listener) { reviewListener = listener; return this; }
        public FiveStarsDialog setNegativeReviewListener(object? listener) { negativeReviewListener = listener; return this; }
        public FiveStarsDialog setInAppReviewListener(object? listener) { inAppReviewListener = listener; return this; }

        ISharedPreferences Prefs => context.GetSharedPreferences(Preferences, FileCreationMode.Private);

        /// <summary>
        /// Counts this access (once a calendar day in after-N-days mode) and shows the dialog once the count has
        /// reached numberOfAccess, unless the user has rated or chosen never; force mode shows it all the same.
        /// </summary>
        public void showAfter(int numberOfAccess)
        {
            var prefs = Prefs;
            var today = DateTime.Today.ToString("yyyy-MM-dd");
            int accesses = prefs.GetInt(Accesses, 0);
            if (!afterNDaysMode || prefs.GetString(LastAccessDay, null) != today)
                accesses++;
            prefs.Edit().PutInt(Accesses, accesses).PutString(LastAccessDay, today).Apply();
            if (accesses >= numberOfAccess && (forceMode || !prefs.GetBoolean(Disabled, false)))
                show();
        }

        void show()
        {
            var layout = new LinearLayout(context);
            if (!string.IsNullOrEmpty(supportEmail))
                layout.AddView(new TextView(context) { Text = supportEmail });
            ratingBar = new RatingBar(context) { NumStars = 5, StepSize = 1 };
            if (starColor != null)
                ratingBar.ProgressTintList = ColorStateList.ValueOf(starColor.Value);
            layout.AddView(ratingBar);
            AlertDialog? dialog = null;
            EventHandler<DialogClickEventArgs> click = (sender, e) => JavaVM.CallMethod(this, "onClick", OnClick, dialog, e.Which);
            dialog = new AlertDialog.Builder(context)
                .SetTitle(title)
                .SetMessage(rateText)
                .SetView(layout)
                .SetPositiveButton(positiveButtonText, click)
                .SetNeutralButton(neutralButtonText, click)
                .SetNegativeButton(negativeButtonText, click)
                .Show();
        }

        /// <summary>
        /// Positive: above the upper bound the user is satisfied (review listener; in-app review or the store page),
        /// else dissatisfied (negative review listener, or an e-mail to support); either way not asked again.
        /// Neutral: asked again later. Negative: never asked again.
        /// </summary>
        public void onClick(object? dialogInterface, int which)
        {
            if (which == (int)DialogButtonType.Positive)
            {
                int stars = (int)(ratingBar?.Rating ?? 0);
                if (stars > upperBound)
                {
                    if (reviewListener != null)
                        JavaVM.CallMethod(reviewListener, "onReview", "(I)V", stars);
                    if (inAppReviewMode && inAppReviewListener != null)
                        JavaVM.CallMethod(inAppReviewListener, "onInAppReview", "()V");
                    else
                        context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + context.PackageName)));
                }
                else if (negativeReviewListener != null)
                    JavaVM.CallMethod(negativeReviewListener, "onNegativeReview", "(I)V", stars);
                else
                    context.StartActivity(new Intent(Intent.ActionSendto, Android.Net.Uri.Parse("mailto:" + supportEmail)));
            }
            if (which != (int)DialogButtonType.Neutral)
                Prefs.Edit().PutBoolean(Disabled, true).Apply();
        }
    }
}
