/*
 * Keeps the device ID of the last selected printer in the app's local settings so it survives
 * between runs. The property reads and writes that one settings entry directly on each access,
 * with no cached copy.
 */
using Windows.Storage;

namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// 実行をまたいで保持するアプリケーションの設定 (ローカル設定に保存する)
    /// </summary>
    internal sealed class ApplicationDataConfiguration
    {
        /// <summary>
        /// 前回選択したプリンタを保存するキー
        /// </summary>
        private const string SelectedPrinterKey = "SelectedPrinter";

        /// <summary>
        /// 前回選択したプリンタのデバイス ID。
        /// まだ何も保存されていない場合は null を返す。
        /// </summary>
        public string SelectedPrinter
        {
            get
            {
                // The cast passes through the null that comes back for a key that has never been
                // stored.
                return (string)ApplicationData.Current.LocalSettings.Values[ApplicationDataConfiguration.SelectedPrinterKey];
            }

            set
            {
                ApplicationData.Current.LocalSettings.Values[ApplicationDataConfiguration.SelectedPrinterKey] = value;
            }
        }
    }
}
