/*
 * Checks the start, the menu and the printer selection against printers files listing no printers,
 * one or two. It covers which page opens, which printer is remembered in the app data, the menu's
 * tiles and layout states, and the messages shown when printers are missing. The checks read what
 * the host records: page and dialog lines in its output, and the addresses it was asked to launch.
 * Some tests rewrite the printers file while the app runs, so the next page to load finds the new
 * list.
 */
using System.Linq;
using Printers;
using StandIn;
using Windows.System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Xunit;

namespace Selnevel.IJ.IJPU.Tests
{
    /// <summary>
    /// The start, the menu and the printer selection.
    /// </summary>
    public class StartTests : AppTest
    {
        [Fact]
        public void LaunchWithOnePrinterOpensItsMenuAndRemembersIt()
        {
            this.Install(XK500);
            this.Start();

            WaitForPage("EntranceMenuPage");
            Tiles();
            Assert.Equal(XK500, Text("pageTitle"));
            // The printer is remembered by device id, not queue name, and a new configuration
            // object reads back what was written.
            Assert.Equal(PrinterStore.FindByQueueName(XK500).DeviceId, new ApplicationDataConfiguration().SelectedPrinter);
        }

        [Fact]
        public void LaunchWithoutPrinterWarnsAndOffersSupportAlone()
        {
            this.Install();
            this.Start();

            WaitForPage("EntranceMenuPage");
            Tiles();
            Assert.Equal(new[] { Resource("IDS_EXP_SUPPORT") }, TileTitles());
            // A dialog appears in the output as a line starting with dialog:, so only the start of
            // the message is matched.
            Assert.Contains(Host.Output, l => l.StartsWith("dialog: " + Resource("IDS_EXP_MSG_NO_PRINTER")));
            Assert.Equal(string.Empty, Text("pageTitle"));
        }

        [Fact]
        public void LaunchWithSeveralPrintersAndTheRememberedOneGoneOpensTheSelection()
        {
            this.Install(XK500, MP240);
            // The remembered id matches no installed printer, so with two printers the selection
            // opens first. The output check shows that no other page was shown before it.
            new ApplicationDataConfiguration().SelectedPrinter = "gone";

            this.Start();

            WaitForPage("PrinterSelectionPage");
            Assert.Equal(new[] { "page shown: PrinterSelectionPage" }, Host.Output.Where(l => l.StartsWith("page shown")));
        }

        [Fact]
        public void MenuShowsTheFunctionsOfThePrinterAndRunsThem()
        {
            this.Install(XK500);
            this.Start();
            WaitForPage("EntranceMenuPage");
            Tiles();

            Assert.Equal(new[] { "IDS_EXP_STATUS", "IDS_EXP_INKHELP", "IDS_COM_EID", "IDS_COM_WEBMANUAL", "IDS_EXP_REMOTEUI", "IDS_EXP_APPLINK", "IDS_EXP_SUPPORT" }.Select(Resource), TileTitles());
            Assert.Equal(Resource("IDS_EXP_APPNAME"), Text("appTitle"));
            UserControl support = Tiles().Last();

            // Enter down and up runs the tile's function from the keyboard. For Support, that is a
            // launch the host records.
            Assert.True(Host.KeyDown(support, VirtualKey.Enter));
            Assert.True(Host.KeyUp(support, VirtualKey.Enter));
            Host.WaitUntil(() => Host.Launched.Count == 1, "the support page");

            Assert.True(Host.Tap(Find<UIElement>("versionButton")));
            Host.WaitUntil(() => Printed("flyout opened: versionFlyout: " + string.Format(Resource("IDS_COM_VERSION"), "1.2.3") + " / " + Resource("IDS_COM_COPYRIGHT")), "the version flyout");

            VisualStateGroup states = Find<VisualStateGroup>("startExperienceViewStates");
            // The state follows the window size: the starting size gives Landscape, 800 by 1024
            // gives Portrait and 500 by 900 gives Snap.
            Assert.Equal("Landscape", Host.Invoke(() => states.CurrentState.Name));
            Host.Resize(800, 1024);
            Assert.Equal("Portrait", Host.Invoke(() => states.CurrentState.Name));
            Host.Resize(500, 900);
            Assert.Equal("Snap", Host.Invoke(() => states.CurrentState.Name));
        }

        [Fact]
        public void SelectionListsThePrintersAndOpensTheChosenOnesMenu()
        {
            this.Install(XK500, MP240);
            this.Start();

            ComboBox combo = Selection();
            Assert.Equal(new[] { XK500, MP240 }, Host.Invoke(() => combo.Items.Select(i => i.ToString()).ToArray()));
            // With the selection as the first page, the first printer is preselected and the back
            // button is collapsed.
            Assert.Equal(0, Host.Invoke(() => combo.SelectedIndex));
            Assert.Equal(Visibility.Collapsed, Host.Invoke(() => Find<Button>("backButton").Visibility));

            Assert.True(Host.Select(combo, Host.Invoke(() => combo.Items[1])));
            Assert.True(Host.Click(Find<Button>("okButton")));
            WaitForPage("EntranceMenuPage");
            Host.WaitUntil(() => Text("pageTitle") == MP240, "the chosen printer's menu");
            Assert.Equal(PrinterStore.FindByQueueName(MP240).DeviceId, new ApplicationDataConfiguration().SelectedPrinter);
        }

        [Fact]
        public void SelectionFromTheMenuShowsTheCurrentPrinterAndGoesBack()
        {
            this.Install(XK500, MP240);
            new ApplicationDataConfiguration().SelectedPrinter = PrinterStore.FindByQueueName(MP240).DeviceId;
            this.Start();
            WaitForPage("EntranceMenuPage");
            Tiles();

            Assert.True(Host.Tap(Find<UIElement>("printerSelectionButton")));
            ComboBox combo = Selection();
            // Opened from the menu, the selection preselects the remembered printer, index 1 for
            // MP240, and shows Back.
            Assert.Equal(1, Host.Invoke(() => combo.SelectedIndex));
            Assert.Equal(Visibility.Visible, Host.Invoke(() => Find<Button>("backButton").Visibility));

            Assert.True(Host.Click(Find<Button>("backButton")));
            WaitForPage("EntranceMenuPage");
            Host.WaitUntil(() => Text("pageTitle") == MP240, "the menu of the current printer");
        }

        [Fact]
        public void SelectionButtonWithNoPrinterLeftWarnsAndOffersSupportAlone()
        {
            this.Install(XK500);
            this.Start();
            WaitForPage("EntranceMenuPage");
            Tiles();
            // An empty printers file after the menu has loaded leaves the next selection with
            // nothing to list.
            this.Install();

            Assert.True(Host.Tap(Find<UIElement>("printerSelectionButton")));
            Host.WaitUntil(() => Host.Output.Any(l => l.StartsWith("dialog: " + Resource("IDS_EXP_MSG_NO_PRINTER"))), "the no-printer message");
            Host.WaitUntil(() => TileTitles().SequenceEqual(new[] { Resource("IDS_EXP_SUPPORT") }), "the Support tile alone");
            Assert.Equal(string.Empty, Text("pageTitle"));
        }

        [Fact]
        public void PrinterGoneWhileTheMenuOpensWarnsAndReturnsToTheSelection()
        {
            this.Install(XK500, MP240);
            this.Start();
            Selection();
            // XK500, preselected at index 0, is removed before OK, so opening its menu finds it
            // gone.
            this.Install(MP240);

            Assert.True(Host.Click(Find<Button>("okButton")));
            Host.WaitUntil(() => Host.Output.Any(l => l.StartsWith("dialog: " + Resource("IDS_EXP_MSG_NOT_FOUND_PRINTER"))), "the not-found message");
            // The last page-shown line must be the selection again.
            Host.WaitUntil(() => Host.Output.Last(l => l.StartsWith("page shown")) == "page shown: PrinterSelectionPage", "the selection page");
        }
    }
}
