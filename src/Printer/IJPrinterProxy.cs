using Printers;

namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// インストールされているプリンター (詳細情報を持たない軽いプロキシ)
    /// </summary>
    public sealed class IJPrinterProxy
    {
        /// <summary>
        /// IJPrinterProxy クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="printer">インストールされているプリンター</param>
        internal IJPrinterProxy(InstalledPrinter printer)
        {
            this.DeviceID = printer.DeviceId;
            this.PrinterIconName = printer.QueueName;
        }

        /// <summary>
        /// デバイス ID を取得します。
        /// </summary>
        public string DeviceID { get; }

        /// <summary>
        /// プリンターアイコン名 (キュー名) を取得します。
        /// </summary>
        public string PrinterIconName { get; }
    }
}
