namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// 最後に探したプリンターを覚えておくシングルトン
    /// </summary>
    public sealed class IJPrinterFinder
    {
        /// <summary>
        /// 唯一のインスタンス
        /// </summary>
        private static readonly IJPrinterFinder instance = new IJPrinterFinder();

        /// <summary>
        /// IJPrinterFinder クラスのインスタンスを初期化します。
        /// </summary>
        private IJPrinterFinder()
        {
            this.PrinterIconName = string.Empty;
        }

        /// <summary>
        /// 唯一のインスタンスを取得します。
        /// </summary>
        public static IJPrinterFinder Instance
        {
            get { return IJPrinterFinder.instance; }
        }

        /// <summary>
        /// 最後に探したプリンターのアイコン名 (キュー名) を取得または設定します。
        /// </summary>
        public string PrinterIconName { get; set; }
    }
}
