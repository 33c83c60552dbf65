/*
 * Checks the application portal opened from the menu's app-link tile: which app tiles it lists for
 * a printer, which address a tile hands to the host to launch, the version flyout and the way
 * back. When a test needs a different app list, it edits the printer as it installs it.
 */
using System.Linq;
using System.Text.Json.Nodes;
using StandIn;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Xunit;

namespace Selnevel.IJ.IJPU.Tests
{
    /// <summary>
    /// The application portal.
    /// </summary>
    public class PortalTests : AppTest
    {
        /// <summary>
        /// Waits until the portal's items panel has children and every one takes input, because the
        /// page blocks input while it loads. The tiles are then read in panel order, which the
        /// first test compares with a fixed list of titles.
        /// </summary>
        private static UserControl[] openPortal()
        {
            WaitForPage("EntranceMenuPage");
            TapTile(Resource("IDS_EXP_APPLINK"));
            WaitForPage("ApplicationPortalPage");
            Host.WaitUntil(() => Find<ItemsControl>("appStackPanel").ItemsPanelRoot is Panel panel && panel.Children.Count > 0 && panel.Children.All(TakesInput), "the app tiles taking input");
            return Host.Invoke(() => Find<ItemsControl>("appStackPanel").ItemsPanelRoot.Children.OfType<UserControl>().ToArray());
        }

        private static string title(UserControl tile)
        {
            return Host.Invoke(() => ((TextBlock)tile.FindName("buttonNameTextBlock")).Text);
        }

        [Fact]
        public void PortalLaunchesTheAppsOfThePrinterAndGoesBack()
        {
            this.Install(XK500);
            this.Start();
            UserControl[] tiles = openPortal();

            Assert.Equal(new[] { "IDS_EXP_APP_EPPWSA", "IDS_EXP_APP_IJCO", "IDS_EXP_APP_EPPPLUS", "IDS_EXP_APP_IJWEB" }.Select(Resource), tiles.Select(title));
            Assert.True(Host.PointerPress(tiles[1]));
            Assert.True(Host.PointerRelease(tiles[1]));
            Host.WaitUntil(() => Host.Launched.Count == 1, "the app");
            Assert.Equal("selnevel-ijco:", Host.Launched[0].OriginalString);

            Assert.True(Host.Tap(Find<UIElement>("versionButton")));
            Host.WaitUntil(() => Printed("flyout opened: versionFlyout: " + string.Format(Resource("IDS_COM_VERSION"), "1.2.3") + " / " + Resource("IDS_COM_COPYRIGHT")), "the version flyout");

            Assert.True(Host.Click(Find<Button>("backButton")));
            WaitForPage("EntranceMenuPage");
            Host.WaitUntil(() => Text("pageTitle") == XK500, "the printer's menu");
        }

        [Fact]
        public void AppWithoutTileInformationGetsNoTile()
        {
            // The edited printer lists two apps, and only IJCO is expected to get a tile.
            this.Install(new[] { XK500 }, p => p["applications"] = new JsonArray("PhotoStudio", "IJCO"));
            this.Start();

            Assert.Equal(new[] { Resource("IDS_EXP_APP_IJCO") }, openPortal().Select(title));
        }
    }
}
