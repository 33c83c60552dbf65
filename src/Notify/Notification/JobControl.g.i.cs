namespace Selnevel.IJ.IJPU.Notify.Notification
{
    partial class JobControl : global::Windows.UI.Xaml.Controls.UserControl, global::Windows.UI.Xaml.Markup.IComponentConnector
    {
        private global::Windows.UI.Xaml.Controls.Grid jobRootGrid;
        private global::Windows.UI.Xaml.Controls.Image jobIconImage;
        private global::Windows.UI.Xaml.Controls.TextBlock jobTitleTextBlock;
        private global::Windows.UI.Xaml.Controls.TextBlock jobStatusTextBlock;
        private global::Windows.UI.Xaml.Controls.TextBlock jobPageTextBlock;
        private global::Windows.UI.Xaml.Controls.Button cancelButton;
        private bool _contentLoaded;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Notify/Notification/JobControl.xaml"), global::Windows.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);

            jobRootGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("jobRootGrid");
            jobIconImage = (global::Windows.UI.Xaml.Controls.Image)this.FindName("jobIconImage");
            jobTitleTextBlock = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("jobTitleTextBlock");
            jobStatusTextBlock = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("jobStatusTextBlock");
            jobPageTextBlock = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("jobPageTextBlock");
            cancelButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("cancelButton");
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void Connect(int connectionId, object target)
        {
            this._contentLoaded = true;
        }
    }
}
