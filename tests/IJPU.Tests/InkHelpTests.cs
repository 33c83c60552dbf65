/*
 * Checks the ink help page opened from an MP240 printer's menu. Each test installs that printer
 * alone, starts the app, taps the ink help tile and reads the web view's source address. The first
 * test also checks that the page file is deployed beside the tests and that Back returns to that
 * printer's menu. The second starts again under a Japanese language setting and expects the
 * English page.
 */
using System;
using System.IO;
using System.Linq;
using Selnevel.IJ.IJPU.StartExperience;
using StandIn;
using Windows.UI.Xaml.Controls;
using Xunit;

namespace Selnevel.IJ.IJPU.Tests
{
    /// <summary>
    /// The in-app ink help page of V1 printers.
    /// </summary>
    public class InkHelpTests : AppTest
    {
        /// <summary>
        /// Returns the source's original string, so callers compare the exact ms-appx-web address
        /// as the page set it.
        /// </summary>
        private string openInkHelp()
        {
            this.Install(MP240);
            this.Start();
            WaitForPage("EntranceMenuPage");
            TapTile(Resource("IDS_EXP_INKHELP"));
            WaitForPage("InkHelp");
            return Host.Invoke(() => Find<WebView>("htmlView").Source.OriginalString);
        }

        [Fact]
        public void InkModelNumberTileOfAV1PrinterShowsItsPageAndGoesBack()
        {
            string source = this.openInkHelp();

            Assert.Equal("ms-appx-web:///InkHelp/html/English/MP-240_1.html", source);
            Assert.True(File.Exists(Path.Combine(AppContext.BaseDirectory, "InkHelp", "html", "English", "MP-240_1.html")));
            Assert.Equal(MP240, Text("pageTitle"));

            Assert.True(Host.Click(Find<Button>("backButton")));
            WaitForPage("EntranceMenuPage");
            Host.WaitUntil(() => Text("pageTitle") == MP240, "the printer's menu");
        }

        [Fact]
        public void LanguageWithoutAPageFallsBackToEnglish()
        {
            // The menu's tile texts are read once in a process, by its first menu: an English one
            // first keeps them as the other tests read them.
            this.Install(MP240);
            this.Start();
            // Waiting for the tiles lets the first, English menu finish loading before the host
            // stops, so it has read the tile texts.
            Tiles();
            Host.Stop();

            Environment.SetEnvironmentVariable("IJPU_LANGUAGE", "ja-JP");
            try
            {
                this.Start();
                UserControl tile = Tiles().First(t => Host.Invoke(() => ((FunctionUIInformation)t.DataContext).Function == IJPUMainFunction.InkModelNumber));
                Assert.True(Host.PointerPress(tile));
                Assert.True(Host.PointerRelease(tile));
                WaitForPage("InkHelp");

                Assert.Equal("ms-appx-web:///InkHelp/html/English/MP-240_1.html", Host.Invoke(() => Find<WebView>("htmlView").Source.OriginalString));
            }
            finally
            {
                Environment.SetEnvironmentVariable("IJPU_LANGUAGE", null);
            }
        }
    }
}
