using System;
using Windows.Foundation;
using Windows.System;

namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// Web ブラウザーや関連アプリケーションを起動するヘルパー
    /// </summary>
    internal static class ApplicationLauncher
    {
        /// <summary>
        /// 既定の Web ブラウザーでページを開く。
        /// </summary>
        /// <param name="uri">ページのアドレス</param>
        /// <returns>起動できたかどうかを返す非同期操作</returns>
        public static IAsyncOperation<bool> LaunchWebBrowser(Uri uri)
        {
            return Launcher.LaunchUriAsync(uri);
        }

        /// <summary>
        /// 関連アプリケーションを、その起動アドレス (プロトコル) に引数を付けて起動する。
        /// </summary>
        /// <param name="information">起動するアプリケーションの情報</param>
        /// <param name="arguments">起動アドレスの後ろに付ける引数</param>
        /// <returns>起動できたかどうかを返す非同期操作</returns>
        public static IAsyncOperation<bool> LaunchApplicationAsync(ApplicationLaunchInformation information, string arguments)
        {
            return Launcher.LaunchUriAsync(new Uri(information.LaunchAddress + arguments));
        }
    }
}
