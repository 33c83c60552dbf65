/*
 * Holds the values shown for one battery entry: an error icon path and its visibility, the level
 * as a Thickness, a flyout message, and the manual button's visibility and text. The constructor
 * only collapses the manual button.
 */
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace Selnevel.IJ.IJPU.Notify.Notification
{
    /// <summary>
    /// バッテリーのデータクラス
    /// </summary>
    public class BatteryData
    {
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public BatteryData()
            : base()
        {
            // Visibility.Visible is the enum's zero value, so ErrorIconVisibility starts as
            // Visible unless it is set. Only the manual button is explicitly hidden by default.
            this.ManualButtonVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// エラーアイコンのパス
        /// </summary>
        public string ErrorIconSrc { get; set; }

        /// <summary>
        /// エラーアイコンの表示
        /// </summary>
        public Visibility ErrorIconVisibility { get; set; }

        /// <summary>
        /// バッテリー残量
        /// </summary>
        public Thickness BatteryLevel { get; set; }

        /// <summary>
        /// フライアウトメッセージ
        /// </summary>
        public string FlyoutMessage { get; set; }

        /// <summary>
        /// マニュアルボタンの表示
        /// </summary>
        public Visibility ManualButtonVisibility { get; set; }

        /// <summary>
        /// マニュアルボタンテキスト
        /// </summary>
        public string ManualButtonContent { get; set; }
    }
}
