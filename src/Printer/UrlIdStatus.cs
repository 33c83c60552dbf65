namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// 簡単インク交換 (EID) の URL の状態
    /// </summary>
    public enum UrlIdStatus
    {
        /// <summary>
        /// EID の URL がない
        /// </summary>
        None,

        /// <summary>
        /// EID の URL がある (プリンターが変更済みを報告した)
        /// </summary>
        Changed,
    }
}
