namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// プリンターが対応する IJPU のバージョン
    /// </summary>
    public enum IJPUVersion
    {
        /// <summary>
        /// V1 (アプリ内のインクヘルプを使う)
        /// </summary>
        V1,

        /// <summary>
        /// V2 (Web のページを使う)
        /// </summary>
        V2,
    }
}
