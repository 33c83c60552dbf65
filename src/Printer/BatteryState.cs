namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// バッテリーの状態
    /// </summary>
    public enum BatteryState
    {
        /// <summary>
        /// バッテリーを使っていない (バッテリーなし)
        /// </summary>
        NotUse,

        /// <summary>
        /// 充電中
        /// </summary>
        Charging,

        /// <summary>
        /// 放電中 (バッテリーで動作中)
        /// </summary>
        Discharging,

        /// <summary>
        /// 満充電
        /// </summary>
        Full,

        /// <summary>
        /// 残量少
        /// </summary>
        Low,

        /// <summary>
        /// 残量なし
        /// </summary>
        Empty,
    }
}
