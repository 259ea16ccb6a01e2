// Stand-in: Android.App of the Android platform (Activity, Application, AlertDialog, PendingIntent), on the device of
// Device.cs. Dialogs are not drawn: they go to the device log, and the user's taps come from Device.Tap.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidStandIn;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string? Label { get; set; }
        public string? Icon { get; set; }
        public bool MainLauncher { get; set; }
    }

    public class Activity : Context
    {
        public Intent Intent { get; set; } = new Intent(Intent.ActionMain);

        protected virtual void OnCreate(Bundle? savedInstanceState)
        {
        }

        /// <summary>
        /// OnCreate always gets a null bundle here, while Android passes the saved state when it
        /// recreates an activity.
        /// </summary>
        internal void Create() => OnCreate(null);

        public void SetContentView(View view) => Device.Screen = view;
    }

    public class Application : Context
    {
        static Application? context;

        /// <summary>The app's process-wide context.</summary>
        public static Context Context => context ??= new Application();
    }

    [Flags]
    public enum PendingIntentFlags { UpdateCurrent = 0x8000000, Immutable = 0x4000000 }

    public class PendingIntent
    {
        public IntentSender IntentSender { get; } = new IntentSender();
        /// <summary>
        /// This stub ignores all its arguments and never broadcasts anything, unlike Android, where
        /// the pending intent sends that intent as a broadcast when it is fired.
        /// </summary>
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent();
    }

    public class AlertDialog : Java.Lang.Object, IDialogInterface
    {
        readonly Dictionary<int, Button> buttons = new Dictionary<int, Button>();

        AlertDialog(Builder b)
        {
            Title = b.Title;
            Message = b.Message;
            View = b.View;
            foreach (var (which, text, handler) in b.Buttons)
                buttons[which] = new Button(b.Context, text, () =>
                {
                    handler(this, new DialogClickEventArgs(which));
                    Dismiss();
                });
        }

        public string? Title { get; }
        public string? Message { get; }
        /// <summary>The dialog's own view, below the message.</summary>
        public View? View { get; }
        public bool IsShowing { get; private set; }

        public Button? GetButton(int whichButton) => buttons.TryGetValue(whichButton, out var b) ? b : null;

        public void Show()
        {
            IsShowing = true;
            Device.Dialogs.Add(this);
            Device.Record($"dialog shown: title \"{Title}\" message \"{Message}\" views [{View?.Describe()}] buttons ["
                + string.Join(", ", buttons.Select(b => $"{(DialogButtonType)b.Key} \"{b.Value.Text}\"")) + "]");
        }

        public void Dismiss()
        {
            if (IsShowing)
                Device.Record($"dialog dismissed: \"{Title}\"");
            IsShowing = false;
        }

        public class Builder
        {
            internal readonly Context Context;
            internal string? Title, Message;
            internal View? View;
            internal readonly List<(int, string, EventHandler<DialogClickEventArgs>)> Buttons = new List<(int, string, EventHandler<DialogClickEventArgs>)>();

            public Builder(Context context) { Context = context; }
            public Builder SetTitle(string? title) { Title = title; return this; }
            public Builder SetMessage(string? message) { Message = message; return this; }
            public Builder SetView(View view) { View = view; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogButtonType.Positive, text, handler);
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogButtonType.Neutral, text, handler);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => SetButton(DialogButtonType.Negative, text, handler);

            Builder SetButton(DialogButtonType which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                Buttons.Add(((int)which, text, handler));
                return this;
            }

            public AlertDialog Create() => new AlertDialog(this);

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }
}
