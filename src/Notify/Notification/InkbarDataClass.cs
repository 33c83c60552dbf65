using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace Selnevel.IJ.IJPU.Notify.Notification
{
    /// <summary>
    /// versionButtonのデータクラス
    /// </summary>
    public class VersionButtonData
    {
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public VersionButtonData()
        {

        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="content">Content</param>
        public VersionButtonData(string content)
        {
            // The value is stored as given; null and empty strings are not checked here.
            this.Content = content;
        }

        /// <summary>
        /// Content
        /// </summary>
        public string Content { get; set; }
    }

    /// <summary>
    /// Inkbarのデータクラス
    /// </summary>
    public class InkbarData
    {
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public InkbarData()
            : base()
        {
            // Starts hidden so a tile shows no print button unless a caller sets this to Visible.
            this.InkFlyoutButtonVisibility = Visibility.Collapsed;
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
        /// インク名
        /// </summary>
        public string InkName { get; set; }

        /// <summary>
        /// インクアイコンのパス
        /// </summary>
        public string InkColorSrc { get; set; }

        /// <summary>
        /// インクアイコンのマージン
        /// </summary>
        public Thickness InkColorMargin { get; set; }

        /// <summary>
        /// フライアウトメッセージ
        /// </summary>
        public string InkFlyoutMessage { get; set; }

        /// <summary>
        /// 印刷ボタンの表示
        /// </summary>
        public Visibility InkFlyoutButtonVisibility { get; set; }
    }

        /// <summary>
        /// JobDataのデータクラス
        /// </summary>
        public class JobData
        {
            /// <summary>
            /// デフォルトコンストラクタ
            /// </summary> 
            public JobData()
            {

            }

            /// <summary>
            /// ジョブタイトル
            /// </summary>
            public string JobTitle
            {
                // Plain auto-properties with no change notification; a bound tile shows a new
                // value only when a new JobData is bound.
                get;
                set;
            }

            /// <summary>
            /// ジョブ状態
            /// </summary>
            public string JobStatus
            {
                // Kept as display text rather than an enum, so the tile shows whatever string the
                // caller supplies.
                get;
                set;
            }

            /// <summary>
            /// ジョブページ
            /// </summary>
            public string JobPage
            {
                // A string, so page counts arrive already formatted for display.
                get;
                set;
            }

            /// <summary>
            /// ジョブアイコン
            /// </summary>
            public string JobIcon
            {
                // Holds a path to the icon image, like the other Src properties here.
                get;
                set;
            }
        }
    }
