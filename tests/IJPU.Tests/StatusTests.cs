/*
 * Drives the running app through its host to check the printer status page. Each test installs
 * printers, starts the app, and opens the page either from the menu tile or from a toast launch.
 * It then reads named controls on the UI thread and compares them with resource strings and with
 * the addresses the host records as launched. openStatus must follow Start and returns only once
 * the first status, battery and job list are in, so later assertions don't race the page's
 * loading. One test stops the page's own timer by reflection and feeds statuses directly, so that
 * counted empty polls are its only input.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Printers;
using Selnevel.IJ.IJPU.Notify.Notification;
using StandIn;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Xunit;

namespace Selnevel.IJ.IJPU.Tests
{
    /// <summary>
    /// The printer status page, from the menu and from a toast.
    /// </summary>
    public class StatusTests : AppTest
    {
        /// <summary>
        /// Taps the status tile, then waits until the collecting message is gone. The job condition
        /// accepts either at least one job row or a collapsed job panel, so a page that hides its
        /// jobs does not stall the wait.
        /// </summary>
        private static void openStatus()
        {
            WaitForPage("EntranceMenuPage");
            TapTile(Resource("IDS_EXP_STATUS"));
            WaitForPage("NotificationPage");

            // The page has loaded once it shows the first status, the battery and the job list.
            Host.WaitUntil(
                () => Text("messageTextBlock") != Resource("IDS_NTF_COLLECTINGSTATUS") && Find<BatteryLevelControl>("batteryLevel").BatteryInfo != null
                    && (Find<StackPanel>("jobPanel").Children.Count > 0 || Find<StackPanel>("jobPanel").Visibility == Visibility.Collapsed),
                "the first status, the battery and the jobs");
        }

        /// <summary>
        /// Looks the name up with FindName inside the given control, on the UI thread. The cast
        /// throws if the name is missing or is not a TextBlock.
        /// </summary>
        private static string inner(string element, string name)
        {
            return Host.Invoke(() => ((TextBlock)Find<FrameworkElement>(element).FindName(name)).Text);
        }

        /// <summary>
        /// Returns the job rows in panel order as an array built on the UI thread, so callers can
        /// index and enumerate a fixed copy.
        /// </summary>
        private static FrameworkElement[] jobs()
        {
            return Host.Invoke(() => Find<StackPanel>("jobPanel").Children.OfType<FrameworkElement>().ToArray());
        }

        [Fact]
        public void StatusTileShowsStatusInkBatteryAndJobsOfThePrinter()
        {
            this.Install(XK500);
            this.Start();
            openStatus();

            Assert.Equal(XK500, Text("pageTitle"));
            Assert.Equal(Resource("IDS_NTF_STS_ONLINE"), Text("messageTextBlock"));
            Assert.Equal("BK", inner("inkBar", "inkNameTextBlock"));
            // The ink level is checked through the rectangle's height, not through any text.
            Assert.Equal(60, Host.Invoke(() => ((FrameworkElement)Find<FrameworkElement>("inkBar").FindName("inkLevelRectangle")).Height));
            Assert.Equal("80%", inner("batteryLevel", "batteryLevelTextBlock"));
            Assert.Equal(Resource("IDS_NTF_BATTERY_CHARGING"), inner("batteryLevel", "batteryStateTextBlock"));
            // Titles are compared in panel order, so the order in which the page adds rows
            // matters.
            Assert.Equal(new[] { "Report.pdf", "Holiday_0412.jpg" }, jobs().Select(j => Host.Invoke(() => ((TextBlock)j.FindName("jobTitleTextBlock")).Text)));
            // With an online status and no error number the message manual button stays collapsed;
            // the error test below shows it appearing.
            Assert.Equal(new[] { Visibility.Visible, Visibility.Visible, Visibility.Collapsed }, new[] { "inkHelpButton", "EIDButton", "messageManualButton" }.Select(b => Host.Invoke(() => Find<Button>(b).Visibility)));

            // Enter on the battery control opens a flyout carrying the charging text, which is
            // confirmed through the line the host printed.
            Assert.True(Host.KeyUp(Find<UIElement>("batteryLevel"), Windows.System.VirtualKey.Enter));
            Assert.True(Printed("flyout opened: Flyout: " + Resource("IDS_NTF_BATTERY_CHARGING")));
            Assert.True(Host.KeyUp(Find<UIElement>("inkBar"), Windows.System.VirtualKey.Enter));
            Assert.True(Host.Click(Host.Invoke(() => (Button)Find<FrameworkElement>("inkBar").FindName("inkErrorManualButton"))));
            Assert.True(Host.Click(Find<Button>("inkHelpButton")));
            Assert.True(Host.Click(Find<Button>("EIDButton")));
            // Launches arrive asynchronously, so the count is awaited first. The three button
            // clicks give the three launches, and the two key presses add none.
            Host.WaitUntil(() => Host.Launched.Count == 3, "the manual, ink help and ink order pages");
            // Each query loses its leading question mark and its CTV parameter, so only function,
            // model, region and ink values are compared, in the order the buttons were clicked.
            Assert.Equal(
                new[] { "FNC=IJPU_MANUAL&OSV=W10&MDL=XK-500%20series", "FNC=IJPU_INKHELP&MDL=XK-500%20series&RGN=EUR&INK=BK%2CPGBK%2CC%2CM%2CY", "FNC=IJPU_EID_DETAIL&RGN=EUR&MDL=XK-500%20series&INK=BK%2CPGBK%2CC%2CM%2CY&HRG=2" },
                Host.Launched.Select(u => u.Query.Substring(1).Replace("&CTV=1.0", string.Empty)));
        }

        [Fact]
        public void V1PrinterWithoutBatteryOpensTheInkHelpByModelCode()
        {
            this.Install(MP240);
            this.Start();
            openStatus();

            // The missing battery shows on the control's inner root grid, not on the control
            // itself.
            Assert.Equal(Visibility.Collapsed, Host.Invoke(() => ((FrameworkElement)Find<FrameworkElement>("batteryLevel").FindName("BatteryLevelRootGrid")).Visibility));
            Assert.Equal(Visibility.Collapsed, Host.Invoke(() => Find<Button>("EIDButton").Visibility));
            Assert.True(Host.Click(Find<Button>("inkHelpButton")));
            Host.WaitUntil(() => Host.Launched.Count == 1, "the ink help page");
            // Here the ink help request uses the V1 function with a model code, in place of the
            // model name and ink list.
            Assert.Equal("http://support.example/rd2.cgi?FNC=IJPU_INKHELP_V1&MCD=1412&CTV=1.0", Host.Launched[0].OriginalString);
        }

        [Fact]
        public void ErrorShowsItsNumberAndManualAndModelWithoutInkHidesIt()
        {
            this.Install(LX100);
            this.Start();
            openStatus();

            // The message joins the error-number label and the number, then a blank line, then the
            // paper-out text.
            Assert.Equal(Resource("IDS_NTF_ERROR_NO") + "1000" + Environment.NewLine + Environment.NewLine + Resource("IDS_NTF_STS_PAPEROUT"), Text("messageTextBlock"));
            Assert.Equal(Visibility.Collapsed, Host.Invoke(() => Find<Grid>("inkGrid").Visibility));
            // The manual button can appear after the message, so it is awaited rather than
            // asserted at once.
            Host.WaitUntil(() => Find<Button>("messageManualButton").Visibility == Visibility.Visible, "the manual button");
            Assert.True(Host.Click(Find<Button>("messageManualButton")));
            Host.WaitUntil(() => Host.Launched.Count == 1, "the error page");
            Assert.Equal("http://support.example/rd2.cgi?FNC=IJPU_ERROR&MDL=LX-100%20series&RGN=JPN&ERR=1000&CTV=1.0", Host.Launched[0].OriginalString);
        }

        [Fact]
        public async Task EmptyStatusIsAbsorbedFourTimesAndUnknownIdsShowTheId()
        {
            this.Install(XK500);
            this.Start();
            openStatus();
            object page = Page;

            // The page's own polling stops, so that only these polls reach it.
            await Host.Invoke(() => (Task)page.GetType().GetMethod("setStatusTimer").Invoke(page, new object[] { false, "" })).WaitAsync(TimeSpan.FromSeconds(10));
            // statusUpdated is private, so it is found with instance and non-public binding.
            // Invoking it plays the timer's elapsed event, with a null sender.
            MethodInfo statusUpdated = page.GetType().GetMethod("statusUpdated", BindingFlags.Instance | BindingFlags.NonPublic);
            // The poll closure captures this variable, so setting it to null below changes every
            // later poll.
            IIJPrinter printer = Host.Invoke(() => (IIJPrinter)page.GetType().GetMethod("getPrinter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, null));
            Func<string, string> poll = id =>
            {
                // The page shows a status through the UI thread's queue, before Text reads it there.
                statusUpdated.Invoke(page, new object[] { null, new NotificationTimeElapsedEventArgs(new StatusInformation(id, false, "", false), printer) });
                // Text reads the message after the queued update has run, so the returned value is
                // the status just shown.
                return Text("messageTextBlock");
            };

            Assert.Equal(Resource("IDS_NTF_STS_ONLINE"), poll("IDS_NTF_STS_ONLINE"));
            // Empty statuses are absorbed: polls one to four keep showing online, and the fifth
            // switches to the communication error.
            for (int i = 0; i < 4; i++)
            {
                Assert.Equal(Resource("IDS_NTF_STS_ONLINE"), poll(""));
            }

            Assert.Equal(Resource("IDS_NTF_COMMUNICATIONERROR"), poll(""));
            // An id with no matching resource is shown as the raw id after the (ID) prefix.
            Assert.Equal("(ID)IDS_NTF_STS_UNHEARD_OF", poll("IDS_NTF_STS_UNHEARD_OF"));

            // The printer is gone: the fifth empty poll without it hides its ink and battery.
            printer = null;
            // Five empty polls are sent, the same count that produced the communication error
            // above, now with no printer attached.
            for (int i = 0; i < 5; i++)
            {
                poll("");
            }

            Assert.Equal(new[] { Visibility.Collapsed, Visibility.Collapsed }, new[] { "batteryLevel", "inkBar" }.Select(e => Host.Invoke(() => Find<UIElement>(e).Visibility)));
        }

        [Fact]
        public void JobsShowTheFirstStatusByOrderAndCancelRemovesThem()
        {
            // Each job carries several flags but shows one status, picked by precedence. For
            // example, Printing with Error shows ERROR, Paused with Printing shows PAUSED,
            // Restarted shows PROCESSING and Blocked shows QUEUING.
            string[][] flags = { new[] { "Printing", "Error" }, new[] { "Deleting", "Error" }, new[] { "Paused", "Printing" }, new[] { "Restarted" }, new[] { "Blocked" }, new[] { "Spooling" } };
            // Jobs get ids 1 to 6 and names job0 to job5, in the order of the flags array.
            this.Install(new[] { XK500 }, p => p["jobs"] = new JsonArray(flags.Select((f, i) => (JsonNode)new JsonObject { ["id"] = i + 1, ["name"] = "job" + i, ["totalPages"] = 1, ["status"] = new JsonArray(f.Select(s => (JsonNode)s).ToArray()) }).ToArray()));
            this.Start();
            openStatus();

            Assert.Equal(
                new[] { "ERROR", "DELETING", "PAUSED", "PROCESSING", "QUEUING", "SPOOLING" }.Select(s => Resource("IDS_NTF_JOBSTATUS_" + s)),
                jobs().Select(j => Host.Invoke(() => ((TextBlock)j.FindName("jobStatusTextBlock")).Text)));

            // Cancel always hits the first row, and each pass waits for one row fewer before the
            // next click. With 6 left, it waits for 5.
            for (int left = flags.Length; left > 0; left--)
            {
                Assert.True(Host.Click(Host.Invoke(() => (Button)jobs()[0].FindName("cancelButton"))));
                Host.WaitUntil(() => Find<StackPanel>("jobPanel").Children.Count == left - 1, left - 1 + " jobs");
            }

            Host.WaitUntil(() => Find<TextBlock>("jobNoItemsTextBlock").Visibility == Visibility.Visible, "no job left");
            // The store's job list must also be empty, so cancelling must reach the printer data
            // and not only the page.
            Assert.Empty(PrinterStore.FindByQueueName(XK500).Jobs);
        }

        [Theory]
        [InlineData("IDS_EXP_CHANGE", XK500)]
        [InlineData("IDS_EXP_NOCHANGE", MP240)]
        public void ToastOpensTheStatusAndBackAsksToChangeThePrinter(string answer, string menuPrinter)
        {
            // Both printers are installed, so either answer leads to a printer the menu can show.
            this.Install(XK500, MP240);
            // The selection is MP240 while the toast names XK500, so leaving the page raises the
            // change question.
            new ApplicationDataConfiguration().SelectedPrinter = PrinterStore.FindByQueueName(MP240).DeviceId;
            Windows.Storage.ApplicationData.Current.LocalSettings.Values["PrinterName"] = XK500;
            this.Start("toast");
            WaitForPage("NotificationPage");
            Host.WaitUntil(() => Text("messageTextBlock") == Resource("IDS_NTF_STS_ONLINE"), "the status");
            Assert.Equal(XK500, Text("pageTitle"));

            // The answer is set before Back is clicked, so the dialog receives it when it appears.
            Host.AnswerDialogs(Resource(answer));
            Assert.True(Host.Click(Find<Button>("backButton")));

            // The question's resource holds a * that is replaced by the printer's name.
            Host.WaitUntil(() => Host.Output.Any(l => l.StartsWith("dialog: " + Resource("IDS_EXP_PRINTER_CHANGE").Replace("*", XK500))), "the change question");
            // The menu page must be shown twice before its title is checked.
            Host.WaitUntil(() => Host.Output.Count(l => l == "page shown: EntranceMenuPage") == 2, "the menu reloaded");
            Host.WaitUntil(() => Text("pageTitle") == menuPrinter, "the menu of " + menuPrinter);
            // Answering change stores XK500 as selected; answering no keeps MP240.
            Assert.Equal(PrinterStore.FindByQueueName(menuPrinter).DeviceId, new ApplicationDataConfiguration().SelectedPrinter);
        }

        [Fact]
        public void ToastForAPrinterNoLongerInstalledOpensItsPageThatPollsWithNoButtons()
        {
            // Only MP240 is installed, while the toast names XK500.
            this.Install(MP240);
            Windows.Storage.ApplicationData.Current.LocalSettings.Values["PrinterName"] = XK500;
            this.Start("toast");
            WaitForPage("NotificationPage");
            object page = Page;
            // currentRetryCount is a private field, read by reflection; a value above zero shows
            // the page has polled at least once.
            Host.WaitUntil(() => (int)page.GetType().GetField("currentRetryCount", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(page) > 0, "the first poll");
            Assert.Empty(Host.Errors);
            Assert.Equal(Visibility.Collapsed, Host.Invoke(() => Find<Button>("inkHelpButton").Visibility));
        }

        [Fact]
        public void JobsAddedToAndRemovedFromTheQueueShowWhileThePageIsOpen()
        {
            this.Install(XK500);
            this.Start();
            openStatus();

            // The queue changes outside the program: the first job finishes and a new one is queued.
            this.Install(new[] { XK500 }, p =>
            {
                // The first job is removed and a Spooling job with id 99 is appended, so the
                // expected titles drop Report.pdf and end with Letter.docx.
                p["jobs"].AsArray().RemoveAt(0);
                p["jobs"].AsArray().Add(new JsonObject { ["id"] = 99, ["name"] = "Letter.docx", ["totalPages"] = 2, ["status"] = new JsonArray("Spooling") });
            });

            // The wait repeats the in-order title comparison until the open page reflects the
            // changed queue.
            Host.WaitUntil(() => jobs().Select(j => ((TextBlock)j.FindName("jobTitleTextBlock")).Text).SequenceEqual(new[] { "Holiday_0412.jpg", "Letter.docx" }), "the queue's new jobs");
        }
    }
}
