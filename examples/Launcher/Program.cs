// The host's part: the home screen and the user of one phone (the device stand-in of stubs/Android). Reads actions
// from standard input, one a line, and prints the device log as it goes:
//   launch | launch customTime=300;360;420   the home screen starts MainActivity (with that intent extra)
//   shortcut N                               the home screen starts the N-th pinned shortcut
//   Android.Method('text', true, ...)        the page calls that bridge method with those arguments
//   stars N | tap positive|neutral|negative  the user on the dialog shown last
//   set sdk N | set locale ll_CC | set pinning on|off | set no-app ACTION   the phone's settings
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Webkit;
using AndroidStandIn;
using tk.supernova.tmtimer;

Device.Logged += line => Console.WriteLine("  " + line);
string? action;
while ((action = Console.ReadLine()) != null)
{
    action = action.Trim();
    if (action.Length == 0 || action.StartsWith("#"))
        continue;
    Console.WriteLine("> " + action);
    try
    {
        Run(action);
    }
    catch (Exception e)
    {
        Console.WriteLine($"  error: {e.GetType().Name}: {e.Message}");
    }
}

static void Run(string action)
{
    var words = action.Split(' ', 2);
    var rest = words.Length > 1 ? words[1].Trim() : "";
    switch (words[0])
    {
        case "launch":
            var intent = new Intent(Application.Context, typeof(MainActivity)).SetAction(Intent.ActionMain);
            if (rest.StartsWith("customTime="))
                intent.PutExtra("customTime", rest.Substring("customTime=".Length));
            Device.Launch(intent);
            break;
        case "shortcut":
            Device.Launch(Device.Shortcuts[int.Parse(rest) - 1].Intent!);
            break;
        case "stars":
            Device.SetStars(int.Parse(rest));
            break;
        case "tap":
            Device.Tap(Enum.Parse<DialogButtonType>(rest, true));
            break;
        case "set":
            var setting = rest.Split(' ', 2);
            switch (setting[0])
            {
                case "sdk": Device.SdkInt = (BuildVersionCodes)int.Parse(setting[1]); break;
                case "locale": Java.Util.Locale.Default = new Java.Util.Locale(setting[1].Split('_')[0], setting[1].Split('_')[1]); break;
                case "pinning": Device.CanPinShortcuts = setting[1] == "on"; break;
                case "no-app": Device.UnhandledActions.Add(setting[1]); break;
                default: throw new ArgumentException("unknown setting " + setting[0]);
            }
            break;
        default:
            var call = Regex.Match(action, @"^(\w+)\.(\w+)\((.*)\)$");
            if (!call.Success)
                throw new ArgumentException("unknown action");
            var page = Device.Screen as WebView ?? throw new InvalidOperationException("no page is shown: launch first");
            page.CallFromPage(call.Groups[1].Value, call.Groups[2].Value, Arguments(call.Groups[3].Value));
            break;
    }
}

// The page's arguments: single-quoted strings (\' and \\ escaped) and true/false, separated by commas.
static object?[] Arguments(string text)
{
    var args = new List<object?>();
    foreach (Match m in Regex.Matches(text, @"\s*(?:'((?:[^'\\]|\\.)*)'|(true|false))\s*(?:,|$)"))
        args.Add(m.Groups[2].Success ? m.Groups[2].Value == "true" : m.Groups[1].Value.Replace("\\'", "'").Replace("\\\\", "\\"));
    return args.ToArray();
}
