/*
 * Bridges a WebView's JavaScript to Android: each method marked Export and JavascriptInterface can
 * be called from page script, and the private methods support them. Timing results arrive as a
 * JSON array of Timetable rows plus a JSON array of selected ids. SendEmail, ExportToExcel and
 * ShareTable each deserialize these, filter them through GetSelectedTimes, render plain text, an
 * XLSX workbook or an HTML table, and pass the result to another app through an Intent. Exported
 * files go to a folder from CreateDirFile and are shared through a FileProvider URI from Android N
 * on. The remaining calls drive device feedback: a wake lock and a clapping player kept in fields
 * between calls, and static timestamps that throttle beeps and vibration.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.Media;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using AndroidX.Browser.CustomTabs;
using AndroidX.Core.Content;
using Java.IO;
using Java.Interop;
using PicoXLSX;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using tk.supernova.tmtimer;
using Xamarin.Essentials;
using Locale = Java.Util.Locale;
using PreferenceManager = AndroidX.Preference.PreferenceManager;

namespace Supernova.Generic
{
    /// <summary>
    /// Holds the Context used for every service lookup, resource string and activity start, plus
    /// per-instance wake lock and clapping player state; inheriting Java.Lang.Object lets the
    /// instance be exposed to the Java side.
    /// </summary>
    internal class CallJSInterface : Java.Lang.Object
    {
        /// <summary>
        /// Save compares its contentType against this value and skips opening a viewer when they
        /// match; the workbook export passes MS_EXCEL, so the viewer is opened.
        /// </summary>
        private const string APP_TYPE = "application/html";
        /// <summary>
        /// HTML header row for ShareTable with eight captions; the minimum, optimal and maximum
        /// columns ({2} to {4}) get green, yellow and red backgrounds.
        /// </summary>
        private const string ROW_HEADER = "<tr><th>{0}</th><th>{1}</th><th style='background:#60ad5e;color:white'>{2}</th><th style='background:#ffeb3b;color:black'>{3}</th><th style='background:#e53935;color:white'>{4}</th><th>{5}</th><th>{6}</th><th>{7}</th></tr>";
        /// <summary>
        /// Colour-blind variant of ROW_HEADER with the same eight placeholders, using blue, yellow
        /// and magenta for the minimum, optimal and maximum columns.
        /// </summary>
        private const string ROW_HEADER_CB = "<tr><th>{0}</th><th>{1}</th><th style='background:#2196f3;color:white'>{2}</th><th style='background:#ffeb3b;color:black'>{3}</th><th style='background:#ad1457;color:white'>{4}</th><th>{5}</th><th>{6}</th><th>{7}</th></tr>";
        /// <summary>
        /// One table row per speaker: {0} is the background and {1} the text colour for the whole
        /// row, {2} to {9} the cell values, with the qualification mark centred and the over or
        /// under time right-aligned.
        /// </summary>
        private const string ROW_BODY = "<tr style='background:{0};color:{1}'><td>{2}</td><td>{3}</td><td>{4}</td><td>{5}</td><td>{6}</td><td>{7}</td><td style='text-align:center'>{8}</td><td style='text-align:right'>{9}</td></tr>";
        private const string MAIl_TYPE = "text/html";
        /// <summary>
        /// Day-first format used in subjects and titles when IsAmericanFormat is false; file names
        /// use their own inline patterns.
        /// </summary>
        private const string DATE_FORMAT = "dd/MM/yyyy";
        private const string US_DATE_FORMAT = "MM/dd/yyyy";
        private const string MS_EXCEL = "application/msexcel";
        private const string FILE_PROVIDER = "tk.supernova.tmtimer.tk.supernova.tmtimer.fileprovider";
        private const string UNSUPPORTED_LAUNCHER = "Unsupported launcher";
        private const int EXCEL_LAST_CELL = 7;
        /// <summary>
        /// Country codes of Locale.Default for which IsAmericanFormat returns true and dates are
        /// written month first.
        /// </summary>
        private readonly string[] Countries = { "US", "FM", "MH", "PH" };
        private readonly Context context;
        /// <summary>
        /// Stays null if the lookup in the constructor throws, in which case KeepScreenOn fails
        /// inside its own try block and does nothing.
        /// </summary>
        private readonly PowerManager pm;

        // Keep device on
        private PowerManager.WakeLock mWakeLock;

        // Clapping sound
        private MediaPlayer mpClapping;
        /// <summary>
        /// Time of the last accepted Beep; static, so the one-second throttle is shared by every
        /// instance of this class, and regVibrate does the same for Vibrate.
        /// </summary>
        private static DateTimeOffset? regBeep = null;
        private static DateTimeOffset? regVibrate = null;

        public CallJSInterface(Context context)
        {
            this.context = context;

            // A failed lookup is swallowed so construction always succeeds; only the wake lock
            // methods depend on pm.
            try
            {
                pm = (PowerManager)context.GetSystemService(Context.PowerService);
            }
            catch
            { }
        }

        /// <summary>
        /// Opens the URL in a Custom Tab; the string is passed to Uri.Parse unchanged.
        /// </summary>
        [Export, JavascriptInterface]
        public void OpenURL(string url)
        {
            var builder = new CustomTabsIntent.Builder();
            CustomTabsIntent customTabsIntent = builder.Build();
            customTabsIntent.LaunchUrl(context, Android.Net.Uri.Parse(url));
        }

        /// <summary>
        /// isShort picks ToastLength.Short, otherwise ToastLength.Long.
        /// </summary>
        [Export, JavascriptInterface]
        public void Alert(string message, bool isShort)
        {
            Toast.MakeText(context, message, isShort ? ToastLength.Short : ToastLength.Long).Show();
        }

        /// <summary>
        /// Asks the launcher to pin a shortcut that reopens MainActivity with the given
        /// semicolon-separated string as the customTime extra; the third field is a duration in
        /// whole seconds and becomes the shortcut label.
        /// </summary>
        [Export, JavascriptInterface]
        public void PinCustomTime(string time)
        {
            ShortcutManager shortcutManager = context.GetSystemService(Context.ShortcutService) as ShortcutManager;
            if (shortcutManager.IsRequestPinShortcutSupported)
            {
                var dateMinuteNoSeconds = "Timer — {0}";

                // Only field index 2 is read here, and it must parse as an int; the whole string
                // still travels in the intent. Fewer than three fields throws
                // IndexOutOfRangeException.
                var convertedTime = TimeSpan.FromSeconds(int.Parse(time.Split(';')[2]));

                // Hours is the 0–23 component, so whole days are dropped from the label; 86400
                // seconds gives hh, mm and ss all zero and the label "0′".
                var hh = convertedTime.Hours;
                var mm = convertedTime.Minutes;
                var ss = convertedTime.Seconds;

                // In these labels ′ marks seconds, ″ minutes and ‴ hours, and zero parts are left
                // out. For 90 seconds (0, 1, 30) the branch with hh zero and both mm and ss
                // nonzero gives "Timer — 1″30′"; for 3725 seconds (1, 2, 5) no earlier case fits
                // and the last branch gives "1‴2″5′".
                if (hh == 0 && mm == 0)
                {
                    dateMinuteNoSeconds = string.Format(dateMinuteNoSeconds, string.Format("{0}′", ss));
                }
                else if (hh == 0 && mm > 0 && ss == 0)
                {
                    dateMinuteNoSeconds = string.Format(dateMinuteNoSeconds, string.Format("{0}″", mm));
                }
                else if (hh > 0 && mm == 0 && ss == 0)
                {
                    dateMinuteNoSeconds = string.Format(dateMinuteNoSeconds, string.Format("{0}‴", hh));
                }
                else if (hh > 0 && ss == 0)
                {
                    // Reached only with mm nonzero, because hh above zero with mm and ss both zero
                    // is caught by the branch above.
                    dateMinuteNoSeconds = string.Format(dateMinuteNoSeconds, string.Format("{0}‴{1}″", hh, mm));
                }
                else if (hh > 0 && mm == 0 && ss > 0)
                {
                    dateMinuteNoSeconds = string.Format(dateMinuteNoSeconds, string.Format("{0}‴{1}′", hh, ss));
                }
                else if (hh == 0 && mm > 0 && ss > 0)
                {
                    dateMinuteNoSeconds = string.Format(dateMinuteNoSeconds, string.Format("{0}″{1}′", mm, ss));
                }
                else
                {
                    dateMinuteNoSeconds = string.Format(dateMinuteNoSeconds, string.Format("{0}‴{1}″{2}′", hh, mm, ss));
                }

                var timeIntent = new Intent(context, typeof(MainActivity));
                timeIntent.SetAction(Intent.ActionView);
                timeIntent.PutExtra("customTime", time);

                // The id is the current time to the second, so two pins requested within the same
                // second share an id.
                ShortcutInfo pinShortcutInfo =
                    new ShortcutInfo.Builder(context, string.Format("tmTimer_{0:yyMMddHHmmss}", DateTime.Now))
                        .SetShortLabel($"{dateMinuteNoSeconds}")
                        .SetLongLabel($"{dateMinuteNoSeconds}")
                        .SetIcon(Icon.CreateWithResource(context, Resource.Drawable.icon))
                        .SetIntent(timeIntent)
                        .Build();

                // Wraps the same intent as the callback that is sent once the shortcut has been
                // pinned.
                PendingIntent pinnedShortcutCallbackIntent =
                    PendingIntent.GetBroadcast(context, 0, timeIntent, 0);

                shortcutManager.RequestPinShortcut(pinShortcutInfo,
                    pinnedShortcutCallbackIntent.IntentSender);
            }
            else
            {
                Toast.MakeText(context, UNSUPPORTED_LAUNCHER, ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Sends the selected rows as an aligned plain-text table: after a caption row is inserted,
        /// every member and role is right-padded to the longest in its column so the time column
        /// lines up in a monospaced view.
        /// </summary>
        [Export, JavascriptInterface]
        public void SendEmail(string results, string selected)
        {
            // The page passes "undefined" when it has no results; either that or an empty string
            // ends the call without effect.
            if (results.Equals("undefined") || string.IsNullOrEmpty(results))
                return;

            List<Timetable> timetable = JsonSerializer.Deserialize<List<Timetable>>(results);

            timetable = GetSelectedTimes(timetable, selected);

            // The caption row goes in after filtering, so it is always kept and counts towards the
            // column widths.
            timetable.Insert(0, new Timetable()
            {
                member = context.GetString(Resource.String.member),
                role = context.GetString(Resource.String.s_role),
                time = context.GetString(Resource.String.time)
            });

            string emailBody = "";
            int lengthMembers = 0;
            int lengthRoles = 0;
            // Example: members "Ann" and "Roberto" give lengthMembers 7, so "Ann" becomes "Ann"
            // followed by four spaces; Count() here counts UTF-16 chars.
            foreach (var item in timetable)
            {
                if (lengthMembers < item.member.Count())
                    lengthMembers = item.member.Count();

                if (lengthRoles < item.role.Count())
                    lengthRoles = item.role.Count();
            }

            foreach (var item in timetable)
            {
                if (item.member.Count() < lengthMembers)
                    item.member = item.member.PadRight(lengthMembers, ' ');
                if (item.role.Count() < lengthRoles)
                    item.role = item.role.PadRight(lengthRoles, ' ');

                // Each line ends with "\n\r", and the time column is written as stored, unpadded.
                emailBody += $"{item.member} {item.role} {item.time}\n\r";
            }

            try
            {
                Intent intent = new Intent(Intent.ActionSend);
                // The subject is the share_subject string plus today's date, month first when
                // IsAmericanFormat is true.
                intent.PutExtra(Intent.ExtraSubject, IsAmericanFormat() ? $"{context.GetString(Resource.String.share_subject)} {DateTime.Now.ToString(US_DATE_FORMAT)}" : $"{context.GetString(Resource.String.share_subject)} {DateTime.Now.ToString(DATE_FORMAT)}");
                intent.PutExtra(Intent.ExtraText, emailBody);
                // message/rfc822 narrows the chooser to apps that handle mail messages.
                intent.SetType("message/rfc822");
                context.StartActivity(intent);
            }
            catch (Exception)
            {
                // Reached, for example, when no activity handles the send intent.
                Toast.MakeText(context, Resource.String.email_fail, ToastLength.Short).Show();
            }
        }

        [Export, JavascriptInterface]
        public void CheckDonation()
        {
            // The popup is shown only while the HasDonated preference is missing or false.
            using (var sharedPreferences = PreferenceManager.GetDefaultSharedPreferences(context))
            {
                if (!sharedPreferences.GetBoolean("HasDonated", false))
                {
                    new Donations(context).DisplayDonatePopUp();
                }
            }
        }

        /// <summary>
        /// Builds an XLSX workbook of the selected rows and opens it through Save. Row 1 holds the
        /// title merged across A to H, row 2 a time caption over C to F, row 3 the column captions,
        /// and each row from 4 on one speaker.
        /// </summary>
        [Export, JavascriptInterface]
        public void ExportToExcel(string results, string selected, string isColorBlindnessEnabled)
        {
            if (results.Equals("undefined") || string.IsNullOrEmpty(results))
                return;

            // Any value other than "false", compared case-insensitively, turns the colour-blind
            // palette on.
            bool isColorblindnessEnabled = (isColorBlindnessEnabled.ToLower() != "false") ? true : false;

            bool isAmerican = IsAmericanFormat();

            List<Timetable> timetable = JsonSerializer.Deserialize<List<Timetable>>(results);

            // true creates a worksheet at once, so CurrentWorksheet is usable straight away.
            Workbook wb = new Workbook(true);
            Style header = new Style();
            Style style = new Style();
            Style speakerName_Role = new Style();

            timetable = GetSelectedTimes(timetable, selected);

            // Creates the A1 cell whose value the next line replaces with the title.
            wb.CurrentWorksheet.AddNextCell(true);
            wb.CurrentWorksheet.Cells["A1"].Value = IsAmericanFormat() ? context.GetString(Resource.String.share_subject) + " " + DateTime.Now.ToString(US_DATE_FORMAT) : context.GetString(Resource.String.share_subject) + " " + DateTime.Now.ToString(DATE_FORMAT);
            header.CurrentCellXf.HorizontalAlign = Style.CellXf.HorizontalAlignValue.Center;
            header.CurrentFont.Bold = true;
            style.CurrentCellXf.HorizontalAlign = Style.CellXf.HorizontalAlignValue.Center;
            speakerName_Role.CurrentCellXf.HorizontalAlign = Style.CellXf.HorizontalAlignValue.Left;
            wb.CurrentWorksheet.Cells["A1"].SetStyle(header);
            wb.CurrentWorksheet.MergeCells("A1:H1");
            // borderStyle is not a copy but the same Style object as header, so the double bottom
            // border is set on header too.
            Style borderStyle = header;
            borderStyle.CurrentBorder.BottomStyle = Style.Border.StyleValue.Double;
            wb.CurrentWorksheet.SetStyle("A1:H1", borderStyle);

            // row is used in two numbering schemes: as a zero-based index in AddCell and
            // Cell.Address, and as a one-based number in the address strings.
            int row = 2;
            // AddCell takes column then row, both zero-based, so (2, 1) is C2, the first cell of
            // the C2:F2 merge on the next line.
            wb.CurrentWorksheet.AddCell(context.GetString(Resource.String.time), row, 1);
            wb.CurrentWorksheet.MergeCells($"C{row}:F{row}");
            var myData = new List<object> { context.GetString(Resource.String.member),
                            context.GetString(Resource.String.s_role),
                            context.GetString(Resource.String.minTime),
                            context.GetString(Resource.String.optTime),
                            context.GetString(Resource.String.maxTime),
                            context.GetString(Resource.String.speechTime),
                            context.GetString(Resource.String.qualified),
                            context.GetString(Resource.String.overTime)};

            // Address(column, row) is zero-based, so row 2 here lands in spreadsheet row 3, which
            // the A3:H3 style below targets.
            wb.CurrentWorksheet.AddCellRange(myData, new Cell.Address(0, row), new Cell.Address(7, row));
            wb.CurrentWorksheet.SetStyle("C2:F2", new Style().Append(Style.BasicStyles.Bold).Append(style));
            wb.CurrentWorksheet.SetStyle("A3:H3", new Style().Append(Style.BasicStyles.Bold).Append(style));
            // The minimum, optimal and maximum captions take the same colours as in ROW_HEADER,
            // swapped for blue and magenta in colour-blind mode.
            wb.CurrentWorksheet.SetStyle("C3", new Style().Append(isColorblindnessEnabled ? Style.BasicStyles.ColorizedBackground("2196f3") : Style.BasicStyles.ColorizedBackground("60ad5e"))
                                                      .Append(Style.BasicStyles.ColorizedText("ffffff"))
                                                      .Append(Style.BasicStyles.Bold)
                                                      .Append(style));
            wb.CurrentWorksheet.SetStyle("D3", new Style().Append(Style.BasicStyles.ColorizedBackground("ffeb3b"))
                                                      .Append(Style.BasicStyles.Bold)
                                                      .Append(style));
            wb.CurrentWorksheet.SetStyle("E3", new Style().Append(isColorblindnessEnabled ? Style.BasicStyles.ColorizedBackground("ad1457") : Style.BasicStyles.ColorizedBackground("e53935"))
                                                      .Append(Style.BasicStyles.ColorizedText("ffffff"))
                                                      .Append(Style.BasicStyles.Bold)
                                                      .Append(style));
            // row becomes 3, the zero-based index of spreadsheet row 4, where the first speaker is
            // written.
            row++;
            foreach (var item in timetable)
            {
                string minovers = "";

                // A disqualified speaker who stopped at least 30 seconds before the minimum is
                // reported as under time, any other as over the maximum. With min 300 s and max
                // 420 s, a time of 260 s gives "-0:00:40" and a time of 465 s gives "+0:00:45".
                if (item.disqualified)
                {
                    var tMin = TimeSpan.Parse(item.min).TotalSeconds;
                    var tMax = TimeSpan.Parse(item.max).TotalSeconds;
                    var tLast = TimeSpan.Parse(item.time).TotalSeconds;

                    if (tLast <= tMin - 30)
                    {
                        minovers = "-" + ProperTime(tMin - tLast);
                    }
                    else
                    {
                        minovers = "+" + ProperTime(tLast - tMax);
                    }
                }

                var dataRow = new List<object> { item.member,
                                                 item.role,
                                                 item.min,
                                                 item.opt,
                                                 item.max,
                                                 item.time,
                                                 (item.disqualified)?"✕":"",
                                                 minovers };

                // Writes the eight values into columns A to H of the current zero-based row.
                wb.CurrentWorksheet.AddCellRange(dataRow, new Cell.Address(0, row), new Cell.Address(7, row));

                // Three styles split the row: valueStyle for the overtime cell H, speakerTimeStyle
                // (centred) for C to G, and speakerName_RoleTimeStyle (left aligned) for A and B.
                // A lastColor other than green, yellow or red leaves all three empty.
                var valueStyle = new Style();
                var speakerTimeStyle = new Style();
                var speakerName_RoleTimeStyle = new Style();

                switch (item.lastColor)
                {
                    case "green":
                        valueStyle.Append(isColorblindnessEnabled ? Style.BasicStyles.ColorizedBackground("2196f3") : Style.BasicStyles.ColorizedBackground("60ad5e")).Append(Style.BasicStyles.ColorizedText("ffffff"));
                        speakerTimeStyle.Append(isColorblindnessEnabled ? Style.BasicStyles.ColorizedBackground("2196f3") : Style.BasicStyles.ColorizedBackground("60ad5e")).Append(Style.BasicStyles.ColorizedText("ffffff")).Append(style);
                        speakerName_RoleTimeStyle.Append(isColorblindnessEnabled ? Style.BasicStyles.ColorizedBackground("2196f3") : Style.BasicStyles.ColorizedBackground("60ad5e")).Append(Style.BasicStyles.ColorizedText("ffffff")).Append(speakerName_Role);
                        break;

                    case "yellow":
                        valueStyle.Append(Style.BasicStyles.ColorizedBackground("ffeb3b"));
                        speakerTimeStyle.Append(Style.BasicStyles.ColorizedBackground("ffeb3b")).Append(style);
                        speakerName_RoleTimeStyle.Append(Style.BasicStyles.ColorizedBackground("ffeb3b")).Append(speakerName_Role);
                        break;

                    case "red":
                        valueStyle.Append(isColorblindnessEnabled ? Style.BasicStyles.ColorizedBackground("ad1457") : Style.BasicStyles.ColorizedBackground("e53935")).Append(Style.BasicStyles.ColorizedText("ffffff"));
                        speakerTimeStyle.Append(isColorblindnessEnabled ? Style.BasicStyles.ColorizedBackground("ad1457") : Style.BasicStyles.ColorizedBackground("e53935")).Append(Style.BasicStyles.ColorizedText("ffffff")).Append(style);
                        speakerName_RoleTimeStyle.Append(isColorblindnessEnabled ? Style.BasicStyles.ColorizedBackground("ad1457") : Style.BasicStyles.ColorizedBackground("e53935")).Append(Style.BasicStyles.ColorizedText("ffffff")).Append(speakerName_Role);
                        break;
                }
                // && binds tighter than ||, so this is true for a qualified speaker who stopped
                // within the 30 seconds before the minimum, or for a disqualified one whose last
                // colour is white. With min 300 s, a time of 280 s qualifies (270 ≤ 280 < 300) and
                // the row turns light green #CCFFCC.
                if (TimeSpan.Parse(item.min).TotalSeconds - 30 <= TimeSpan.Parse(item.time).TotalSeconds &&
                    TimeSpan.Parse(item.time).TotalSeconds < TimeSpan.Parse(item.min).TotalSeconds &&
                    item.disqualified == false ||
                    item.lastColor == "white" && item.disqualified == true)
                {
                    valueStyle = new Style();
                    valueStyle.Append(Style.BasicStyles.ColorizedBackground("CCFFCC"));

                    speakerTimeStyle = new Style();
                    speakerTimeStyle.Append(Style.BasicStyles.ColorizedBackground("CCFFCC")).Append(style);

                    speakerName_RoleTimeStyle = new Style();
                    speakerName_RoleTimeStyle.Append(Style.BasicStyles.ColorizedBackground("CCFFCC")).Append(speakerName_Role);
                }

                // The increment comes before styling, turning the zero-based index the row was
                // written at into the one-based number the address strings need; the same value is
                // then the index for the next row.
                row++;
                wb.CurrentWorksheet.SetStyle($"H{row}", valueStyle);
                wb.CurrentWorksheet.SetStyle($"C{row}:G{row}", speakerTimeStyle);
                wb.CurrentWorksheet.SetStyle($"A{row}:B{row}", speakerName_RoleTimeStyle);
            }

            // The workbook is saved to memory first; Save copies the bytes into a file named with
            // the current date and time, month first for the American format.
            using (var stream = new MemoryStream())
            {
                wb.SaveAsStream(stream);
                Save(isAmerican ? $"Meeting_{DateTime.Now:MM_dd_yyyy_HH_mm_ss}.xlsx" : $"Meeting_{DateTime.Now:dd_MM_yyyy_HH_mm_ss}.xlsx", MS_EXCEL, stream, context);
            }
        }

        /// <summary>
        /// Renders the selected rows as an HTML table, writes it to a file and offers it through a
        /// share chooser as an attachment.
        /// </summary>
        [Export, JavascriptInterface]
        public void ShareTable(string results, string selected, string isColorBlindnessEnabled)
        {
            if (results.Equals("undefined") || string.IsNullOrEmpty(results))
                return;

            List<Timetable> timetable = JsonSerializer.Deserialize<List<Timetable>>(results);
            bool isAmerican = IsAmericanFormat();

            timetable = GetSelectedTimes(timetable, selected);

            // Only the exact, case-sensitive string "false" picks the standard header; anything
            // else picks ROW_HEADER_CB.
            string html = string.Format(isColorBlindnessEnabled == "false" ? ROW_HEADER : ROW_HEADER_CB, context.GetString(Resource.String.member), context.GetString(Resource.String.s_role),
                                         context.GetString(Resource.String.minTime), context.GetString(Resource.String.optTime),
                                         context.GetString(Resource.String.maxTime), context.GetString(Resource.String.speechTime),
                                         context.GetString(Resource.String.qualified), context.GetString(Resource.String.overTime));

            foreach (var item in timetable)
            {
                string disqualif = "";
                string minovers = "";

                string color = "white";
                string bgcolor = "white";

                // Same under and over time rule as ExportToExcel, with "X" marking the row instead
                // of "✕".
                if (item.disqualified)
                {
                    disqualif = "X";

                    var tMin = TimeSpan.Parse(item.min).TotalSeconds;
                    var tMax = TimeSpan.Parse(item.max).TotalSeconds;
                    var tLast = TimeSpan.Parse(item.time).TotalSeconds;

                    if (tLast <= tMin - 30)
                    {
                        minovers = "-" + ProperTime(tMin - tLast);
                    }
                    else { minovers = "+" + ProperTime(tLast - tMax); }
                }

                // lastColor is used directly as the CSS background; yellow and white get black
                // text, black becomes black text on white, and any other colour gets white text.
                if (item.lastColor == "black")
                {
                    color = "black";
                    bgcolor = "white";
                }
                else if (new string[] { "yellow", "white" }.Contains(item.lastColor))
                {
                    color = "black";
                    bgcolor = item.lastColor;
                }
                else
                {
                    color = "white";
                    bgcolor = item.lastColor;
                }

                // Same near-minimum rule as the Excel export, but only for rows not disqualified;
                // with min 300 s and time 280 s the row becomes black on #CCFFCC.
                if (TimeSpan.Parse(item.min).TotalSeconds - 30 <= TimeSpan.Parse(item.time).TotalSeconds)
                {
                    if (TimeSpan.Parse(item.time).TotalSeconds < TimeSpan.Parse(item.min).TotalSeconds &&
                        string.IsNullOrEmpty(disqualif))
                    {
                        color = "black";
                        bgcolor = "#CCFFCC";
                    }
                }
                html += string.Format(ROW_BODY, bgcolor, color, item.member, item.role,
                                            item.min, item.opt, item.max, item.time,
                                            disqualif, minovers);
            }
            // The rows are wrapped in a full HTML document only after the loop, since each row was
            // appended as a bare fragment.
            html = $"<!DOCTYPE html><html><head><meta charset='utf-8'></head><body><table>{html}</table></body></html>";

            Intent sendIntent = new Intent(Intent.ActionSend);
            sendIntent.SetType(MAIl_TYPE);
            sendIntent.AddFlags(ActivityFlags.NewDocument);
            try
            {
                Java.IO.File file = null;
                // CreateDirFile replaces any earlier file of the same name and leaves an empty one
                // to write into.
                file = CreateDirFile(isAmerican ? $"Meeting_{DateTime.Now:MM_dd_yyyy_HH_mm_ss}.html" : $"Meeting_{DateTime.Now:dd_MM_yyyy_HH_mm_ss}.html");
                FileOutputStream outputStream = null;
                try
                {
                    outputStream = new FileOutputStream(file);
                    // The HTML is encoded as UTF-8, as its meta tag declares, so names and
                    // captions in any script are kept.
                    outputStream.Write(Encoding.UTF8.GetBytes(html));
                }
                catch (Exception)
                {
                    Toast.MakeText(context, context.GetString(Resource.String.exportFileError), ToastLength.Long).Show();
                }
                finally
                {
                    outputStream?.Close();
                }
                if (file.Exists())
                {
                    sendIntent.PutExtra(Intent.ExtraSubject, isAmerican ? context.GetString(Resource.String.shareTable) + " " + DateTime.Now.ToString(US_DATE_FORMAT) : context.GetString(Resource.String.shareTable) + " " + DateTime.Now.ToString(DATE_FORMAT));
                    if (Build.VERSION.SdkInt < BuildVersionCodes.N)
                    {
#pragma warning disable CS0618 // The type or member is obsolete
                        sendIntent.PutExtra(Intent.ExtraStream, Android.Net.Uri.FromFile(file.AbsoluteFile));
#pragma warning restore CS0618 // The type or member is obsolete
                    }
                    else
                    {
                        sendIntent.AddFlags(ActivityFlags.GrantReadUriPermission);
                        sendIntent.AddFlags(ActivityFlags.GrantWriteUriPermission);
                        Android.Net.Uri apkURI = FileProvider.GetUriForFile(Android.App.Application.Context, "tk.supernova.tmtimer.tk.supernova.tmtimer.fileprovider", file);
                        sendIntent.PutExtra(Intent.ExtraStream, apkURI);
                    }
                    // Wrapping the intent in a chooser lets the user pick the target app each
                    // time.
                    context.StartActivity(Intent.CreateChooser(sendIntent, context.GetString(Resource.String.shareTableDialog)));
                }
            }
            catch (Exception)
            {
                // Any failure in creating the file or building the share intent is reported with
                // the same toast as a failed write.
                Toast.MakeText(context, context.GetString(Resource.String.exportFileError), ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Keeps the screen on.
        /// </summary>
        [Export, JavascriptInterface]
        public void KeepScreenOn()
        {
            try
            {
                // This creates a new wake lock on every call, after releasing the earlier one if it
                // is still held, so TurnScreenOff releases the only lock.
                if (mWakeLock != null && mWakeLock.IsHeld)
                    mWakeLock.Release();
#pragma warning disable CS0618
                // ScreenDim keeps the screen on, possibly dimmed, while the lock is held; if pm is
                // null the resulting exception is swallowed below.
                mWakeLock = pm.NewWakeLock(WakeLockFlags.ScreenDim, "My Tag");
#pragma warning restore CS0618

                mWakeLock.Acquire();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Vibrates.
        /// </summary>
        [Export, JavascriptInterface]
        public void Vibrate()
        {
            // Calls less than 1000 ms after the last accepted one are dropped, and only accepted
            // calls move the timestamp. Calls at 0, 600 and 1100 ms vibrate at 0 and 1100 only;
            // the very first call always passes.
            if (regVibrate == null)
            {
                regVibrate = DateTimeOffset.Now;
            }
            else
            {
                if ((DateTimeOffset.Now.ToUnixTimeMilliseconds() - regVibrate.Value.ToUnixTimeMilliseconds()) < 1000)
                    return;

                regVibrate = DateTimeOffset.Now;
            }
            try
            {
                // From Android O a one-shot effect of 150 ms at the default amplitude (-1) is
                // used; older versions take the plain duration.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
                    ((Vibrator)context.GetSystemService(Context.VibratorService)).Vibrate(Android.OS.VibrationEffect.CreateOneShot(150, -1));
                else
                {
#pragma warning disable CS0618 // The type or member is obsolete
                    ((Vibrator)context.GetSystemService(Context.VibratorService)).Vibrate(150);
#pragma warning restore CS0618
                }
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Turns the screen off.
        /// </summary>
        [Export, JavascriptInterface]
        public void TurnScreenOff()
        {
            try
            {
                // Release throws when no lock was ever created or the lock is not held; either way
                // the exception is swallowed and nothing happens.
                mWakeLock.Release();
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Beeps.
        /// </summary>
        [Export, JavascriptInterface]
        public void Beep()
        {
            // Same one-second throttle as Vibrate, kept in its own timestamp so a beep and a
            // vibration can happen together.
            if (regBeep == null)
            {
                regBeep = DateTimeOffset.Now;
            }
            else
            {
                if ((DateTimeOffset.Now.ToUnixTimeMilliseconds() - regBeep.Value.ToUnixTimeMilliseconds()) < 1000)
                    return;

                regBeep = DateTimeOffset.Now;
            }

            // Each beep creates a new MediaPlayer, released when it completes.
            MediaPlayer mp = MediaPlayer.Create(context, Resource.Raw.beep);
            // Left channel at a quarter and right at three quarters of full volume.
            mp.SetVolume(0.25f, 0.75f);
            mp.Completion += (sender, e) => mp.Release();
            mp.Start();
        }

        /// <summary>
        /// Plays a sound of clapping.
        /// </summary>
        [Export, JavascriptInterface]
        public void StartClapping()
        {
            // Each call releases the earlier player before replacing mpClapping, so StopClapping
            // stops the only one.
            mpClapping?.Release();
            mpClapping = MediaPlayer.Create(context, Resource.Raw.clapping);
            mpClapping.SetVolume(0.25f, 0.75f);
            // Looping keeps the clapping going until StopClapping is called.
            mpClapping.Looping = true;
            mpClapping.Start();
        }

        [Export, JavascriptInterface]
        public void StopClapping()
        {
            // Stop leaves the player allocated; it is released only by the next StartClapping.
            if (!(mpClapping is null))
                mpClapping.Stop();
        }

        /// <summary>
        /// Formats seconds as hours, two-digit minutes and two-digit seconds; 45 gives "0:00:45"
        /// and 3725 gives "1:02:05".
        /// </summary>
        private string ProperTime(double time)
        {
            return TimeSpan.FromSeconds(time).ToString(@"h\:mm\:ss");
        }
        /// <summary>
        /// Creates the meetings folder under the app data directory if it is missing, and returns a
        /// freshly created empty file with the given name, deleting any earlier file of that name.
        /// </summary>
        private Java.IO.File CreateDirFile(string fileName)
        {
            Java.IO.File root = new Java.IO.File(FileSystem.AppDataDirectory, "meetings");
            root.Mkdir();

            Java.IO.File file = new Java.IO.File(root, fileName);
            if (file.Exists())
            {
                file.Delete();
            }
            file.CreateNewFile();
            return file;
        }

        /// <summary>
        /// Writes the stream's bytes into a new file and, unless contentType equals APP_TYPE, opens
        /// a chooser to view it. The MIME type for the viewer comes from the file name extension,
        /// not from contentType.
        /// </summary>
        private void Save(string fileName, string contentType, MemoryStream stream, Android.Content.Context context)
        {
            Java.IO.File file = CreateDirFile(fileName);

            FileOutputStream outputStream = null;
            try
            {
                // false truncates rather than appends.
                outputStream = new FileOutputStream(file, false);

                outputStream.Write(stream.ToArray());
                outputStream.Flush();
            }
            catch (Exception)
            {
                Toast.MakeText(context, context.GetString(Resource.String.exportFileError), ToastLength.Long).Show();
            }
            finally
            {
                outputStream?.Close();
            }

            if (file.Exists() && contentType != APP_TYPE)
            {
                Intent intent = new Intent(Intent.ActionView);
                if (Build.VERSION.SdkInt < BuildVersionCodes.N)
                {
#pragma warning disable CS0618 // The type or member is obsolete
                    intent.SetDataAndType(Android.Net.Uri.FromFile(file), Android.Webkit.MimeTypeMap.Singleton.GetMimeTypeFromExtension(Android.Webkit.MimeTypeMap.GetFileExtensionFromUrl(Android.Net.Uri.FromFile(file).ToString())));
#pragma warning restore CS0618 // The type or member is obsolete
                }
                else
                {
                    intent.AddFlags(ActivityFlags.GrantReadUriPermission);
                    intent.AddFlags(ActivityFlags.GrantWriteUriPermission);
                    Android.Net.Uri apkURI = FileProvider.GetUriForFile(Android.App.Application.Context, "tk.supernova.tmtimer.tk.supernova.tmtimer.fileprovider", file);
                    intent.SetDataAndType(apkURI, Android.Webkit.MimeTypeMap.Singleton.GetMimeTypeFromExtension(Android.Webkit.MimeTypeMap.GetFileExtensionFromUrl(Android.Net.Uri.FromFile(file).ToString())));
                }
                context.StartActivity(Intent.CreateChooser(intent, context.GetString(Resource.String.exportFileDialog)));
            }
        }
        /// <summary>
        /// An ids list of "[]" means no selection, and every row is kept. Any other text is read as
        /// a JSON array of ids, keeping matching rows in their original order; "[2,5]" keeps rows
        /// with id 2 and 5. The array is parsed again for each row.
        /// </summary>
        private List<Timetable> GetSelectedTimes(List<Timetable> timetable, string selected)
        {
            if (!selected.Equals("[]"))
            {
                timetable = timetable.Where(x => JsonSerializer.Deserialize<List<int>>(selected).Contains(x.id))
                                     .ToList();
            }
            return timetable;
        }
        /// <summary>
        /// Decides month-first dates for subjects, titles and file names from the default locale's
        /// country code.
        /// </summary>
        private bool IsAmericanFormat()
        {
            return Countries.Contains(Locale.Default.Country);
        }
        /// <summary>
        /// Lowercase property names match the JSON keys, since System.Text.Json matches names
        /// case-sensitively by default. min, opt, max and time must parse with TimeSpan.Parse
        /// wherever they are compared.
        /// </summary>
        public class Timetable
        {
            public int id { get; set; }
            public string member { get; set; }
            public string role { get; set; }
            public string min { get; set; }
            public string opt { get; set; }
            public string max { get; set; }
            public string time { get; set; }
            /// <summary>
            /// Compared by the exports against "green", "yellow", "red", "white" and "black"; in
            /// the HTML table any value is also used as the background colour.
            /// </summary>
            public string lastColor { get; set; }
            /// <summary>
            /// Rows with this set get an over or under time figure and a mark in the qualified
            /// column of both exports.
            /// </summary>
            public bool disqualified { get; set; }
        }
    }
}
