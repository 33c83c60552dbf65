namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// インクタンクの状態
    /// </summary>
    public enum InkStatus
    {
        /// <summary>
        /// 正常
        /// </summary>
        Normal,

        /// <summary>
        /// 残量少
        /// </summary>
        Low,

        /// <summary>
        /// インク切れ
        /// </summary>
        Out,

        /// <summary>
        /// 不明
        /// </summary>
        Unknown,
    }
}
