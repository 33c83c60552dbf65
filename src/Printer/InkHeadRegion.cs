namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// プリントヘッドの識別地域
    /// </summary>
    public sealed class InkHeadRegion
    {
        /// <summary>
        /// InkHeadRegion クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="value">ヘッド識別地域 (例: "2")</param>
        public InkHeadRegion(string value)
        {
            this.Value = value;
        }

        /// <summary>
        /// ヘッド識別地域の値を取得します。
        /// </summary>
        public string Value { get; }
    }
}
