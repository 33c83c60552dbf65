namespace Selnevel.IJ.IJPU.CommonControl
{
    partial class SEButton : global::Windows.UI.Xaml.Controls.UserControl, global::Windows.UI.Xaml.Markup.IComponentConnector
    {
        private global::Windows.UI.Xaml.Controls.Grid mainGrid;
        private global::Windows.UI.Xaml.Shapes.Rectangle FocusVisualWhite;
        private global::Windows.UI.Xaml.Shapes.Rectangle FocusVisualBlack;
        private global::Windows.UI.Xaml.Controls.Border border;
        private global::Windows.UI.Xaml.Controls.Grid outlineGrid;
        private global::Windows.UI.Xaml.Controls.RowDefinition rowDefinition0;
        private global::Windows.UI.Xaml.Controls.RowDefinition rowDefinition1;
        private global::Windows.UI.Xaml.Controls.ColumnDefinition columnDefinition0;
        private global::Windows.UI.Xaml.Controls.ColumnDefinition columnDefinition1;
        private global::Windows.UI.Xaml.Controls.Grid imageGrid;
        private global::Windows.UI.Xaml.Controls.Image buttonBGImage;
        private global::Windows.UI.Xaml.Controls.Image buttonBGImage_o;
        private global::Windows.UI.Xaml.Controls.Image iconImage;
        private global::Windows.UI.Xaml.Controls.Grid nameGrid;
        private global::Windows.UI.Xaml.Controls.TextBlock buttonNameTextBlock;
        private global::Windows.UI.Xaml.Controls.Grid flyoutTargetGrid;
        private global::Windows.UI.Xaml.Controls.Flyout descriptionWithTwoButtonsFlyout;
        private global::Windows.UI.Xaml.Controls.Grid flyout2MainGrid;
        private global::Windows.UI.Xaml.Controls.TextBlock descriptionTextBlock;
        private global::Windows.UI.Xaml.Controls.StackPanel flyout2ButtonsStackPanel;
        private global::Windows.UI.Xaml.Controls.Button flyoutButton1;
        private global::Windows.UI.Xaml.Controls.Button flyoutButton2;
        private global::Windows.UI.Xaml.Controls.Flyout openFlyout;
        private global::Windows.UI.Xaml.Controls.Button openButton;
        private global::Windows.UI.Xaml.VisualStateGroup SEButtonOrientationState;
        private global::Windows.UI.Xaml.VisualState Vertical;
        private global::Windows.UI.Xaml.VisualState Horizontal;
        private global::Windows.UI.Xaml.VisualStateGroup SEButtonState;
        private global::Windows.UI.Xaml.VisualState Pushed;
        private global::Windows.UI.Xaml.VisualState Normal;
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
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///CommonControl/SEButton.xaml"), global::Windows.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);

            mainGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("mainGrid");
            FocusVisualWhite = (global::Windows.UI.Xaml.Shapes.Rectangle)this.FindName("FocusVisualWhite");
            FocusVisualBlack = (global::Windows.UI.Xaml.Shapes.Rectangle)this.FindName("FocusVisualBlack");
            border = (global::Windows.UI.Xaml.Controls.Border)this.FindName("border");
            outlineGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("outlineGrid");
            rowDefinition0 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("rowDefinition0");
            rowDefinition1 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("rowDefinition1");
            columnDefinition0 = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("columnDefinition0");
            columnDefinition1 = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("columnDefinition1");
            imageGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("imageGrid");
            buttonBGImage = (global::Windows.UI.Xaml.Controls.Image)this.FindName("buttonBGImage");
            buttonBGImage_o = (global::Windows.UI.Xaml.Controls.Image)this.FindName("buttonBGImage_o");
            iconImage = (global::Windows.UI.Xaml.Controls.Image)this.FindName("iconImage");
            nameGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("nameGrid");
            buttonNameTextBlock = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("buttonNameTextBlock");
            flyoutTargetGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("flyoutTargetGrid");
            descriptionWithTwoButtonsFlyout = (global::Windows.UI.Xaml.Controls.Flyout)this.FindName("descriptionWithTwoButtonsFlyout");
            flyout2MainGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("flyout2MainGrid");
            descriptionTextBlock = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("descriptionTextBlock");
            flyout2ButtonsStackPanel = (global::Windows.UI.Xaml.Controls.StackPanel)this.FindName("flyout2ButtonsStackPanel");
            flyoutButton1 = (global::Windows.UI.Xaml.Controls.Button)this.FindName("flyoutButton1");
            flyoutButton2 = (global::Windows.UI.Xaml.Controls.Button)this.FindName("flyoutButton2");
            openFlyout = (global::Windows.UI.Xaml.Controls.Flyout)this.FindName("openFlyout");
            openButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("openButton");
            SEButtonOrientationState = (global::Windows.UI.Xaml.VisualStateGroup)this.FindName("SEButtonOrientationState");
            Vertical = (global::Windows.UI.Xaml.VisualState)this.FindName("Vertical");
            Horizontal = (global::Windows.UI.Xaml.VisualState)this.FindName("Horizontal");
            SEButtonState = (global::Windows.UI.Xaml.VisualStateGroup)this.FindName("SEButtonState");
            Pushed = (global::Windows.UI.Xaml.VisualState)this.FindName("Pushed");
            Normal = (global::Windows.UI.Xaml.VisualState)this.FindName("Normal");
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
