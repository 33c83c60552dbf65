namespace Selnevel.IJ.IJPU.Notify.Notification
{
    partial class NotificationPage : global::Windows.UI.Xaml.Controls.Page, global::Windows.UI.Xaml.Markup.IComponentConnector
    {
        private global::Windows.UI.Xaml.Controls.Page pageRoot;
        private global::Windows.UI.Xaml.Controls.ScrollViewer outerScrollViewer;
        private global::Windows.UI.Xaml.Controls.Grid NotifyGrid;
        private global::Windows.UI.Xaml.Controls.RowDefinition rootRow0;
        private global::Windows.UI.Xaml.Controls.RowDefinition rootRow1;
        private global::Windows.UI.Xaml.Controls.RowDefinition rootRow2;
        private global::Windows.UI.Xaml.VisualStateGroup ApplicationViewStates;
        private global::Windows.UI.Xaml.VisualState Landscape;
        private global::Windows.UI.Xaml.VisualState MinimumLandscape;
        private global::Windows.UI.Xaml.VisualState Portrait;
        private global::Windows.UI.Xaml.VisualState PortraitNoBattery;
        private global::Windows.UI.Xaml.VisualState Snap;
        private global::Windows.UI.Xaml.Controls.ColumnDefinition headerColumn0;
        private global::Windows.UI.Xaml.Controls.ColumnDefinition headerColumn1;
        private global::Windows.UI.Xaml.Controls.ColumnDefinition headerColumn2;
        private global::Windows.UI.Xaml.Controls.ColumnDefinition headerColumn3;
        private global::Windows.UI.Xaml.Controls.Button backButton;
        private global::Windows.UI.Xaml.Controls.TextBlock appTitle;
        private global::Windows.UI.Xaml.Controls.TextBlock pageTitle;
        private global::Windows.UI.Xaml.Controls.Grid NotifyMainGrid;
        private global::Windows.UI.Xaml.Controls.ColumnDefinition mainGridColumn0;
        private global::Windows.UI.Xaml.Controls.ColumnDefinition mainGridColumn1;
        private global::Windows.UI.Xaml.Controls.ColumnDefinition mainGridColumn2;
        private global::Windows.UI.Xaml.Controls.ColumnDefinition mainGridColumn3;
        private global::Windows.UI.Xaml.Controls.ColumnDefinition mainGridColumn4;
        private global::Windows.UI.Xaml.Controls.RowDefinition mainGridRow0;
        private global::Windows.UI.Xaml.Controls.RowDefinition mainGridRow1;
        private global::Windows.UI.Xaml.Controls.RowDefinition mainGridRow2;
        private global::Windows.UI.Xaml.Controls.RowDefinition mainGridRow3;
        private global::Windows.UI.Xaml.Controls.RowDefinition mainGridRow4;
        private global::Windows.UI.Xaml.Controls.Grid messageGrid;
        private global::Windows.UI.Xaml.Controls.RowDefinition messageRow0;
        private global::Windows.UI.Xaml.Controls.RowDefinition messageRow1;
        private global::Windows.UI.Xaml.Controls.RowDefinition messageRow2;
        private global::Windows.UI.Xaml.Controls.RowDefinition messageRow3;
        private global::Windows.UI.Xaml.Controls.TextBlock messageTitleTextBlock;
        private global::Windows.UI.Xaml.Controls.Button messageManualButton;
        private global::Windows.UI.Xaml.Controls.TextBlock messageTextBlock;
        private global::Windows.UI.Xaml.Controls.Grid jobGrid;
        private global::Windows.UI.Xaml.Controls.RowDefinition jobRow0;
        private global::Windows.UI.Xaml.Controls.RowDefinition jobRow1;
        private global::Windows.UI.Xaml.Controls.RowDefinition jobRow2;
        private global::Windows.UI.Xaml.Controls.TextBlock jobTitleTextBlock;
        private global::Windows.UI.Xaml.Controls.TextBlock jobNoItemsTextBlock;
        private global::Windows.UI.Xaml.Controls.ScrollViewer jobScroll;
        private global::Windows.UI.Xaml.Controls.StackPanel jobPanel;
        private global::Windows.UI.Xaml.Controls.Grid inkGrid;
        private global::Windows.UI.Xaml.Controls.RowDefinition inkRow0;
        private global::Windows.UI.Xaml.Controls.RowDefinition inkRow1;
        private global::Windows.UI.Xaml.Controls.RowDefinition inkRow2;
        private global::Windows.UI.Xaml.Controls.RowDefinition inkRow3;
        private global::Windows.UI.Xaml.Controls.TextBlock inkTitleTextBlock;
        private global::Windows.UI.Xaml.Controls.StackPanel inkButtonsPanel;
        private global::Windows.UI.Xaml.Controls.Button inkHelpButton;
        private global::Windows.UI.Xaml.Controls.Button EIDButton;
        private global::Windows.UI.Xaml.Controls.StackPanel inkPanel;
        private global::Selnevel.IJ.IJPU.Notify.Notification.InkbarControl inkBar;
        private global::Windows.UI.Xaml.Controls.TextBlock inkStatusTextBlock;
        private global::Windows.UI.Xaml.Controls.Grid batteryGrid;
        private global::Windows.UI.Xaml.Controls.RowDefinition batRow0;
        private global::Windows.UI.Xaml.Controls.RowDefinition batRow1;
        private global::Windows.UI.Xaml.Controls.RowDefinition batRow2;
        private global::Windows.UI.Xaml.Controls.TextBlock batteryTitleTextBlock;
        private global::Selnevel.IJ.IJPU.Notify.Notification.BatteryLevelControl batteryLevel;
        private global::Windows.UI.Xaml.Controls.Grid NotifyFooter;
        private global::Selnevel.IJ.IJPU.CommonControl.TextButton versionButton;
        private global::Windows.UI.Xaml.Controls.Flyout versionFlyout;
        private global::Windows.UI.Xaml.Controls.TextBlock versionFlyoutText;
        private global::Windows.UI.Xaml.Controls.TextBlock copyrightText;
        private bool _contentLoaded;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Notify/Notification/Notification.xaml"), global::Windows.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);

            pageRoot = (global::Windows.UI.Xaml.Controls.Page)this.FindName("pageRoot");
            outerScrollViewer = (global::Windows.UI.Xaml.Controls.ScrollViewer)this.FindName("outerScrollViewer");
            NotifyGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("NotifyGrid");
            rootRow0 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("rootRow0");
            rootRow1 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("rootRow1");
            rootRow2 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("rootRow2");
            ApplicationViewStates = (global::Windows.UI.Xaml.VisualStateGroup)this.FindName("ApplicationViewStates");
            Landscape = (global::Windows.UI.Xaml.VisualState)this.FindName("Landscape");
            MinimumLandscape = (global::Windows.UI.Xaml.VisualState)this.FindName("MinimumLandscape");
            Portrait = (global::Windows.UI.Xaml.VisualState)this.FindName("Portrait");
            PortraitNoBattery = (global::Windows.UI.Xaml.VisualState)this.FindName("PortraitNoBattery");
            Snap = (global::Windows.UI.Xaml.VisualState)this.FindName("Snap");
            headerColumn0 = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("headerColumn0");
            headerColumn1 = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("headerColumn1");
            headerColumn2 = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("headerColumn2");
            headerColumn3 = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("headerColumn3");
            backButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("backButton");
            appTitle = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("appTitle");
            pageTitle = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("pageTitle");
            NotifyMainGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("NotifyMainGrid");
            mainGridColumn0 = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("mainGridColumn0");
            mainGridColumn1 = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("mainGridColumn1");
            mainGridColumn2 = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("mainGridColumn2");
            mainGridColumn3 = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("mainGridColumn3");
            mainGridColumn4 = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("mainGridColumn4");
            mainGridRow0 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("mainGridRow0");
            mainGridRow1 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("mainGridRow1");
            mainGridRow2 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("mainGridRow2");
            mainGridRow3 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("mainGridRow3");
            mainGridRow4 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("mainGridRow4");
            messageGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("messageGrid");
            messageRow0 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("messageRow0");
            messageRow1 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("messageRow1");
            messageRow2 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("messageRow2");
            messageRow3 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("messageRow3");
            messageTitleTextBlock = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("messageTitleTextBlock");
            messageManualButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("messageManualButton");
            messageTextBlock = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("messageTextBlock");
            jobGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("jobGrid");
            jobRow0 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("jobRow0");
            jobRow1 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("jobRow1");
            jobRow2 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("jobRow2");
            jobTitleTextBlock = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("jobTitleTextBlock");
            jobNoItemsTextBlock = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("jobNoItemsTextBlock");
            jobScroll = (global::Windows.UI.Xaml.Controls.ScrollViewer)this.FindName("jobScroll");
            jobPanel = (global::Windows.UI.Xaml.Controls.StackPanel)this.FindName("jobPanel");
            inkGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("inkGrid");
            inkRow0 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("inkRow0");
            inkRow1 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("inkRow1");
            inkRow2 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("inkRow2");
            inkRow3 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("inkRow3");
            inkTitleTextBlock = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("inkTitleTextBlock");
            inkButtonsPanel = (global::Windows.UI.Xaml.Controls.StackPanel)this.FindName("inkButtonsPanel");
            inkHelpButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("inkHelpButton");
            EIDButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("EIDButton");
            inkPanel = (global::Windows.UI.Xaml.Controls.StackPanel)this.FindName("inkPanel");
            inkBar = (global::Selnevel.IJ.IJPU.Notify.Notification.InkbarControl)this.FindName("inkBar");
            inkStatusTextBlock = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("inkStatusTextBlock");
            batteryGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("batteryGrid");
            batRow0 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("batRow0");
            batRow1 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("batRow1");
            batRow2 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("batRow2");
            batteryTitleTextBlock = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("batteryTitleTextBlock");
            batteryLevel = (global::Selnevel.IJ.IJPU.Notify.Notification.BatteryLevelControl)this.FindName("batteryLevel");
            NotifyFooter = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("NotifyFooter");
            versionButton = (global::Selnevel.IJ.IJPU.CommonControl.TextButton)this.FindName("versionButton");
            versionFlyout = (global::Windows.UI.Xaml.Controls.Flyout)this.FindName("versionFlyout");
            versionFlyoutText = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("versionFlyoutText");
            copyrightText = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("copyrightText");
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void Connect(int connectionId, object target)
        {
            this._contentLoaded = true;
        }
    }
}
