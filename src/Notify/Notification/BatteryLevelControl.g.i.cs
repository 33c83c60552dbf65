namespace Selnevel.IJ.IJPU.Notify.Notification
{
    partial class BatteryLevelControl : global::Windows.UI.Xaml.Controls.UserControl, global::Windows.UI.Xaml.Markup.IComponentConnector
    {
        private global::Windows.UI.Xaml.Controls.Grid BatteryLevelRootGrid;
        private global::Windows.UI.Xaml.Shapes.Rectangle FocusVisualWhite;
        private global::Windows.UI.Xaml.Shapes.Rectangle FocusVisualBlack;
        private global::Windows.UI.Xaml.Controls.TextBlock batteryLevelTextBlock;
        private global::Windows.UI.Xaml.Controls.TextBlock batteryStateTextBlock;
        private global::Windows.UI.Xaml.Controls.Image errIcon;
        private global::Windows.UI.Xaml.Controls.TextBlock batteryFlyoutText;
        private global::Windows.UI.Xaml.Controls.Button batteryManualButton;
        private global::Windows.UI.Xaml.VisualStateGroup FocusStates;
        private global::Windows.UI.Xaml.VisualState Focused;
        private global::Windows.UI.Xaml.VisualState Unfocused;
        private global::Windows.UI.Xaml.VisualState PointerFocused;
        private bool _contentLoaded;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Notify/Notification/BatteryLevelControl.xaml"), global::Windows.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);

            BatteryLevelRootGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("BatteryLevelRootGrid");
            FocusVisualWhite = (global::Windows.UI.Xaml.Shapes.Rectangle)this.FindName("FocusVisualWhite");
            FocusVisualBlack = (global::Windows.UI.Xaml.Shapes.Rectangle)this.FindName("FocusVisualBlack");
            batteryLevelTextBlock = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("batteryLevelTextBlock");
            batteryStateTextBlock = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("batteryStateTextBlock");
            errIcon = (global::Windows.UI.Xaml.Controls.Image)this.FindName("errIcon");
            batteryFlyoutText = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("batteryFlyoutText");
            batteryManualButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("batteryManualButton");
            FocusStates = (global::Windows.UI.Xaml.VisualStateGroup)this.FindName("FocusStates");
            Focused = (global::Windows.UI.Xaml.VisualState)this.FindName("Focused");
            Unfocused = (global::Windows.UI.Xaml.VisualState)this.FindName("Unfocused");
            PointerFocused = (global::Windows.UI.Xaml.VisualState)this.FindName("PointerFocused");
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void Connect(int connectionId, object target)
        {
            this._contentLoaded = true;
        }
    }
}
