/*
 * Carries the manual page URL that BatteryLevelControl passes to ManualButtonClick subscribers;
 * the URL is fixed at construction and only readable afterwards.
 */
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;

namespace Selnevel.IJ.IJPU.Notify.Notification
{
    public class BatteryManualButtonEventArgs
    {
        string manualUrl; // url of the manual we need to launch
        public BatteryManualButtonEventArgs(string manualUrl)
        {
            this.manualUrl = manualUrl;
        }

        public string ManualUrl
        {
            get { return manualUrl; }
        }
    }

}
