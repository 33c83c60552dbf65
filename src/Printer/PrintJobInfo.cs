namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// 印刷キューのジョブ 1 件
    /// </summary>
    public sealed class PrintJobInfo
    {
        /// <summary>
        /// PrintJobInfo クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="id">ジョブ ID</param>
        /// <param name="name">ドキュメント名</param>
        /// <param name="totalPages">総ページ数</param>
        /// <param name="status">状態</param>
        public PrintJobInfo(int id, string name, int totalPages, PrintJobStatus2 status)
        {
            this.ID = id;
            this.Name = name;
            this.TotalPages = totalPages;
            this.Status = status;
        }

        /// <summary>
        /// ジョブ ID を取得します。
        /// </summary>
        public int ID { get; }

        /// <summary>
        /// ドキュメント名を取得します。
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// 総ページ数を取得します。
        /// </summary>
        public int TotalPages { get; }

        /// <summary>
        /// 状態を取得します。
        /// </summary>
        public PrintJobStatus2 Status { get; }
    }
}
