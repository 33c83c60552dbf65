namespace Selnevel.IJ.IJPU.StartExperience
{
    partial class PrinterSelectionPage : global::Windows.UI.Xaml.Controls.Page, global::Windows.UI.Xaml.Markup.IComponentConnector
    {
        private global::Windows.UI.Xaml.Controls.Page pageRoot;
        private global::Windows.UI.Xaml.Controls.RowDefinition mainRow0;
        private global::Windows.UI.Xaml.Controls.RowDefinition mainRow1;
        private global::Windows.UI.Xaml.Controls.RowDefinition mainRow2;
        private global::Windows.UI.Xaml.VisualStateGroup backModeStates;
        private global::Windows.UI.Xaml.VisualState BackEnabled;
        private global::Windows.UI.Xaml.VisualState BackDisabled;
        private global::Windows.UI.Xaml.VisualStateGroup orientationStates;
        private global::Windows.UI.Xaml.VisualState Landscape;
        private global::Windows.UI.Xaml.VisualState Portrait;
        private global::Windows.UI.Xaml.Controls.Button backButton;
        private global::Windows.UI.Xaml.Controls.TextBlock appTitle;
        private global::Windows.UI.Xaml.Controls.TextBlock pageTitle;
        private global::Windows.UI.Xaml.Controls.RowDefinition contentRow0;
        private global::Windows.UI.Xaml.Controls.RowDefinition contentRow1;
        private global::Windows.UI.Xaml.Controls.RowDefinition contentRow2;
        private global::Windows.UI.Xaml.Controls.RowDefinition contentRow3;
        private global::Windows.UI.Xaml.Controls.ColumnDefinition contentColumn0;
        private global::Windows.UI.Xaml.Controls.ColumnDefinition contentColumn1;
        private global::Windows.UI.Xaml.Controls.ColumnDefinition contentColumn2;
        private global::Windows.UI.Xaml.Controls.TextBlock printerSelectionText;
        private global::Windows.UI.Xaml.Controls.ComboBox printerSelectionCombobox;
        private global::Windows.UI.Xaml.Controls.Grid defaultNavigation;
        private global::Windows.UI.Xaml.Controls.Button okButton;
        private bool _contentLoaded;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///StartExperience/PrinterSelectionPage.xaml"), global::Windows.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);

            pageRoot = (global::Windows.UI.Xaml.Controls.Page)this.FindName("pageRoot");
            mainRow0 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("mainRow0");
            mainRow1 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("mainRow1");
            mainRow2 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("mainRow2");
            backModeStates = (global::Windows.UI.Xaml.VisualStateGroup)this.FindName("backModeStates");
            BackEnabled = (global::Windows.UI.Xaml.VisualState)this.FindName("BackEnabled");
            BackDisabled = (global::Windows.UI.Xaml.VisualState)this.FindName("BackDisabled");
            orientationStates = (global::Windows.UI.Xaml.VisualStateGroup)this.FindName("orientationStates");
            Landscape = (global::Windows.UI.Xaml.VisualState)this.FindName("Landscape");
            Portrait = (global::Windows.UI.Xaml.VisualState)this.FindName("Portrait");
            backButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("backButton");
            appTitle = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("appTitle");
            pageTitle = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("pageTitle");
            contentRow0 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("contentRow0");
            contentRow1 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("contentRow1");
            contentRow2 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("contentRow2");
            contentRow3 = (global::Windows.UI.Xaml.Controls.RowDefinition)this.FindName("contentRow3");
            contentColumn0 = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("contentColumn0");
            contentColumn1 = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("contentColumn1");
            contentColumn2 = (global::Windows.UI.Xaml.Controls.ColumnDefinition)this.FindName("contentColumn2");
            printerSelectionText = (global::Windows.UI.Xaml.Controls.TextBlock)this.FindName("printerSelectionText");
            printerSelectionCombobox = (global::Windows.UI.Xaml.Controls.ComboBox)this.FindName("printerSelectionCombobox");
            defaultNavigation = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("defaultNavigation");
            okButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("okButton");
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void Connect(int connectionId, object target)
        {
            this._contentLoaded = true;
        }
    }
}
