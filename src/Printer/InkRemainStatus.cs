namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// インク残量の段階
    /// </summary>
    public enum InkRemainStatus
    {
        /// <summary>
        /// 多い
        /// </summary>
        High,

        /// <summary>
        /// 中程度
        /// </summary>
        Medium,

        /// <summary>
        /// 少ない
        /// </summary>
        Low,

        /// <summary>
        /// なし
        /// </summary>
        Out,

        /// <summary>
        /// 不明
        /// </summary>
        Unknown,
    }
}
