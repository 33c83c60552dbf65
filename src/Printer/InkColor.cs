namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// インクの色
    /// </summary>
    public sealed class InkColor
    {
        /// <summary>
        /// InkColor クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="viewShortName">表示用の短い名前 (例: "BK")</param>
        public InkColor(string viewShortName)
        {
            this.ViewShortName = viewShortName;
        }

        /// <summary>
        /// 表示用の短い名前を取得します。
        /// </summary>
        public string ViewShortName { get; }
    }
}
