// Stand-in: Android.OS, Android.Media and Android.Graphics.Drawables of the Android platform, on the device of
// Device.cs: the SDK level is a device setting; wake locks, vibrations and sounds go to the device log.
using System;
using System.Globalization;
using AndroidStandIn;
using Android.Content;

namespace Android.OS
{
    public enum BuildVersionCodes { N = 24, O = 26, R = 30 }

    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => Device.SdkInt;
        }
    }

    public class Bundle
    {
    }

    public enum WakeLockFlags
    {
        [Obsolete("deprecated")] ScreenDim = 6,
    }

    public class PowerManager
    {
        public WakeLock NewWakeLock(WakeLockFlags levelAndFlags, string tag) => new WakeLock(levelAndFlags, tag);

        public class WakeLock
        {
            readonly WakeLockFlags flags;
            readonly string tag;
            int held;
            internal WakeLock(WakeLockFlags flags, string tag) { this.flags = flags; this.tag = tag; }

            public bool IsHeld => held > 0;

            public void Acquire()
            {
                held++;
                Device.Record($"wake lock acquired: {tag} ({flags})");
            }

            /// <summary>Releasing a lock that is not held throws, as on Android.</summary>
            public void Release()
            {
                if (held == 0)
                    throw new InvalidOperationException($"WakeLock under-locked {tag}");
                held--;
                Device.Record($"wake lock released: {tag}");
            }
        }
    }

    public class VibrationEffect
    {
        VibrationEffect(long milliseconds, int amplitude) { Milliseconds = milliseconds; Amplitude = amplitude; }
        internal long Milliseconds { get; }
        internal int Amplitude { get; }

        /// <summary>Added in API 26: on an older device the method does not exist.</summary>
        public static VibrationEffect CreateOneShot(long milliseconds, int amplitude) =>
            Device.SdkInt >= BuildVersionCodes.O ? new VibrationEffect(milliseconds, amplitude) : throw new MissingMethodException("No static method createOneShot(JI) below API 26");
    }

    public class Vibrator
    {
        public void Vibrate(VibrationEffect vibe) => Device.Record($"vibration: {vibe.Milliseconds} ms (VibrationEffect, amplitude {vibe.Amplitude})");

        [Obsolete("deprecated in API 26")]
        public void Vibrate(long milliseconds) => Device.Record($"vibration: {milliseconds} ms");
    }
}

namespace Android.Media
{
    public class MediaPlayer
    {
        readonly string name;
        float left = 1, right = 1;
        bool released;
        MediaPlayer(string name) { this.name = name; }

        public bool Looping { get; set; }

        /// <summary>The device has no audio clock: a sound that does not loop completes as soon as it starts.</summary>
        public event EventHandler? Completion;

        /// <summary>A player of the raw resource; null when the resource is missing, as on Android.</summary>
        public static MediaPlayer? Create(Context context, int resid)
        {
            var name = Device.ResourceName("Raw", resid);
            return Device.ResourceFile("raw", name) == null ? null : new MediaPlayer(name);
        }

        public void SetVolume(float leftVolume, float rightVolume) { left = leftVolume; right = rightVolume; }

        public void Start()
        {
            InUse();
            Device.Record(string.Format(CultureInfo.InvariantCulture, "sound started: raw/{0}, volume {1}/{2}{3}", name, left, right, Looping ? ", looping" : ""));
            if (!Looping)
                Completion?.Invoke(this, EventArgs.Empty);
        }

        public void Stop()
        {
            InUse();
            Device.Record($"sound stopped: raw/{name}");
        }

        /// <summary>Ends any playing and frees the player, which no call may use after that.</summary>
        public void Release()
        {
            released = true;
            Device.Record($"sound released: raw/{name}");
        }

        void InUse()
        {
            if (released)
                throw new InvalidOperationException("IllegalStateException: the player is released");
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Icon
    {
        readonly string name;
        Icon(string name) { this.name = name; }

        /// <summary>An icon of a drawable resource of the app, which must exist.</summary>
        public static Icon CreateWithResource(Context context, int resId)
        {
            var name = Device.ResourceName("Drawable", resId);
            return Device.ResourceFile("drawable", name) != null ? new Icon(name) : throw new InvalidOperationException($"Resources$NotFoundException: drawable/{name}");
        }

        public override string ToString() => "drawable/" + name;
    }
}
