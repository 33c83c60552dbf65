using System;

namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// PrinterStatusNotifier のポーリング結果
    /// </summary>
    public sealed class NotificationTimeElapsedEventArgs : EventArgs
    {
        /// <summary>
        /// NotificationTimeElapsedEventArgs クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="status">プリンターのステータス (StatusInformation)</param>
        /// <param name="printer">プリンター (IIJPrinter)。見つからなかった場合は null。</param>
        public NotificationTimeElapsedEventArgs(object status, object printer)
        {
            this.Status = status;
            this.Printer = printer;
        }

        /// <summary>
        /// プリンターのステータス (StatusInformation) を取得します。
        /// </summary>
        public object Status { get; }

        /// <summary>
        /// プリンター (IIJPrinter) を取得します。見つからなかった場合は null です。
        /// </summary>
        public object Printer { get; }
    }
}
