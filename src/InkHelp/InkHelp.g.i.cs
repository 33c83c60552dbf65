namespace Selnevel.IJ.IJPU.InkHelp
{
    partial class InkHelp : global::Windows.UI.Xaml.Controls.Page, global::Windows.UI.Xaml.Markup.IComponentConnector
    {
        private global::Windows.UI.Xaml.Controls.Page pageRoot;
        private global::Windows.UI.Xaml.Controls.RowDefinition rootRow0;
        private global::Windows.UI.Xaml.Controls.RowDefinition rootRow1;
        private global::Windows.UI.Xaml.Controls.Grid InkHelpMainGrid;
        private global::Windows.UI.Xaml.Controls.WebView htmlView;
        private global::Windows.UI.Xaml.Controls.ColumnDefinition headerColumn0;
        private global::Windows.UI.Xaml.Controls.ColumnDefinition headerColumn1;
        private global::Windows.UI.Xaml.Controls.ColumnDefinition headerColumn2;
        private global::Windows.UI.Xaml.Controls.ColumnDefinition headerColumn3;
        private global::Windows.UI.Xaml.Controls.TextBlock appTitle;
        private global::Windows.UI.Xaml.Controls.TextBlock pageTitle;
        private global::Windows.UI.Xaml.Controls.Button backButton;
        private global::Windows.UI.Xaml.VisualStateGroup ApplicationViewStates;
        private global::Windows.UI.Xaml.VisualState Landscape;
        private global::Windows.UI.Xaml.VisualState Portrait;
        private bool _contentLoaded;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///InkHelp/InkHelp.xaml"), global::Windows.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);

            pageRoot = (global::Windows.UI.Xaml.Controls.Page)this.FindName("pageRoot");
            rootRow0 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("rootRow0");
            rootRow1 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("rootRow1");
            InkHelpMainGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("InkHelpMainGrid");
            htmlView = (global::Windows.UI.Xaml.Controls.WebView)this.FindName("htmlView");
            headerColumn0 = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("headerColumn0");
            headerColumn1 = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("headerColumn1");
            headerColumn2 = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("headerColumn2");
            headerColumn3 = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("headerColumn3");
            appTitle = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("appTitle");
            pageTitle = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("pageTitle");
            backButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("backButton");
            ApplicationViewStates = (global::Windows.UI.Xaml.VisualStateGroup)this.FindName("ApplicationViewStates");
            Landscape = (global::Windows.UI.Xaml.VisualState)this.FindName("Landscape");
            Portrait = (global::Windows.UI.Xaml.VisualState)this.FindName("Portrait");
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void Connect(int connectionId, object target)
        {
            this._contentLoaded = true;
        }
    }
}
