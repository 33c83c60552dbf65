namespace Selnevel.IJ.IJPU.StartExperience
{
    partial class EntranceMenuPage : global::Windows.UI.Xaml.Controls.Page, global::Windows.UI.Xaml.Markup.IComponentConnector
    {
        private global::Windows.UI.Xaml.Controls.Page pageRoot;
        private global::Windows.UI.Xaml.Controls.Grid rootGrid;
        private global::Windows.UI.Xaml.Controls.ScrollViewer totalScrollViewer;
        private global::Windows.UI.Xaml.Controls.ProgressRing progressRing;
        private global::Windows.UI.Xaml.Controls.Grid mainGrid;
        private global::Windows.UI.Xaml.Controls.RowDefinition mainRow0;
        private global::Windows.UI.Xaml.Controls.RowDefinition mainRow05;
        private global::Windows.UI.Xaml.Controls.RowDefinition mainRow1;
        private global::Windows.UI.Xaml.Controls.RowDefinition mainRow2;
        private global::Windows.UI.Xaml.Controls.RowDefinition mainRow3;
        private global::Windows.UI.Xaml.Controls.Grid contentGrid;
        private global::Windows.UI.Xaml.Controls.Grid horizontalLineBottom;
        private global::Windows.UI.Xaml.Controls.Grid footerGrid;
        private global::Windows.UI.Xaml.Controls.StackPanel footer;
        private global::Selnevel.IJ.IJPU.CommonControl.TextButton printerSelectionButton;
        private global::Selnevel.IJ.IJPU.CommonControl.TextButton versionButton;
        private global::Windows.UI.Xaml.Controls.Flyout versionFlyout;
        private global::Windows.UI.Xaml.Controls.TextBlock versionTextBlock;
        private global::Windows.UI.Xaml.Controls.TextBlock copyrightTextBlock;
        private global::Windows.UI.Xaml.Controls.ScrollViewer mainScrollViewer;
        private global::Windows.UI.Xaml.Controls.RowDefinition buttonRow0;
        private global::Windows.UI.Xaml.Controls.RowDefinition buttonRow1;
        private global::Windows.UI.Xaml.Controls.RowDefinition buttonRow2;
        private global::Windows.UI.Xaml.Controls.ColumnDefinition buttonColumn0;
        private global::Windows.UI.Xaml.Controls.ColumnDefinition buttonColumn1;
        private global::Windows.UI.Xaml.Controls.ColumnDefinition buttonColumn2;
        private global::Windows.UI.Xaml.Controls.StackPanel mainPanel;
        private global::Windows.UI.Xaml.Controls.TextBlock appTitle;
        private global::Windows.UI.Xaml.Controls.TextBlock pageTitle;
        private global::Windows.UI.Xaml.VisualStateGroup startExperienceViewStates;
        private global::Windows.UI.Xaml.VisualState Landscape;
        private global::Windows.UI.Xaml.VisualState Portrait;
        private global::Windows.UI.Xaml.VisualState Snap;
        private bool _contentLoaded;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///StartExperience/EntranceMenuPage.xaml"), global::Windows.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);

            pageRoot = (global::Windows.UI.Xaml.Controls.Page)this.FindName("pageRoot");
            rootGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("rootGrid");
            totalScrollViewer = (global::Windows.UI.Xaml.Controls.ScrollViewer)this.FindName("totalScrollViewer");
            progressRing = (global::Windows.UI.Xaml.Controls.ProgressRing)this.FindName("progressRing");
            mainGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("mainGrid");
            mainRow0 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("mainRow0");
            mainRow05 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("mainRow05");
            mainRow1 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("mainRow1");
            mainRow2 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("mainRow2");
            mainRow3 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("mainRow3");
            contentGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("contentGrid");
            horizontalLineBottom = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("horizontalLineBottom");
            footerGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("footerGrid");
            footer = (global::Windows.UI.Xaml.Controls.StackPanel)this.FindName("footer");
            printerSelectionButton = (global::Selnevel.IJ.IJPU.CommonControl.TextButton)this.FindName("printerSelectionButton");
            versionButton = (global::Selnevel.IJ.IJPU.CommonControl.TextButton)this.FindName("versionButton");
            versionFlyout = (global::Windows.UI.Xaml.Controls.Flyout)this.FindName("versionFlyout");
            versionTextBlock = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("versionTextBlock");
            copyrightTextBlock = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("copyrightTextBlock");
            mainScrollViewer = (global::Windows.UI.Xaml.Controls.ScrollViewer)this.FindName("mainScrollViewer");
            buttonRow0 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("buttonRow0");
            buttonRow1 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("buttonRow1");
            buttonRow2 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("buttonRow2");
            buttonColumn0 = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("buttonColumn0");
            buttonColumn1 = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("buttonColumn1");
            buttonColumn2 = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("buttonColumn2");
            mainPanel = (global::Windows.UI.Xaml.Controls.StackPanel)this.FindName("mainPanel");
            appTitle = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("appTitle");
            pageTitle = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("pageTitle");
            startExperienceViewStates = (global::Windows.UI.Xaml.VisualStateGroup)this.FindName("startExperienceViewStates");
            Landscape = (global::Windows.UI.Xaml.VisualState)this.FindName("Landscape");
            Portrait = (global::Windows.UI.Xaml.VisualState)this.FindName("Portrait");
            Snap = (global::Windows.UI.Xaml.VisualState)this.FindName("Snap");
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void Connect(int connectionId, object target)
        {
            this._contentLoaded = true;
        }
    }
}
