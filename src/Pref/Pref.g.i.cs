namespace Selnevel.IJ.IJPU.Pref
{
    partial class Pref : global::Windows.UI.Xaml.Controls.Page, global::Windows.UI.Xaml.Markup.IComponentConnector
    {
        private global::Windows.UI.Xaml.Controls.Grid rootGrid;
        private global::Windows.UI.Xaml.Controls.StackPanel mainPanel;
        private global::Selnevel.IJ.IJPU.CommonControl.TextButton versionButton;
        private global::Windows.UI.Xaml.Controls.Flyout versionFlyout;
        private global::Windows.UI.Xaml.Controls.TextBlock versionTextBlock;
        private global::Windows.UI.Xaml.Controls.TextBlock copyrightTextBlock;
        private global::Windows.UI.Xaml.Controls.ProgressRing progressRing;
        private bool _contentLoaded;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Pref/Pref.xaml"), global::Windows.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);

            rootGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("rootGrid");
            mainPanel = (global::Windows.UI.Xaml.Controls.StackPanel)this.FindName("mainPanel");
            versionButton = (global::Selnevel.IJ.IJPU.CommonControl.TextButton)this.FindName("versionButton");
            versionFlyout = (global::Windows.UI.Xaml.Controls.Flyout)this.FindName("versionFlyout");
            versionTextBlock = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("versionTextBlock");
            copyrightTextBlock = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("copyrightTextBlock");
            progressRing = (global::Windows.UI.Xaml.Controls.ProgressRing)this.FindName("progressRing");
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void Connect(int connectionId, object target)
        {
            this._contentLoaded = true;
        }
    }
}
