using System;
using System.IO;
using System.Linq;
using System.Threading;
using Android.Content;
using Android.OS;
using AndroidStandIn;
using ClosedXML.Excel;
using Xunit;

namespace Supernova.Tests
{
    /// <summary>The bridge's jobs, called as the page calls them on the WebView that MainActivity shows.</summary>
    public class BridgeTests : DeviceTest
    {
        // green; yellow; red and over max + 30 s; white and 40 s under min; white within 30 s under min
        const string Results = "["
            + "{\"id\":1,\"member\":\"Ann\",\"role\":\"Speaker\",\"min\":\"0:05:00\",\"opt\":\"0:06:00\",\"max\":\"0:07:00\",\"time\":\"0:05:30\",\"lastColor\":\"green\",\"disqualified\":false},"
            + "{\"id\":2,\"member\":\"Bartholomew\",\"role\":\"Evaluator\",\"min\":\"0:02:00\",\"opt\":\"0:02:30\",\"max\":\"0:03:00\",\"time\":\"0:02:40\",\"lastColor\":\"yellow\",\"disqualified\":false},"
            + "{\"id\":3,\"member\":\"Cy\",\"role\":\"Table topics\",\"min\":\"0:01:00\",\"opt\":\"0:01:30\",\"max\":\"0:02:00\",\"time\":\"0:02:40\",\"lastColor\":\"red\",\"disqualified\":true},"
            + "{\"id\":4,\"member\":\"Dee\",\"role\":\"Speaker\",\"min\":\"0:05:00\",\"opt\":\"0:06:00\",\"max\":\"0:07:00\",\"time\":\"0:04:20\",\"lastColor\":\"white\",\"disqualified\":true},"
            + "{\"id\":5,\"member\":\"Eve\",\"role\":\"Speaker\",\"min\":\"0:05:00\",\"opt\":\"0:06:00\",\"max\":\"0:07:00\",\"time\":\"0:04:45\",\"lastColor\":\"white\",\"disqualified\":false}]";

        const string Provider = "content://tk.supernova.tmtimer.tk.supernova.tmtimer.fileprovider/meetings/";

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with the app freshly
        /// launched.
        /// </summary>
        public BridgeTests() => Launch();

        /// <summary>
        /// Single throws unless exactly one intent was sent, so any extra intent fails the test.
        /// </summary>
        static Intent Sent() => Device.Intents.Single();
        /// <summary>
        /// The chooser carries the real intent in ExtraIntent; this unwraps it so tests can check
        /// the viewed or shared file.
        /// </summary>
        static Intent Chosen() => (Intent)Sent().GetParcelableExtra(Intent.ExtraIntent)!;
        /// <summary>
        /// Expects exactly one file of that extension in the meetings folder that the bridge writes
        /// into.
        /// </summary>
        static string Meeting(string extension) => Directory.GetFiles(Path.Combine(Device.FilesDir, "meetings"), "*." + extension).Single();

        /// <summary>
        /// Each column but the last is padded to its longest entry plus one space. With every row,
        /// Bartholomew (11) makes Member 12 wide and Table topics (12) makes Role 13. With ids 2
        /// and 5 only, Evaluator (9) makes Role 10 wide. Each line ends in \n\r.
        /// </summary>
        [Theory]
        [InlineData("[]", "Member      Role         Time\n\rAnn         Speaker      0:05:30\n\rBartholomew Evaluator    0:02:40\n\r"
            + "Cy          Table topics 0:02:40\n\rDee         Speaker      0:04:20\n\rEve         Speaker      0:04:45\n\r")]
        [InlineData("[2,5]", "Member      Role      Time\n\rBartholomew Evaluator 0:02:40\n\rEve         Speaker   0:04:45\n\r")]
        public void SendEmail_pads_the_selected_rows_under_a_header_row(string selected, string body)
        {
            Page("SendEmail", Results, selected);
            Assert.Equal(Intent.ActionSend, Sent().Action);
            Assert.Equal("message/rfc822", Sent().Type);
            Assert.Equal(body, Sent().GetStringExtra(Intent.ExtraText));
        }

        [Theory]
        [InlineData("undefined")]
        [InlineData("")]
        public void SendEmail_ExportToExcel_and_ShareTable_do_nothing_without_results(string results)
        {
            Page("SendEmail", results, "[]");
            Page("ExportToExcel", results, "[]", "false");
            Page("ShareTable", results, "[]", "false");
            Assert.Empty(Device.Intents);
            // Beyond sending nothing, none of the three jobs may even create the meetings folder
            // when there are no results.
            Assert.False(Directory.Exists(Path.Combine(Device.FilesDir, "meetings")));
        }

        [Theory]
        [InlineData("US", "MM/dd/yyyy")]
        [InlineData("GB", "dd/MM/yyyy")]
        public void SendEmail_subject_date_is_month_first_only_in_US_like_countries(string country, string format)
        {
            // Only the country differs between the cases, and it alone decides whether the subject
            // date is month first.
            Java.Util.Locale.Default = new Java.Util.Locale("en", country);
            Page("SendEmail", Results, "[1]");
            Assert.Equal("Meeting times " + DateTime.Now.ToString(format), Sent().GetStringExtra(Intent.ExtraSubject));
        }

        [Fact]
        public void SendEmail_without_a_mail_app_toasts_email_fail()
        {
            // Marks ActionSend as having no app to handle it, so starting the mail intent fails
            // and the bridge falls back to a toast.
            Device.UnhandledActions.Add(Intent.ActionSend);
            Page("SendEmail", Results, "[]");
            Assert.Equal("toast (short): No e-mail app is installed", Device.Log.Last());
        }

        [Fact]
        public void ExportToExcel_writes_title_captions_and_a_row_a_speech_then_offers_to_open_it()
        {
            // The spreadsheet is not opened directly: a chooser wraps a View intent that carries
            // the provider URI and the xlsx MIME type.
            Page("ExportToExcel", Results, "[]", "false");
            var file = Meeting("xlsx");
            Assert.Equal(Intent.ActionChooser, Sent().Action);
            Assert.Equal(Intent.ActionView, Chosen().Action);
            Assert.Equal(Provider + Path.GetFileName(file), Chosen().Data?.ToString());
            Assert.Equal("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", Chosen().Type);

            using var book = new XLWorkbook(file);
            var sheet = book.Worksheet(1);
            // A1:H1 spans the title over all eight columns, and C2:F2 puts the Time caption over
            // Min, Opt, Max and Speech.
            Assert.Equal(new[] { "A1:H1", "C2:F2" }, sheet.MergedRanges.Select(r => r.RangeAddress.ToString()).OrderBy(a => a));
            Assert.Equal("Meeting times " + DateTime.Now.ToString("MM/dd/yyyy"), sheet.Cell("A1").GetString());
            Assert.True(sheet.Cell("A1").Style.Font.Bold);
            Assert.Equal(XLBorderStyleValues.Double, sheet.Cell("H1").Style.Border.BottomBorder);
            Assert.Equal("Time", sheet.Cell("C2").GetString());
            Assert.Equal(new[] { "Member", "Role", "Min", "Opt", "Max", "Speech", "Disqualified", "Over time" },
                sheet.Row(3).Cells(1, 8).Select(c => c.GetString()));
            // Rows 4 to 8 hold the five speeches in order and row 9 is empty, so no row is written
            // past the last speech.
            Assert.Equal(new[] { "Ann", "Bartholomew", "Cy", "Dee", "Eve", "" }, Enumerable.Range(4, 6).Select(r => sheet.Cell(r, 1).GetString()));
            // Row 6 is Cy: disqualified, and 0:02:40 against a max of 0:02:00 gives +0:00:40 over
            // time.
            Assert.Equal(new[] { "✕", "+0:00:40" }, new[] { sheet.Cell("G6").GetString(), sheet.Cell("H6").GetString() });
            // Row 7 is Dee: 0:04:20 against a min of 0:05:00 gives -0:00:40, and the 40 s gap
            // disqualifies.
            Assert.Equal(new[] { "✕", "-0:00:40" }, new[] { sheet.Cell("G7").GetString(), sheet.Cell("H7").GetString() });
            // Row 8 is Eve, 15 s under the min and so within the 30 s allowed, which leaves
            // Disqualified empty.
            Assert.Equal("", sheet.Cell("G8").GetString());
        }

        [Theory]
        [InlineData("false", "60ad5e", "e53935")]
        [InlineData("true", "2196f3", "ad1457")]
        public void ExportToExcel_fills_each_row_with_its_card_colour(string colourBlind, string green, string red)
        {
            Page("ExportToExcel", Results, "[]", colourBlind);
            using var book = new XLWorkbook(Meeting("xlsx"));
            var sheet = book.Worksheet(1);
            // Drops the alpha byte of the fill colour and prints the rest as six lower-case hex
            // digits, to match the expected RGB strings.
            string Fill(string cell) => (sheet.Cell(cell).Style.Fill.BackgroundColor.Color.ToArgb() & 0xFFFFFF).ToString("x6");
            // The Min, Opt and Max captions take the green, yellow and red card colours;
            // colour-blind mode changes only green and red, keeping yellow ffeb3b.
            Assert.Equal(new[] { green, "ffeb3b", red }, new[] { Fill("C3"), Fill("D3"), Fill("E3") });
            // A cell from each speech row: Ann green, Bartholomew yellow, Cy red, while Dee and
            // Eve, both on a white card, get ccffcc.
            Assert.Equal(new[] { green, "ffeb3b", red, "ccffcc", "ccffcc" }, new[] { "A4", "B5", "H6", "A7", "E8" }.Select(Fill));
            Assert.Equal(XLAlignmentHorizontalValues.Center, sheet.Cell("C4").Style.Alignment.Horizontal);
        }

        [Fact]
        public void ExportToExcel_and_ShareTable_hand_on_a_file_uri_below_API_24()
        {
            Device.SdkInt = (BuildVersionCodes)23;
            Page("ExportToExcel", Results, "[1]", "false");
            Assert.Equal("file://" + Meeting("xlsx"), Chosen().Data?.ToString());
            // Clearing keeps Sent and Chosen at one intent, so the next assertion sees only
            // ShareTable's chooser.
            Device.Intents.Clear();
            Page("ShareTable", Results, "[1]", "false");
            Assert.Equal("file://" + Meeting("html"), Chosen().GetParcelableExtra(Intent.ExtraStream)?.ToString());
        }

        [Fact]
        public void ShareTable_writes_the_coloured_table_and_shares_it_as_html()
        {
            // GB makes the subject date day first, which the Meeting table subject below relies
            // on.
            Java.Util.Locale.Default = new Java.Util.Locale("en", "GB");
            Page("ShareTable", Results, "[]", "false");
            var file = Meeting("html");
            Assert.Equal(Intent.ActionSend, Chosen().Action);
            Assert.Equal("text/html", Chosen().Type);
            Assert.Equal(Provider + Path.GetFileName(file), Chosen().GetParcelableExtra(Intent.ExtraStream)?.ToString());
            Assert.Equal("Meeting table " + DateTime.Now.ToString("dd/MM/yyyy"), Chosen().GetStringExtra(Intent.ExtraSubject));
            // The chooser's own title, read from the outer intent, unlike the subject, which lies
            // on the wrapped Send intent.
            Assert.Equal("Share the table", Sent().GetStringExtra(Intent.ExtraTitle));

            var html = File.ReadAllText(file);
            Assert.Contains("<th style='background:#60ad5e;color:white'>Min</th>", html);
            Assert.Contains("<tr style='background:green;color:white'><td>Ann</td>", html);
            Assert.Contains("<tr style='background:yellow;color:black'><td>Bartholomew</td>", html);
            // A full row: cells in Results order, an X centred for disqualified and the over-time
            // difference right aligned.
            Assert.Contains("<tr style='background:red;color:white'><td>Cy</td><td>Table topics</td><td>0:01:00</td><td>0:01:30</td><td>0:02:00</td>"
                + "<td>0:02:40</td><td style='text-align:center'>X</td><td style='text-align:right'>+0:00:40</td></tr>", html);
            Assert.Contains("<tr style='background:white;color:black'><td>Dee</td>", html);
            // Dee's under-time shows as a negative difference, 0:05:00 min minus 0:04:20.
            Assert.Contains("<td style='text-align:right'>-0:00:40</td>", html);
            // Eve's row is white on the card, yet gets the #CCFFCC background, unlike Dee's plain
            // white row.
            Assert.Contains("<tr style='background:#CCFFCC;color:black'><td>Eve</td>", html);
        }

        [Fact]
        public void ShareTable_keeps_letters_outside_ASCII()
        {
            // Non-ASCII names and roles must survive into the file unescaped.
            Page("ShareTable", Results.Replace("Ann", "Zoë").Replace("\"role\":\"Speaker\"", "\"role\":\"Ведущий\""), "[1]", "false");
            Assert.Contains("<td>Zoë</td><td>Ведущий</td>", File.ReadAllText(Meeting("html")));
        }

        [Fact]
        public void ShareTable_uses_the_colour_blind_header()
        {
            Page("ShareTable", Results, "[1]", "true");
            var html = File.ReadAllText(Meeting("html"));
            // Colour-blind mode changes the Min and Max header colours, matching the colours used
            // in the spreadsheet.
            Assert.Contains("<th style='background:#2196f3;color:white'>Min</th>", html);
            Assert.Contains("<th style='background:#ad1457;color:white'>Max</th>", html);
        }

        /// <summary>
        /// The label is built from the third number in seconds, with ‴ for hours, ″ for minutes and
        /// ′ for seconds, and zero parts left out. For example, 3725 s is 1 h 2 min 5 s, giving
        /// 1‴2″5′, and 3605 s skips the zero minutes to give 1‴5′.
        /// </summary>
        [Theory]
        [InlineData("0;0;45", "45′")]
        [InlineData("0;0;420", "7″")]
        [InlineData("0;0;7200", "2‴")]
        [InlineData("0;0;3660", "1‴1″")]
        [InlineData("0;0;3605", "1‴5′")]
        [InlineData("0;0;90", "1″30′")]
        [InlineData("0;0;3725", "1‴2″5′")]
        public void PinCustomTime_labels_the_shortcut_by_its_max_time(string time, string label)
        {
            Page("PinCustomTime", time);
            Assert.Equal("Timer — " + label, Device.Shortcuts.Single().ShortLabel);
        }

        [Fact]
        public void PinCustomTime_shortcut_reopens_MainActivity_which_sets_its_times()
        {
            Page("PinCustomTime", "300;360;420");
            // Launching the shortcut's intent reruns MainActivity, which runs the stored times
            // through setCustomTime.
            Device.Launch(Device.Shortcuts.Single().Intent!);
            Assert.Equal("script run: javascript:setCustomTime('300;360;420')", Device.Log.Last());
        }

        [Fact]
        public void PinCustomTime_on_a_launcher_without_pinning_toasts()
        {
            // A launcher that cannot pin makes the bridge toast instead of adding a shortcut.
            Device.CanPinShortcuts = false;
            Page("PinCustomTime", "300;360;420");
            Assert.Equal("toast (short): Unsupported launcher", Device.Log.Last());
        }

        [Fact]
        public void Vibrate_and_Beep_once_a_second_with_VibrationEffect_from_API_26()
        {
            Page("Vibrate");
            Page("Beep");
            Page("Vibrate");
            Page("Beep");
            Thread.Sleep(1100);
            Device.SdkInt = (BuildVersionCodes)23;
            Page("Vibrate");
            // The repeated Vibrate and Beep within the same second log nothing, while Beep right
            // after the first Vibrate still sounds, so each is limited apart. After the 1.1 s
            // sleep and with SDK 23, the vibration runs without VibrationEffect.
            Assert.Equal(new[] { "vibration: 150 ms (VibrationEffect, amplitude -1)", "sound started: raw/beep, volume 0.25/0.75", "vibration: 150 ms" },
                Device.Log.Where(l => l.StartsWith("vibration") || l.StartsWith("sound started")));
        }

        [Fact]
        public void KeepScreenOn_holds_a_wake_lock_that_TurnScreenOff_releases_once()
        {
            Page("TurnScreenOff");
            Page("KeepScreenOn");
            Page("TurnScreenOff");
            Page("TurnScreenOff");
            // The first TurnScreenOff, with no lock held, logs nothing, and the last one finds the
            // lock already released.
            Assert.Equal(new[] { "wake lock acquired: My Tag (ScreenDim)", "wake lock released: My Tag" }, Logged("wake lock"));
        }

        [Fact]
        public void KeepScreenOn_twice_then_TurnScreenOff_holds_no_wake_lock()
        {
            Page("KeepScreenOn");
            Page("KeepScreenOn");
            Page("TurnScreenOff");
            // The second KeepScreenOn must not leave an extra lock behind: every acquire is
            // matched by a release.
            Assert.Equal(Logged("wake lock acquired").Length, Logged("wake lock released").Length);
        }

        [Fact]
        public void StartClapping_twice_then_StopClapping_leaves_no_clapping()
        {
            Page("StartClapping");
            Page("StartClapping");
            Page("StopClapping");
            // A second StartClapping releases the running player before starting a new one;
            // StopClapping stops it rather than releasing it.
            Assert.Equal(new[] { "sound started: raw/clapping, volume 0.25/0.75, looping", "sound released: raw/clapping",
                "sound started: raw/clapping, volume 0.25/0.75, looping", "sound stopped: raw/clapping" }, Logged("sound"));
        }

        [Fact]
        public void StartClapping_loops_the_clapping_until_StopClapping()
        {
            Page("StopClapping");
            Page("StartClapping");
            Page("StopClapping");
            // StopClapping before any start logs nothing, so only one start and one stop appear.
            Assert.Equal(new[] { "sound started: raw/clapping, volume 0.25/0.75, looping", "sound stopped: raw/clapping" }, Logged("sound"));
        }

        [Fact]
        public void OpenURL_opens_a_custom_tab()
        {
            Page("OpenURL", "https://example.org/speaking");
            Assert.Equal("custom tab: https://example.org/speaking", Device.Log.Last());
        }

        [Theory]
        [InlineData(true, "toast (short): Hi")]
        [InlineData(false, "toast (long): Hi")]
        public void Alert_toasts_short_or_long(bool isShort, string toast)
        {
            // true gives a short toast and false a long one.
            Page("Alert", "Hi", isShort);
            Assert.Equal(toast, Device.Log.Last());
        }
    }
}
