namespace Selnevel.IJ.IJPU.ApplicationPortal
{
    partial class ApplicationPortalPage : global::Windows.UI.Xaml.Controls.Page, global::Windows.UI.Xaml.Markup.IComponentConnector
    {
        private global::Windows.UI.Xaml.VisualStateGroup applicationPortalViewStates;
        private global::Windows.UI.Xaml.VisualState Landscape;
        private global::Windows.UI.Xaml.VisualState Portrait;
        private global::Windows.UI.Xaml.VisualState Snap;
        private global::Windows.UI.Xaml.Controls.Button backButton;
        private global::Windows.UI.Xaml.Controls.TextBlock appTitle;
        private global::Windows.UI.Xaml.Controls.TextBlock pageTitle;
        private global::Windows.UI.Xaml.Controls.ScrollViewer totalScrollViewer;
        private global::Windows.UI.Xaml.Controls.Grid landscapeGrid;
        private global::Windows.UI.Xaml.Controls.RowDefinition mainRow0;
        private global::Windows.UI.Xaml.Controls.RowDefinition mainRow1;
        private global::Windows.UI.Xaml.Controls.RowDefinition mainRow3;
        private global::Windows.UI.Xaml.Controls.Grid appListGrid;
        private global::Windows.UI.Xaml.Controls.ColumnDefinition appListColumn0;
        private global::Windows.UI.Xaml.Controls.ColumnDefinition appListColumn1;
        private global::Windows.UI.Xaml.Controls.ColumnDefinition appListColumn2;
        private global::Windows.UI.Xaml.Controls.RowDefinition appListRow;
        private global::Windows.UI.Xaml.Controls.ScrollViewer listScrollViewer;
        private global::Windows.UI.Xaml.Controls.StackPanel listStackPanel;
        private global::Windows.UI.Xaml.Controls.Grid leftMarginGrid;
        private global::Windows.UI.Xaml.Controls.ItemsControl appStackPanel;
        private global::Windows.UI.Xaml.Controls.Grid rightMarginGrid;
        private global::Windows.UI.Xaml.Controls.Grid footerGridL;
        private global::Windows.UI.Xaml.Controls.StackPanel footer;
        private global::Selnevel.IJ.IJPU.CommonControl.TextButton versionButton;
        private global::Windows.UI.Xaml.Controls.Flyout versionFlyout;
        private global::Windows.UI.Xaml.Controls.TextBlock versionTextBlock;
        private global::Windows.UI.Xaml.Controls.TextBlock copyrightTextBlock;
        private bool _contentLoaded;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///ApplicationPortal/ApplicationPortalPage.xaml"), global::Windows.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);

            applicationPortalViewStates = (global::Windows.UI.Xaml.VisualStateGroup)this.FindName("applicationPortalViewStates");
            Landscape = (global::Windows.UI.Xaml.VisualState)this.FindName("Landscape");
            Portrait = (global::Windows.UI.Xaml.VisualState)this.FindName("Portrait");
            Snap = (global::Windows.UI.Xaml.VisualState)this.FindName("Snap");
            backButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("backButton");
            appTitle = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("appTitle");
            pageTitle = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("pageTitle");
            totalScrollViewer = (global::Windows.UI.Xaml.Controls.ScrollViewer)this.FindName("totalScrollViewer");
            landscapeGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("landscapeGrid");
            mainRow0 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("mainRow0");
            mainRow1 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("mainRow1");
            mainRow3 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("mainRow3");
            appListGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("appListGrid");
            appListColumn0 = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("appListColumn0");
            appListColumn1 = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("appListColumn1");
            appListColumn2 = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("appListColumn2");
            appListRow = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("appListRow");
            listScrollViewer = (global::Windows.UI.Xaml.Controls.ScrollViewer)this.FindName("listScrollViewer");
            listStackPanel = (global::Windows.UI.Xaml.Controls.StackPanel)this.FindName("listStackPanel");
            leftMarginGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("leftMarginGrid");
            appStackPanel = (global::Windows.UI.Xaml.Controls.ItemsControl)this.FindName("appStackPanel");
            rightMarginGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("rightMarginGrid");
            footerGridL = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("footerGridL");
            footer = (global::Windows.UI.Xaml.Controls.StackPanel)this.FindName("footer");
            versionButton = (global::Selnevel.IJ.IJPU.CommonControl.TextButton)this.FindName("versionButton");
            versionFlyout = (global::Windows.UI.Xaml.Controls.Flyout)this.FindName("versionFlyout");
            versionTextBlock = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("versionTextBlock");
            copyrightTextBlock = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("copyrightTextBlock");
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void Connect(int connectionId, object target)
        {
            this._contentLoaded = true;
        }
    }
}
