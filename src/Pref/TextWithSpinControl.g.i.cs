namespace Selnevel.IJ.IJPU.Pref
{
    partial class TextWithSpinControl : global::Windows.UI.Xaml.Controls.UserControl, global::Windows.UI.Xaml.Markup.IComponentConnector
    {
        private global::Windows.UI.Xaml.Controls.Grid spinRootGrid;
        private global::Windows.UI.Xaml.Controls.TextBox valueTextBox;
        private global::Windows.UI.Xaml.Controls.Button plusButton;
        private global::Windows.UI.Xaml.Controls.Button minusButton;
        private bool _contentLoaded;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;

            _contentLoaded = true;
            global::Windows.UI.Xaml.Application.LoadComponent(this, new global::System.Uri("ms-appx:///Pref/TextWithSpinControl.xaml"), global::Windows.UI.Xaml.Controls.Primitives.ComponentResourceLocation.Application);

            spinRootGrid = (global::Windows.UI.Xaml.Controls.Grid)this.FindName("spinRootGrid");
            valueTextBox = (global::Windows.UI.Xaml.Controls.TextBox)this.FindName("valueTextBox");
            plusButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("plusButton");
            minusButton = (global::Windows.UI.Xaml.Controls.Button)this.FindName("minusButton");
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Windows.UI.Xaml.Build.Tasks"," 4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void Connect(int connectionId, object target)
        {
            this._contentLoaded = true;
        }
    }
}
