using System;
using System.IO;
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

            Host.Click(Find<Button>("backButton"));
            WaitForPage("EntranceMenuPage");
            Host.WaitUntil(() => Text("pageTitle") == MP240, "the printer's menu");
        }

        [Fact]
        public void LanguageWithoutAPageFallsBackToEnglish()
        {
            // Started as a toast with no printer stored, nothing is shown and the menu's static tile
            // texts are left alone; the page is opened as the menu opens it.
            Environment.SetEnvironmentVariable("IJPU_LANGUAGE", "ja-JP");
            try
            {
                this.Install(MP240);
                this.Start("toast");
                Host.Invoke(() => App.Navigator.NavigateToInkHelpPage("MP-240 series", MP240, new InkHeadRegion("1"), InkHelp.PreviousPage.StartExperience, null));
                WaitForPage("InkHelp");

                Assert.Equal("Japanese", Resource("IDS_COM_LANGUAGE"));
                Assert.Equal("ms-appx-web:///InkHelp/html/English/MP-240_1.html", Host.Invoke(() => Find<WebView>("htmlView").Source.OriginalString));
            }
            finally
            {
                Environment.SetEnvironmentVariable("IJPU_LANGUAGE", null);
            }
        }
    }
}
