namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// インクタンク 1 個の情報
    /// </summary>
    public sealed class InkTank
    {
        /// <summary>
        /// InkTank クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="remain">残量 (%)。負の値は不明。</param>
        /// <param name="inkRemainStatus">残量の段階</param>
        /// <param name="inkColor">インクの色</param>
        /// <param name="inkMessageID">タンクのメッセージ ID。なければ空文字。</param>
        /// <param name="inkStatus">タンクの状態</param>
        public InkTank(int remain, InkRemainStatus inkRemainStatus, InkColor inkColor, string inkMessageID, InkStatus inkStatus)
        {
            this.Remain = remain;
            this.InkRemainStatus = inkRemainStatus;
            this.InkColor = inkColor;
            this.InkMessageID = inkMessageID;
            this.InkStatus = inkStatus;
        }

        /// <summary>
        /// 残量 (%) を取得します。負の値は不明を表します。
        /// </summary>
        public int Remain { get; }

        /// <summary>
        /// 残量の段階を取得します。
        /// </summary>
        public InkRemainStatus InkRemainStatus { get; }

        /// <summary>
        /// インクの色を取得します。
        /// </summary>
        public InkColor InkColor { get; }

        /// <summary>
        /// タンクのメッセージ ID を取得します。なければ空文字です。
        /// </summary>
        public string InkMessageID { get; }

        /// <summary>
        /// タンクの状態を取得します。
        /// </summary>
        public InkStatus InkStatus { get; }
    }
}
