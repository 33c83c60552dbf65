using System.IO;
using System.Text.RegularExpressions;
using StandIn;
using Windows.UI.Xaml;
using Xunit;

namespace Selnevel.IJ.IJPU.Tests
{
    /// <summary>
    /// The log file, and suspension.
    /// </summary>
    public class LogTests : AppTest
    {
        [Fact]
        public void StartLogsTheVersionAndTheLaunchTimingUpToSuspension()
        {
            this.Install(XK500);
            this.Start();
            WaitForPage("EntranceMenuPage");
            Tiles();

            Host.Suspend();

            string path = Path.Combine(this.LocalFolder, "IJPULog.txt");
            string log = File.ReadAllText(path);
            Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3} \[\d+\] Application started\. \[ Version=1\.2\.3\.0\]", log);
            Assert.Matches(new Regex(@"App\.OnLaunched finished \(\d+ ms\)$", RegexOptions.Multiline), log);
            Assert.Contains("EntranceMenuPage.pageRoot_Loaded() Finished.", log);

            // Suspension closed the log: a later line opens it again, here a new file in place of
            // the one removed.
            File.Delete(path);
            Assert.True(Host.Tap(Find<UIElement>("printerSelectionButton")));
            WaitForPage("PrinterSelectionPage");
            Assert.Contains("IJPUNavigator.NavigateToPrinterSelection()", File.ReadAllText(path));
        }
    }
}
