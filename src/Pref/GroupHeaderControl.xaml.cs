using Windows.UI.Xaml.Controls;

namespace Selnevel.IJ.IJPU.Pref
{
    /// <summary>
    /// プリファレンスのグループ見出し（DataContext の見出し文字列を表示する）
    /// </summary>
    sealed partial class GroupHeaderControl : UserControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GroupHeaderControl()
        {
            this.InitializeComponent();
        }
    }
}
