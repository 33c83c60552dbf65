using StandIn;
using Windows.UI.Xaml.Controls;
using Xunit;

namespace Selnevel.IJ.IJPU.Tests
{
    public class StartTests : AppTest
    {
        [Fact]
        public void LaunchWithOnePrinterOpensItsMenuAndRemembersIt()
        {
            this.Install(XK500);
            this.Start();

            WaitForPage("EntranceMenuPage");
            Host.WaitUntil(() => Find<StackPanel>("mainPanel").Children.Count > 0, "the menu tiles");
            Assert.Equal(XK500, Text("pageTitle"));
            Assert.Equal(Printers.PrinterStore.FindByQueueName(XK500).DeviceId, Host.Invoke(() => new ApplicationDataConfiguration().SelectedPrinter));
        }
    }
}
