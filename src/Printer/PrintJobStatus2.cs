using System;

namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// 印刷ジョブの状態 (スプーラーの状態 1 つにつき 1 ビット)
    /// </summary>
    [Flags]
    public enum PrintJobStatus2
    {
        /// <summary>
        /// 一時停止中
        /// </summary>
        Paused = 0x1,

        /// <summary>
        /// エラー
        /// </summary>
        Error = 0x2,

        /// <summary>
        /// 削除中
        /// </summary>
        Deleting = 0x4,

        /// <summary>
        /// スプール中
        /// </summary>
        Spooling = 0x8,

        /// <summary>
        /// 印刷中
        /// </summary>
        Printing = 0x10,

        /// <summary>
        /// オフライン
        /// </summary>
        Offline = 0x20,

        /// <summary>
        /// 用紙切れ
        /// </summary>
        PaperOut = 0x40,

        /// <summary>
        /// 印刷済み
        /// </summary>
        Printed = 0x80,

        /// <summary>
        /// 削除済み
        /// </summary>
        Deleted = 0x100,

        /// <summary>
        /// ブロック中
        /// </summary>
        Blocked = 0x200,

        /// <summary>
        /// ユーザーの操作が必要
        /// </summary>
        UserIntervention = 0x400,

        /// <summary>
        /// 再開された
        /// </summary>
        Restarted = 0x800,

        /// <summary>
        /// 完了
        /// </summary>
        Complete = 0x1000,

        /// <summary>
        /// 保持中
        /// </summary>
        Retained = 0x2000,

        /// <summary>
        /// ローカルでレンダリング中
        /// </summary>
        RenderingLocally = 0x4000,

        /// <summary>
        /// 待機中
        /// </summary>
        Queued = 0x8000,

        /// <summary>
        /// デバイスがエラーを報告している
        /// </summary>
        DeviceStatusError = 0x10000,

        /// <summary>
        /// デバイスが情報を報告している
        /// </summary>
        DeviceStatusInformation = 0x20000,
    }
}
