namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// プリンターのバッテリー情報
    /// </summary>
    public sealed class BatteryInformation
    {
        /// <summary>
        /// BatteryInformation クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="batteryState">バッテリーの状態</param>
        /// <param name="batteryLevel">残量 (%)</param>
        public BatteryInformation(BatteryState batteryState, int batteryLevel)
        {
            this.BatteryState = batteryState;
            this.BatteryLevel = batteryLevel;
        }

        /// <summary>
        /// バッテリーの状態を取得します。バッテリーのないプリンターでは NotUse です。
        /// </summary>
        public BatteryState BatteryState { get; }

        /// <summary>
        /// 残量 (%) を取得します。
        /// </summary>
        public int BatteryLevel { get; }
    }
}
