namespace Selnevel.IJ.IJPU.CommonControl
{
    partial class TextButton : global::Windows.UI.Xaml.Controls.UserControl, global::Windows.UI.Xaml.Markup.IComponentConnector
    {
        private global::Windows.UI.Xaml.Controls.UserControl root;
        private global::Windows.UI.Xaml.Controls.Grid mainGrid;
        private global::Windows.UI.Xaml.VisualStateGroup FocusStates;
        private global::Windows.UI.Xaml.VisualState Focused;
        private global::Windows.UI.Xaml.VisualState Unfocused;
        private global::Windows.UI.Xaml.VisualState PointerFocused;
        private global::Windows.UI.Xaml.Shapes.Rectangle FocusVisualWhite;
        private global::Windows.UI.Xaml.Shapes.Rectangle FocusVisualBlack;
        private bool _contentLoaded;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///CommonControl/TextButton.xaml"), global::Windows.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);

            root = (global::Windows.UI.Xaml.Controls.UserControl)this.FindName("root");
            mainGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("mainGrid");
            FocusStates = (global::Windows.UI.Xaml.VisualStateGroup)this.FindName("FocusStates");
            Focused = (global::Windows.UI.Xaml.VisualState)this.FindName("Focused");
            Unfocused = (global::Windows.UI.Xaml.VisualState)this.FindName("Unfocused");
            PointerFocused = (global::Windows.UI.Xaml.VisualState)this.FindName("PointerFocused");
            FocusVisualWhite = (global::Windows.UI.Xaml.Shapes.Rectangle)this.FindName("FocusVisualWhite");
            FocusVisualBlack = (global::Windows.UI.Xaml.Shapes.Rectangle)this.FindName("FocusVisualBlack");
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void Connect(int connectionId, object target)
        {
            this._contentLoaded = true;
        }
    }
}
