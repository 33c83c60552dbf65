namespace Selnevel.IJ.IJPU.Notify.Notification
{
    /// <summary>
    /// Read-only carrier for the manual page URL sent with the ink control's ManualButtonClick.
    /// </summary>
    public class ManualButtonEventArgs
    {
        string manualUrl; // url of the manual we need to launch
         public ManualButtonEventArgs(string manualUrl)
        {
            this.manualUrl = manualUrl;
        }

        public string ManualUrl
        {
            get { return manualUrl; }
        }



    }
}
