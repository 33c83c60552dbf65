using System.Threading;
using Windows.Foundation;

namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// 非同期操作の状態遷移を待つヘルパー
    /// </summary>
    internal static class AwaitHelper
    {
        /// <summary>
        /// 非同期操作の状態が Started から変わるまで待機する。
        /// Close は実行中の操作に対しては失敗するため、Close の前に呼ぶ。
        /// </summary>
        /// <param name="info">非同期操作</param>
        public static void WaitChangingStatus(this IAsyncInfo info)
        {
            SpinWait wait = new SpinWait();
            while (info.Status == AsyncStatus.Started)
            {
                wait.SpinOnce();
            }
        }
    }
}
