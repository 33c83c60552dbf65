using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Selnevel.IJ.IJPU.Notify.Notification
{
    /// <summary>
    /// 印刷ジョブ1件を表示するコントロール（JobData を DataContext に表示し、キャンセルを通知する）
    /// </summary>
    public sealed partial class JobControl : UserControl
    {
        /// <summary>
        /// 表示しているジョブのID
        /// </summary>
        private int jobId;

        /// <summary>
        /// キャンセルボタンが押されたときに、ジョブIDを添えて発生するイベント
        /// </summary>
        public event EventHandler<JobCanceledEventArgs> Canceled;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="jobId">ジョブID</param>
        public JobControl(int jobId)
        {
            this.jobId = jobId;
            this.InitializeComponent();
            this.cancelButton.Content = App.Resources.GetString("IDS_NTF_JOB_CANCEL");
        }

        /// <summary>
        /// キャンセルボタンクリック
        /// </summary>
        /// <param name="sender">送信元</param>
        /// <param name="e">イベントデータ</param>
        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            EventHandler<JobCanceledEventArgs> handler = this.Canceled;
            if (handler != null)
            {
                handler(this, new JobCanceledEventArgs(this.jobId));
            }
        }
    }
}
