using System;
using System.IO;

namespace Selnevel.IJ.IJPU.V1
{
    /// <summary>
    /// V1 プリンタのアプリ内インクヘルプページ (InkHelp/html/&lt;言語&gt;/) を探すヘルパー
    /// </summary>
    internal static class InkHelpHelper
    {
        /// <summary>
        /// 機種名の末尾から除く語
        /// </summary>
        private const string SeriesSuffix = " series";

        /// <summary>
        /// 機種とヘッドのリージョンに対応するインクヘルプページのファイル名を取得する。
        /// ファイル名は「機種名 (末尾の " series" を除き、空白を _ にしたもの)_ヘッドのリージョン.html」
        /// (例: "MP-240 series" とリージョン "1" なら MP-240_1.html)。
        /// </summary>
        /// <param name="modelName">機種名</param>
        /// <param name="headRegion">ヘッドのリージョン</param>
        /// <param name="culture">言語のフォルダー名 (IDS_COM_LANGUAGE の値。例: English)</param>
        /// <returns>ファイル名。ヘッドのリージョンが null か、その言語のページがない場合は空文字列</returns>
        public static string GetInkHelpPageUrl(string modelName, InkHeadRegion headRegion, string culture)
        {
            if (headRegion == null)
            {
                return string.Empty;
            }

            string model = modelName;
            if (model.EndsWith(InkHelpHelper.SeriesSuffix, StringComparison.OrdinalIgnoreCase))
            {
                model = model.Substring(0, model.Length - InkHelpHelper.SeriesSuffix.Length);
            }

            string fileName = model.Trim().Replace(' ', '_') + "_" + headRegion.Value + ".html";
            string path = Path.Combine(AppContext.BaseDirectory, "InkHelp", "html", culture, fileName);
            if (!File.Exists(path))
            {
                return string.Empty;
            }

            return fileName;
        }
    }
}
