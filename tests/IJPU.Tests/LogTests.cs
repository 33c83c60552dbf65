using System.IO;
using System.Text.RegularExpressions;
using Selnevel.IJ.IJPU.Log;
using StandIn;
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

            string log = File.ReadAllText(Path.Combine(this.LocalFolder, "IJPULog.txt"));
            Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3} \[\d+\] Application started\. \[ Version=1\.2\.3\.0\]", log);
            Assert.Matches(new Regex(@"App\.OnLaunched finished \(\d+ ms\)$", RegexOptions.Multiline), log);
            Assert.Contains("EntranceMenuPage.pageRoot_Loaded() Finished.", log);
        }

        [Fact]
        public void LogPastItsSizeKeepsOneOlderGeneration()
        {
            this.Start("toast");
            Logger.TheLogger.InitializeLogger("small.txt", 200, 1);

            for (int i = 0; i < 20; i++)
            {
                Logger.TheLogger.WriteLog("line " + i);
            }

            Logger.TheLogger.FinalizeLogger();
            string current = File.ReadAllText(Path.Combine(this.LocalFolder, "small.txt"));
            string older = File.ReadAllText(Path.Combine(this.LocalFolder, "small.1.txt"));
            Assert.Contains("line 19", current);
            Assert.True(current.Length <= 200 && older.Length <= 200);
            Assert.DoesNotContain("line 0", current + older);
            Assert.False(File.Exists(Path.Combine(this.LocalFolder, "small.2.txt")));
        }
    }
}
