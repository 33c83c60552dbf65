/*
 * Constructs the message control by loading its XAML layout, which also resolves the named text
 * block used for display.
 */
using Windows.UI.Xaml.Controls;

namespace Selnevel.IJ.IJPU.Pref
{
    /// <summary>
    /// プリファレンスコントロールの上に表示するメッセージ（DataContext のメッセージ文字列を表示する）
    /// </summary>
    sealed partial class MessageControl : UserControl
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MessageControl()
        {
            this.InitializeComponent();
        }
    }
}
