namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// プリンターの販売地域
    /// </summary>
    public sealed class PrinterRegion
    {
        /// <summary>
        /// PrinterRegion クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="value">地域 (例: "EUR")</param>
        public PrinterRegion(string value)
        {
            this.Value = value;
        }

        /// <summary>
        /// 地域の値を取得します。
        /// </summary>
        public string Value { get; }
    }
}
