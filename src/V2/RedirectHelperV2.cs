/*
 * Builds redirect-script URLs for V2 printer pages. Each public method passes a function code plus
 * name/value pairs to build, which escapes each value, skips pairs whose value is null and ends
 * with CTV. Null region, head region or tanks become null values, so their parameter is left out
 * entirely rather than sent empty. The manual and remote-UI methods return an empty string instead
 * of a URL when the OS is unsupported or the model name is null or empty.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Selnevel.IJ.IJPU.V2
{
    /// <summary>
    /// V2 プリンタの Web ページのアドレスを作るヘルパー。
    /// ページはすべてリダイレクトスクリプト経由で開く (FNC=機能コード、各値、CTV=1.0)。
    /// </summary>
    internal static class RedirectHelperV2
    {
        /// <summary>
        /// リダイレクトスクリプトのアドレス
        /// </summary>
        private const string RedirectScript = "http://support.example/rd2.cgi";

        /// <summary>
        /// リダイレクトスクリプトのバージョン
        /// </summary>
        private const string ScriptVersion = "1.0";

        /// <summary>
        /// サポートページのアドレスを取得する。
        /// </summary>
        /// <returns>アドレス</returns>
        public static string GetSupportPageURL()
        {
            return RedirectHelperV2.build("IJPU_SUPPORT");
        }

        /// <summary>
        /// インク購入 (EID) ページのアドレスを取得する。
        /// </summary>
        /// <param name="region">プリンタのリージョン</param>
        /// <param name="modelName">機種名</param>
        /// <param name="headRegion">ヘッドのリージョン</param>
        /// <returns>アドレス</returns>
        public static string GetEIDPageUrlSimple(PrinterRegion region, string modelName, InkHeadRegion headRegion)
        {
            // With region "EUR", model "X 1" and a null headRegion, the result is
            // ...rd2.cgi?FNC=IJPU_EID&RGN=EUR&MDL=X%201&CTV=1.0, with no HRG. A null modelName
            // drops MDL the same way.
            return RedirectHelperV2.build(
                "IJPU_EID",
                "RGN", region == null ? null : region.Value,
                "MDL", modelName,
                "HRG", headRegion == null ? null : headRegion.Value);
        }

        /// <summary>
        /// インク購入 (EID) ページのアドレスを、インクの色を付けて取得する。
        /// </summary>
        /// <param name="region">プリンタのリージョン</param>
        /// <param name="modelName">機種名</param>
        /// <param name="tanks">インクタンク</param>
        /// <param name="headRegion">ヘッドのリージョン</param>
        /// <returns>アドレス</returns>
        public static string GetEIDPageUrlDetail(PrinterRegion region, string modelName, InkTank[] tanks, InkHeadRegion headRegion)
        {
            // Null tanks omit INK. An empty array gives an empty string, not null, so the URL
            // still contains "INK=".
            return RedirectHelperV2.build(
                "IJPU_EID_DETAIL",
                "RGN", region == null ? null : region.Value,
                "MDL", modelName,
                "INK", RedirectHelperV2.inkColors(tanks),
                "HRG", headRegion == null ? null : headRegion.Value);
        }

        /// <summary>
        /// インクの型番のページのアドレスを、ヘッドのリージョンから取得する。
        /// </summary>
        /// <param name="modelName">機種名</param>
        /// <param name="printHeadRegion">ヘッドのリージョン</param>
        /// <returns>アドレス</returns>
        public static string GetInkHelpPageUrl(string modelName, InkHeadRegion printHeadRegion)
        {
            // This overload shares the IJPU_INKHELP code with the next one, but it sends HRG where
            // the other sends RGN and INK.
            return RedirectHelperV2.build(
                "IJPU_INKHELP",
                "MDL", modelName,
                "HRG", printHeadRegion == null ? null : printHeadRegion.Value);
        }

        /// <summary>
        /// インクの型番のページのアドレスを、プリンタのリージョンとインクの色から取得する。
        /// </summary>
        /// <param name="modelName">機種名</param>
        /// <param name="region">プリンタのリージョン</param>
        /// <param name="tanks">インクタンク</param>
        /// <returns>アドレス</returns>
        public static string GetInkHelpPageUrl(string modelName, PrinterRegion region, InkTank[] tanks)
        {
            return RedirectHelperV2.build(
                "IJPU_INKHELP",
                "MDL", modelName,
                "RGN", region == null ? null : region.Value,
                "INK", RedirectHelperV2.inkColors(tanks));
        }

        /// <summary>
        /// Web マニュアルのページのアドレスを取得する。
        /// </summary>
        /// <param name="osVersion">OS のバージョン</param>
        /// <param name="modelName">機種名</param>
        /// <returns>アドレス。その OS 向けのマニュアルがない (Windows 8.1 より前) か、機種名が空の場合は空文字列</returns>
        public static string GetSmartPCPortalPageUrl(OSVersion osVersion, string modelName)
        {
            string os;
            // Only these two OS values produce a URL. Any other value returns an empty string
            // before the model name is checked.
            switch (osVersion)
            {
                case OSVersion.Windows81:
                    os = "W81";
                    break;
                case OSVersion.Windows10:
                    os = "W10";
                    break;
                default:
                    return string.Empty;
            }

            // Both early exits return an empty string, so callers must treat an empty string as
            // "no page".
            if (string.IsNullOrEmpty(modelName))
            {
                return string.Empty;
            }

            return RedirectHelperV2.build(
                "IJPU_MANUAL",
                "OSV", os,
                "MDL", modelName);
        }

        /// <summary>
        /// リモート UI のログインヘルプページのアドレスを取得する。
        /// </summary>
        /// <param name="modelName">機種名</param>
        /// <returns>アドレス。機種名が空の場合は空文字列</returns>
        public static string GetRemoteUILoginHelpUrl(string modelName)
        {
            // A null or empty name returns an empty string rather than a URL without MDL.
            if (string.IsNullOrEmpty(modelName))
            {
                return string.Empty;
            }

            return RedirectHelperV2.build(
                "IJPU_RUI_LOGIN",
                "MDL", modelName);
        }

        /// <summary>
        /// エラーの説明ページのアドレスを取得する。
        /// </summary>
        /// <param name="modelName">機種名</param>
        /// <param name="region">プリンタのリージョン</param>
        /// <param name="errorCode">エラーコード</param>
        /// <returns>アドレス</returns>
        public static string GetErrorPageUrl(string modelName, PrinterRegion region, string errorCode)
        {
            // A null errorCode leaves out ERR, just as a null region leaves out RGN.
            return RedirectHelperV2.build(
                "IJPU_ERROR",
                "MDL", modelName,
                "RGN", region == null ? null : region.Value,
                "ERR", errorCode);
        }

        /// <summary>
        /// インクタンクの色の略称を「,」でつなぐ。
        /// </summary>
        /// <param name="tanks">インクタンク</param>
        /// <returns>つないだ略称。タンクが null の場合は null</returns>
        private static string inkColors(InkTank[] tanks)
        {
            if (tanks == null)
            {
                // Returning null, rather than an empty string, makes build drop INK.
                return null;
            }

            List<string> names = new List<string>();
            foreach (InkTank tank in tanks)
            {
                // Names keep the array order. A null tank or a null InkColor throws
                // NullReferenceException.
                names.Add(tank.InkColor.ViewShortName);
            }

            // The comma is escaped later by build: "BK" and "C" join to "BK,C", which becomes
            // INK=BK%2CC.
            return string.Join(",", names);
        }

        /// <summary>
        /// リダイレクトスクリプトのアドレスを作る。値はエスケープし、null の値は省く。
        /// </summary>
        /// <param name="function">機能コード (FNC)</param>
        /// <param name="parameters">パラメータ名と値の組</param>
        /// <returns>アドレス</returns>
        private static string build(string function, params string[] parameters)
        {
            StringBuilder url = new StringBuilder(RedirectHelperV2.RedirectScript);
            // The function code is appended unescaped, unlike the values.
            url.Append("?FNC=").Append(function);
            // The array is read as (name, value) pairs at i and i+1. If the array has an odd
            // length, the last name has no value and is ignored.
            for (int i = 0; i + 1 < parameters.Length; i += 2)
            {
                string value = parameters[i + 1];
                // Skipping here drops the '&', the name and the value together, so no empty
                // parameter is produced.
                if (value == null)
                {
                    continue;
                }

                url.Append('&').Append(parameters[i]).Append('=');
                // Spaces and reserved characters are escaped, so "X 1" becomes "X%201".
                url.Append(Uri.EscapeDataString(value));
            }

            // CTV is always last, after every parameter that was not skipped.
            url.Append("&CTV=").Append(RedirectHelperV2.ScriptVersion);
            return url.ToString();
        }
    }
}
