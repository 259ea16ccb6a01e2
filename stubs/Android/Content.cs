// Stand-in: Android.Content, Android.Content.PM and Android.Net of the Android platform, on the device of Device.cs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using AndroidStandIn;

namespace Android.Content
{
    public enum FileCreationMode { Private = 0 }

    [Flags]
    public enum ActivityFlags { GrantReadUriPermission = 0x1, GrantWriteUriPermission = 0x2, NewDocument = 0x80000 }

    public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }

    public class ActivityNotFoundException : Exception
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }

    public interface IDialogInterface : Android.Runtime.IJavaObject
    {
    }

    public interface IDialogInterfaceOnClickListener : Android.Runtime.IJavaObject, Java.Interop.IJavaPeerable
    {
        void OnClick(IDialogInterface? dialog, int which);
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public class Context : Java.Lang.Object
    {
        public const string PowerService = "power";
        public const string VibratorService = "vibrator";
        public const string ShortcutService = "shortcut";

        public virtual string PackageName => Device.PackageName;

        public string GetString(int resId) => Device.GetString(resId);

        public object? GetSystemService(string name) => name switch
        {
            PowerService => new Android.OS.PowerManager(),
            VibratorService => new Android.OS.Vibrator(),
            ShortcutService => new Android.Content.PM.ShortcutManager(),
            _ => null,
        };

        /// <summary>
        /// The mode is ignored, and each call builds a new object that reads the file. On Android
        /// every call with the same name gives one shared object, so a value put through one is
        /// seen by the others at once.
        /// </summary>
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => new SharedPreferences(name);

        /// <summary>An intent for an Activity of the app creates it; any other goes to the app that takes it.</summary>
        public virtual void StartActivity(Intent intent) => Device.StartActivity(intent);
    }

    public interface ISharedPreferences : IDisposable
    {
        bool GetBoolean(string key, bool defValue);
        int GetInt(string key, int defValue);
        string? GetString(string key, string? defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutString(string key, string? value);
        void Apply();
        bool Commit();
    }

    /// <summary>Preferences kept in shared_prefs/NAME.xml of the data folder, in Android's own format.</summary>
    sealed class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        readonly string file;
        readonly Dictionary<string, object?> values = new Dictionary<string, object?>();

        public SharedPreferences(string name)
        {
            file = Path.Combine(Device.SharedPrefsDir, name + ".xml");
            if (File.Exists(file))
                foreach (var e in XDocument.Load(file).Root!.Elements())
                    values[(string)e.Attribute("name")!] = e.Name.LocalName switch
                    {
                        "boolean" => (bool)e.Attribute("value")!,
                        "int" => (int)e.Attribute("value")!,
                        _ => e.Value,
                    };
        }

        /// <summary>
        /// A stored value of another type gives the default here, where Android throws
        /// ClassCastException.
        /// </summary>
        T Get<T>(string key, T defValue) => values.TryGetValue(key, out var v) && v is T t ? t : defValue;
        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);
        public int GetInt(string key, int defValue) => Get(key, defValue);
        public string? GetString(string key, string? defValue) => values.TryGetValue(key, out var v) && v is string s ? s : defValue;
        /// <summary>
        /// Puts write straight into the values, so a get sees them before Apply or Commit.
        /// Android's editor holds them until then.
        /// </summary>
        public ISharedPreferencesEditor Edit() => this;

        ISharedPreferencesEditor Put(string key, object? value) { values[key] = value; return this; }
        public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
        public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
        /// <summary>
        /// A null value stays a key here and is written as an empty string. On Android, putting
        /// null removes the key.
        /// </summary>
        public ISharedPreferencesEditor PutString(string key, string? value) => Put(key, value);
        /// <summary>
        /// Writes the file before returning, where Android writes it in the background.
        /// </summary>
        public void Apply() => Commit();

        public bool Commit()
        {
            new XDocument(new XElement("map", values.Select(kv => kv.Value switch
            {
                bool b => new XElement("boolean", new XAttribute("name", kv.Key), new XAttribute("value", b ? "true" : "false")),
                int i => new XElement("int", new XAttribute("name", kv.Key), new XAttribute("value", i)),
                _ => new XElement("string", new XAttribute("name", kv.Key), kv.Value),
            }))).Save(file);
            return true;
        }

        public void Dispose() { }
    }

    public class IntentSender
    {
    }

    public class Intent
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendto = "android.intent.action.SENDTO";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { ComponentType = type; }

        public string? Action { get; private set; }
        public string? Type { get; private set; }
        public Android.Net.Uri? Data { get; private set; }
        public ActivityFlags Flags { get; private set; }
        /// <summary>The class of the app that the intent names, if it names one.</summary>
        public Type? ComponentType { get; }

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetType(string type) { Type = type; Data = null; return this; }
        public Intent SetDataAndType(Android.Net.Uri data, string? type) { Data = data; Type = type; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent PutExtra(string name, string? value) { extras[name] = value!; return this; }
        public Intent PutExtra(string name, Android.Net.Uri value) { extras[name] = value; return this; }
        public string? GetStringExtra(string name) => extras.TryGetValue(name, out var v) ? v as string : null;
        public object? GetParcelableExtra(string name) => extras.TryGetValue(name, out var v) ? v : null;

        public static Intent CreateChooser(Intent target, string? title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.extras[ExtraIntent] = target;
            chooser.extras[ExtraTitle] = title!;
            return chooser;
        }

        public override string ToString() =>
            "{" + string.Join(" ", new[]
            {
                Action == null ? null : "act=" + Action,
                Type == null ? null : "typ=" + Type,
                Data == null ? null : "dat=" + Data,
                ComponentType == null ? null : "cmp=" + ComponentType.FullName,
                Flags == 0 ? null : "flg=0x" + ((int)Flags).ToString("x", CultureInfo.InvariantCulture),
                extras.Count == 0 ? null : "extras={" + string.Join(", ", extras.Select(e => $"{e.Key}={e.Value}")) + "}",
            }.Where(p => p != null)) + "}";
    }
}

namespace Android.Content.PM
{
    public class ShortcutInfo
    {
        ShortcutInfo(Builder b) { Id = b.Id; ShortLabel = b.ShortLabel; LongLabel = b.LongLabel; Icon = b.Icon; Intent = b.Intent; }
        public string Id { get; }
        public string? ShortLabel { get; }
        public string? LongLabel { get; }
        public Android.Graphics.Drawables.Icon? Icon { get; }
        public Intent? Intent { get; }

        public class Builder
        {
            internal string Id;
            internal string? ShortLabel, LongLabel;
            internal Android.Graphics.Drawables.Icon? Icon;
            internal Intent? Intent;
            public Builder(Context context, string id) { Id = id; }
            public Builder SetShortLabel(string label) { ShortLabel = label; return this; }
            public Builder SetLongLabel(string label) { LongLabel = label; return this; }
            public Builder SetIcon(Android.Graphics.Drawables.Icon icon) { Icon = icon; return this; }
            public Builder SetIntent(Intent intent) { Intent = intent; return this; }
            public ShortcutInfo Build() => new ShortcutInfo(this);
        }
    }

    public class ShortcutManager
    {
        public bool IsRequestPinShortcutSupported => Device.CanPinShortcuts;

        /// <summary>The home screen pins the shortcut (the user accepts it).</summary>
        public bool RequestPinShortcut(ShortcutInfo shortcut, IntentSender? resultIntent)
        {
            // resultIntent is never sent here, and the shortcut is pinned without asking. Android
            // asks the user and sends it once the shortcut is pinned.
            if (!Device.CanPinShortcuts)
                return false;
            Device.Shortcuts.Add(shortcut);
            Device.Record($"shortcut pinned: {shortcut.Id} \"{shortcut.ShortLabel}\" icon {shortcut.Icon} {shortcut.Intent}");
            return true;
        }
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + string.Join("/", file.AbsolutePath.Split('/').Select(System.Uri.EscapeDataString)));
        public override string ToString() => text;
    }
}
