/*
 * Checks that menu tiles, a tile's flyout and the settings pane open the expected addresses, read
 * from the host's launch record. It also checks that missing data blocks a launch and leaves a
 * dialog or a log line instead. openMenu installs the given printers, starts the app and waits for
 * the menu before a test taps a tile. Expected addresses share the Script prefix and end with the
 * CTV parameter.
 */
using System;
using System.IO;
using System.Linq;
using StandIn;
using Windows.UI.Xaml.Controls;
using Xunit;

namespace Selnevel.IJ.IJPU.Tests
{
    /// <summary>
    /// The menu's functions that open a web page, and the privacy policy.
    /// </summary>
    public class WebFunctionTests : AppTest
    {
        private const string Script = "http://support.example/rd2.cgi?";

        /// <summary>
        /// Tiles is called with its result discarded, so tests begin once the menu's tiles can be
        /// read.
        /// </summary>
        private void openMenu(params string[] printers)
        {
            this.Install(printers);
            this.Start();
            WaitForPage("EntranceMenuPage");
            Tiles();
        }

        /// <summary>
        /// Each row pairs a tile title resource with the full address; only the parameters that
        /// function needs appear, so support carries none but CTV.
        /// </summary>
        [Theory]
        [InlineData("IDS_EXP_SUPPORT", Script + "FNC=IJPU_SUPPORT&CTV=1.0")]
        [InlineData("IDS_COM_EID", Script + "FNC=IJPU_EID&RGN=EUR&MDL=XK-500%20series&HRG=2&CTV=1.0")]
        [InlineData("IDS_EXP_INKHELP", Script + "FNC=IJPU_INKHELP&MDL=XK-500%20series&HRG=2&CTV=1.0")]
        [InlineData("IDS_COM_WEBMANUAL", Script + "FNC=IJPU_MANUAL&OSV=W10&MDL=XK-500%20series&CTV=1.0")]
        public void TileOpensItsPageForThePrinter(string title, string address)
        {
            this.openMenu(XK500);

            TapTile(Resource(title));

            Host.WaitUntil(() => Host.Launched.Count == 1, "the page");
            Assert.Equal(address, Host.Launched[0].OriginalString);
        }

        [Fact]
        public void RemoteUITileOpensThePrinterAndItsOptionTheLoginHelp()
        {
            this.openMenu(XK500);

            TapTile(Resource("IDS_EXP_REMOTEUI"));
            Host.WaitUntil(() => Printed("flyout opened: descriptionWithTwoButtonsFlyout: " + Resource("IDS_EXP_REMOTEUI_HOWTOLOGIN") + " / " + Resource("IDS_EXP_OPEN") + " / " + Resource("IDS_COM_WEBMANUAL")), "the Remote UI flyout");
            // The Remote UI tile is the fifth one, at index 4, and its flyout holds the two
            // buttons clicked below.
            UserControl tile = Tiles()[4];
            Assert.True(Host.Click(Host.Invoke(() => (Button)tile.FindName("flyoutButton1"))));
            Assert.True(Host.Click(Host.Invoke(() => (Button)tile.FindName("flyoutButton2"))));

            Host.WaitUntil(() => Host.Launched.Count == 2, "two pages");
            // Launch order is not fixed, so addresses are sorted by length; the printer's own
            // address is the shorter one.
            Assert.Equal(new[] { "http://xk500.printers.example/", Script + "FNC=IJPU_RUI_LOGIN&MDL=XK-500%20series&CTV=1.0" }, Host.Launched.Select(u => u.OriginalString).OrderBy(u => u.Length));
        }

        [Fact]
        public void WebManualWithoutAnAddressOpensNothing()
        {
            // With this OS version the manual address comes out empty. The variable is cleared in
            // finally so later tests start without it.
            Environment.SetEnvironmentVariable("IJPU_OS_VERSION", "6.2.9200.0");
            try
            {
                this.openMenu(XK500);

                TapTile(Resource("IDS_COM_WEBMANUAL"));
                // The empty address is detected through the app's log file in the local folder.
                Host.WaitUntil(() => File.ReadAllText(Path.Combine(this.LocalFolder, "IJPULog.txt")).Contains("EntranceMenuPage.executeWebManual() Uri is null or empty."), "the empty address logged");
            }
            finally
            {
                Environment.SetEnvironmentVariable("IJPU_OS_VERSION", null);
            }

            // Checked after the variable is restored: nothing was launched.
            Assert.Empty(Host.Launched);
        }

        [Fact]
        public void PrivacyPolicyOpensItsPage()
        {
            this.openMenu();

            // The settings pane must hold exactly one command, the privacy policy.
            Assert.Equal(new[] { Resource("IDS_SET_PRIVACYPOLICY_TITLE") }, Host.OpenSettingsPane());
            Host.InvokeSettingsCommand(Resource("IDS_SET_PRIVACYPOLICY_TITLE"));

            Host.WaitUntil(() => Host.Launched.Count == 1, "the privacy policy page");
            Assert.Equal(Script + "FNC=IJPU_PP_LAT&OSV=W&CTV=1.0", Host.Launched[0].OriginalString);
        }

        [Fact]
        public void FunctionOfAPrinterGoneWarnsAndReturnsToTheSelection()
        {
            this.Install(XK500, MP240);
            this.Start();
            Selection();
            Assert.True(Host.Click(Find<Button>("okButton")));
            WaitForPage("EntranceMenuPage");
            Tiles();
            // Reinstalling with only MP240 drops XK500 while its menu is open, so the next tap
            // finds its printer gone.
            this.Install(MP240);

            TapTile(Resource("IDS_COM_EID"));

            Host.WaitUntil(() => Host.Output.Any(l => l.StartsWith("dialog: " + Resource("IDS_EXP_MSG_NOT_FOUND_PRINTER"))), "the not-found message");
            WaitForPage("PrinterSelectionPage");
            Assert.Empty(Host.Launched);
        }

        [Fact]
        public void UnknownHeadRegionWarnsAndOpensNothing()
        {
            // An empty head region leaves the order page's address without its region value.
            this.Install(new[] { XK500 }, p => p["headRegion"] = "");
            this.Start();
            WaitForPage("EntranceMenuPage");

            TapTile(Resource("IDS_COM_EID"));

            Host.WaitUntil(() => Host.Output.Any(l => l.StartsWith("dialog: " + Resource("IDS_EXP_MSG_FAILED_TO_UPDATE_INFORMATIONS"))), "the failed-to-update message");
            // WaitIdle lets any pending work finish before checking that nothing was launched.
            Host.WaitIdle();
            Assert.Empty(Host.Launched);
        }
    }
}
