namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// プリンターステータス画面へ渡すパラメーター
    /// </summary>
    internal sealed class PrinterStatusParameters
    {
        /// <summary>
        /// 空のパラメーター
        /// </summary>
        private static readonly PrinterStatusParameters empty = new PrinterStatusParameters(string.Empty, false, string.Empty);

        /// <summary>
        /// PrinterStatusParameters クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="printerIconName">プリンターアイコン名</param>
        /// <param name="fromToast">起動元がトースト通知であるかどうか</param>
        /// <param name="modelName">モデル名</param>
        public PrinterStatusParameters(string printerIconName, bool fromToast, string modelName)
        {
            this.PrinterIconName = printerIconName;
            this.FromToast = fromToast;
            this.ModelName = modelName;
        }

        /// <summary>
        /// 空のパラメーター (アイコン名・モデル名は空文字、トースト起動ではない) を取得します。
        /// </summary>
        public static PrinterStatusParameters Empty
        {
            get { return PrinterStatusParameters.empty; }
        }

        /// <summary>
        /// プリンターアイコン名を取得します。
        /// </summary>
        public string PrinterIconName { get; }

        /// <summary>
        /// 起動元がトースト通知であるかどうかを取得します。
        /// </summary>
        public bool FromToast { get; }

        /// <summary>
        /// モデル名を取得します。
        /// </summary>
        public string ModelName { get; }
    }
}
