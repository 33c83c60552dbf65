namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// メニュー画面に並ぶメイン機能
    /// </summary>
    public enum IJPUMainFunction
    {
        /// <summary>
        /// サポート
        /// </summary>
        Support,

        /// <summary>
        /// プリンター状態
        /// </summary>
        PrinterStatus,

        /// <summary>
        /// アプリケーションポータル
        /// </summary>
        ApplicationPortal,

        /// <summary>
        /// 簡単インク交換
        /// </summary>
        EasyInkDelivery,

        /// <summary>
        /// インクの型番
        /// </summary>
        InkModelNumber,

        /// <summary>
        /// Web マニュアル
        /// </summary>
        WebManual,

        /// <summary>
        /// リモート UI
        /// </summary>
        RemoteUI,

        /// <summary>
        /// マニュアル。Web マニュアルと同じ機能の別名。
        /// </summary>
        Manual = WebManual,
    }
}
