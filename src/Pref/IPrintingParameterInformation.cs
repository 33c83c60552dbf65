namespace Selnevel.IJ.IJPU.Pref
{
    /// <summary>
    /// プリンタドライバの印刷設定項目（フィーチャー）1つの情報
    /// </summary>
    /// <remarks>
    /// 取得した時点の内容を保持する。コミット後の新しい内容は UpdateInternalInterfaces で取り込む。
    /// </remarks>
    public interface IPrintingParameterInformation
    {
        /// <summary>
        /// フィーチャー名（例: "PageMediaType"）
        /// </summary>
        string Name { get; }

        /// <summary>
        /// 表示名
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// グループ名（リソースキー）
        /// </summary>
        string GroupName { get; }

        /// <summary>
        /// コントロール種別（"select", "radio", "spinbox", "toggleswitch"）
        /// </summary>
        string ControlTypeString { get; }

        /// <summary>
        /// コントロールを表示すべきか（非表示フィーチャーは false）
        /// </summary>
        bool ShouldShowControl { get; }

        /// <summary>
        /// このフィーチャーの値が選択肢を制約するフィーチャーの名前群
        /// </summary>
        string[] ConflictableFeatures { get; }

        /// <summary>
        /// 現在値を取得する
        /// </summary>
        /// <returns>選択肢を持つフィーチャーは GetFeatureOptions() 内の FeatureOptionInformation、spinbox は数値文字列</returns>
        object GetValue();

        /// <summary>
        /// ドライバの作業中の値を設定する
        /// </summary>
        /// <param name="value">FeatureOptionInformation または値の文字列</param>
        /// <returns>値が変わった場合 true。ドライバが拒否した場合、値が変わらない場合は false</returns>
        bool SetValue(object value);

        /// <summary>
        /// 選択肢をドライバの順で取得する
        /// </summary>
        /// <returns>選択肢（spinbox は空）</returns>
        FeatureOptionInformation[] GetFeatureOptions();

        /// <summary>
        /// 値の付加情報を取得する
        /// </summary>
        /// <param name="name">"MinValue" または "MaxValue"</param>
        /// <returns>値の文字列。無い場合は null</returns>
        object GetValueInformation(string name);

        /// <summary>
        /// 新しい情報から、選択肢の制約状態と現在値を取り込む
        /// </summary>
        /// <param name="information">同じフィーチャーの新しい情報</param>
        void UpdateInternalInterfaces(IPrintingParameterInformation information);
    }
}
