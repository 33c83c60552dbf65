namespace Selnevel.IJ.IJPU.Notify.Notification
{
    partial class InkbarControl : global::Windows.UI.Xaml.Controls.UserControl, global::Windows.UI.Xaml.Markup.IComponentConnector
    {
        private global::Windows.UI.Xaml.Controls.UserControl InkBarControl;
        private global::Windows.UI.Xaml.Controls.Grid InkBarRootGrid;
        private global::Windows.UI.Xaml.Shapes.Rectangle FocusVisualWhite;
        private global::Windows.UI.Xaml.Shapes.Rectangle FocusVisualBlack;
        private global::Windows.UI.Xaml.Controls.Grid inkBarGrid;
        private global::Windows.UI.Xaml.Shapes.Rectangle inkLevelRectangle;
        private global::Windows.UI.Xaml.Controls.TextBlock inkNameTextBlock;
        private global::Windows.UI.Xaml.Controls.Image errIcon;
        private global::Windows.UI.Xaml.Controls.TextBlock inkErrorFlyoutText;
        private global::Windows.UI.Xaml.Controls.Button inkErrorManualButton;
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
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Notify/Notification/InkbarControl.xaml"), global::Windows.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);

            InkBarControl = (global::Windows.UI.Xaml.Controls.UserControl)this.FindName("InkBarControl");
            InkBarRootGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("InkBarRootGrid");
            FocusVisualWhite = (global::Windows.UI.Xaml.Shapes.Rectangle)this.FindName("FocusVisualWhite");
            FocusVisualBlack = (global::Windows.UI.Xaml.Shapes.Rectangle)this.FindName("FocusVisualBlack");
            inkBarGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("inkBarGrid");
            inkLevelRectangle = (global::Windows.UI.Xaml.Shapes.Rectangle)this.FindName("inkLevelRectangle");
            inkNameTextBlock = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("inkNameTextBlock");
            errIcon = (global::Windows.UI.Xaml.Controls.Image)this.FindName("errIcon");
            inkErrorFlyoutText = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("inkErrorFlyoutText");
            inkErrorManualButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("inkErrorManualButton");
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
