/*
 * Carries the print task settings activation arguments to the preferences page as a single
 * navigation parameter object. The value is set once in the constructor and only read afterwards.
 */
using System;
using Windows.ApplicationModel.Activation;

namespace Selnevel.IJ.IJPU.Pref
{
    /// <summary>
    /// プリファレンス画面へ渡すナビゲーションパラメータ
    /// </summary>
    internal sealed class PrefParameters
    {
        /// <summary>
        /// 印刷タスク設定のアクティベーション情報
        /// </summary>
        private PrintTaskSettingsActivatedEventArgs taskConfiguration;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="taskConfiguration">印刷タスク設定のアクティベーション情報</param>
        public PrefParameters(PrintTaskSettingsActivatedEventArgs taskConfiguration)
        {
            // A null argument is stored as is and returned unchanged by TaskConfiguration.
            this.taskConfiguration = taskConfiguration;
        }

        /// <summary>
        /// 印刷タスク設定のアクティベーション情報（Configuration にプリンタ拡張コンテキストを持つ）
        /// </summary>
        public PrintTaskSettingsActivatedEventArgs TaskConfiguration
        {
            get
            {
                return this.taskConfiguration;
            }
        }
    }
}
