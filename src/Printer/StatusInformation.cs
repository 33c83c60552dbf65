namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// プリンターが報告したステータス
    /// </summary>
    public sealed class StatusInformation
    {
        /// <summary>
        /// StatusInformation クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="messageID">メッセージ ID。プリンターから応答がない場合は空文字。</param>
        /// <param name="isErrorCodeShow">エラーコードを表示するかどうか</param>
        /// <param name="errorCode">エラーコード</param>
        /// <param name="isManualNeeded">マニュアルが必要かどうか</param>
        public StatusInformation(string messageID, bool isErrorCodeShow, string errorCode, bool isManualNeeded)
        {
            this.MessageID = messageID;
            this.IsErrorCodeShow = isErrorCodeShow;
            this.ErrorCode = errorCode;
            this.IsManualNeeded = isManualNeeded;
        }

        /// <summary>
        /// メッセージ ID を取得します。プリンターから応答がない場合は空文字です。
        /// </summary>
        public string MessageID { get; }

        /// <summary>
        /// エラーコードを表示するかどうかを取得します。
        /// </summary>
        public bool IsErrorCodeShow { get; }

        /// <summary>
        /// エラーコードを取得します。
        /// </summary>
        public string ErrorCode { get; }

        /// <summary>
        /// 状態の解決にマニュアルが必要かどうかを取得します。
        /// </summary>
        public bool IsManualNeeded { get; }
    }
}
