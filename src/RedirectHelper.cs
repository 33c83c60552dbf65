using System;

namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// V1 プリンタの Web ページのアドレスを作るヘルパー (リダイレクトスクリプト経由)
    /// </summary>
    internal static class RedirectHelper
    {
        /// <summary>
        /// V1 プリンタのインクの型番のページのアドレスを、機種コードから取得する。
        /// </summary>
        /// <param name="modelCode">機種コード</param>
        /// <returns>アドレス</returns>
        public static string GetInkHelpPageUrl(string modelCode)
        {
            return "http://support.example/rd2.cgi?FNC=IJPU_INKHELP_V1&MCD=" + Uri.EscapeDataString(modelCode) + "&CTV=1.0";
        }
    }
}
