/*
 * Snapshots one driver feature from a PrintDriverContext. The constructor copies the feature's
 * names, group, control type, hidden flag, current value and spinbox limits, and queries which
 * features it conflicts with. It also builds one FeatureOptionInformation per option, holding that
 * option's constraint state at that moment. The current value is kept as a string and turned back
 * into the matching option instance on read, except for spinboxes. SetValue writes through to the
 * driver session and re-reads the value, while UpdateInternalInterfaces copies constraint flags
 * and the value from a newer snapshot onto the existing option instances.
 */
using System;
using System.Globalization;
using Printers;
using Selnevel.IJ.IJPU.Log;

namespace Selnevel.IJ.IJPU.Pref
{
    /// <summary>
    /// プリンタドライバのセッション（プリンタ拡張コンテキスト）から読んだフィーチャー1つの情報
    /// </summary>
    /// <remarks>
    /// 内容は読んだ時点のもの。SetValue はドライバの作業中の値を変え、成功すればこの情報の現在値も変える。
    /// </remarks>
    internal sealed class PrintingParameterInformation : IPrintingParameterInformation
    {
        /// <summary>
        /// spinbox のコントロール種別
        /// </summary>
        private const string SpinboxControlType = "spinbox";

        /// <summary>
        /// プリンタドライバのセッション
        /// </summary>
        private PrintDriverContext context;

        /// <summary>
        /// フィーチャー名
        /// </summary>
        private string name;

        /// <summary>
        /// 表示名
        /// </summary>
        private string displayName;

        /// <summary>
        /// グループ名（リソースキー）
        /// </summary>
        private string groupName;

        /// <summary>
        /// コントロール種別
        /// </summary>
        private string controlType;

        /// <summary>
        /// 非表示フィーチャーか
        /// </summary>
        private bool hidden;

        /// <summary>
        /// 選択肢（ドライバの順）
        /// </summary>
        private FeatureOptionInformation[] options;

        /// <summary>
        /// 現在値（選択肢名、または spinbox の数値文字列）
        /// </summary>
        private string value;

        /// <summary>
        /// spinbox の最小値
        /// </summary>
        private int? minValue;

        /// <summary>
        /// spinbox の最大値
        /// </summary>
        private int? maxValue;

        /// <summary>
        /// このフィーチャーの値が選択肢を制約するフィーチャーの名前群
        /// </summary>
        private string[] conflictableFeatures;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="context">プリンタドライバのセッション</param>
        /// <param name="feature">セッションから読んだフィーチャー</param>
        public PrintingParameterInformation(PrintDriverContext context, PrintFeature feature)
        {
            this.context = context;
            this.name = feature.Name;
            this.displayName = feature.DisplayName;
            this.groupName = feature.Group;
            this.controlType = feature.ControlType;
            this.hidden = feature.Hidden;
            this.value = feature.Value;
            this.minValue = feature.MinValue;
            this.maxValue = feature.MaxValue;
            // The conflict list is queried once here and never refreshed, unlike the constraint
            // flags and the value.
            this.conflictableFeatures = context.GetConflictableFeatures(feature.Name);

            // 選択肢ごとに、読んだ時点のドライバの制約状態を取得する
            this.options = new FeatureOptionInformation[feature.Options.Length];
            // Options keep the driver's order, which FeatureOptionInformation.Compare relies on
            // when sorting by position.
            for (int i = 0; i < this.options.Length; i++)
            {
                PrintOption option = feature.Options[i];
                // Each option asks the session separately whether it is constrained, so building a
                // feature with n options makes n such queries.
                this.options[i] = new FeatureOptionInformation(
                    option.Name,
                    option.DisplayName,
                    option.Image,
                    context.IsConstrained(feature.Name, option.Name));
            }
        }

        /// <summary>
        /// フィーチャー名
        /// </summary>
        public string Name
        {
            get
            {
                return this.name;
            }
        }

        /// <summary>
        /// 表示名
        /// </summary>
        public string DisplayName
        {
            get
            {
                return this.displayName;
            }
        }

        /// <summary>
        /// グループ名（リソースキー）
        /// </summary>
        public string GroupName
        {
            get
            {
                return this.groupName;
            }
        }

        /// <summary>
        /// コントロール種別
        /// </summary>
        public string ControlTypeString
        {
            get
            {
                return this.controlType;
            }
        }

        /// <summary>
        /// コントロールを表示すべきか
        /// </summary>
        public bool ShouldShowControl
        {
            get
            {
                return this.hidden == false;
            }
        }

        /// <summary>
        /// このフィーチャーの値が選択肢を制約するフィーチャーの名前群
        /// </summary>
        public string[] ConflictableFeatures
        {
            get
            {
                return this.conflictableFeatures;
            }
        }

        /// <summary>
        /// spinbox か
        /// </summary>
        private bool isSpinbox
        {
            get
            {
                // The match is ordinal and case-sensitive. Any other control type string,
                // including one differing only in case, is handled as an option-based feature.
                return string.CompareOrdinal(this.controlType, SpinboxControlType) == 0;
            }
        }

        /// <summary>
        /// 現在値を取得する
        /// </summary>
        /// <returns>選択肢を持つフィーチャーは GetFeatureOptions() 内の同じインスタンス（無ければ null）、spinbox は数値文字列</returns>
        public object GetValue()
        {
            if (this.isSpinbox)
            {
                return this.value;
            }

            // Returns the instance stored in options, so it is reference-equal to the matching
            // element of GetFeatureOptions; a value naming no option gives null.
            return this.findOption(this.value);
        }

        /// <summary>
        /// ドライバの作業中の値を設定する
        /// </summary>
        /// <param name="value">FeatureOptionInformation または値の文字列</param>
        /// <returns>値が変わった場合 true。ドライバが拒否した場合、値が変わらない場合は false</returns>
        public bool SetValue(object value)
        {
            FeatureOptionInformation option = value as FeatureOptionInformation;
            // An option is passed by name only and a string is used as is. Any other type, or
            // null, leaves valueString null, and nothing is sent to the driver.
            string valueString = option != null ? option.Name : value as string;
            if (valueString == null)
            {
                Logger.TheLogger.WriteLog("PrintingParameterInformation.SetValue() feature={0} value is not usable.", this.name);
                return false;
            }

            // ドライバは未知の値、現在と同じ値を拒否する
            if (this.context.SetValue(this.name, valueString) == false)
            {
                // On rejection this.value keeps its previous content, so GetValue still reports
                // the old selection.
                Logger.TheLogger.WriteLog("PrintingParameterInformation.SetValue() feature={0} value={1} not changed.", this.name, valueString);
                return false;
            }

            // ドライバが正規化した値（例: "05" は "5"）を保持する
            this.value = this.context.GetValue(this.name);
            return true;
        }

        /// <summary>
        /// 選択肢をドライバの順で取得する
        /// </summary>
        /// <returns>選択肢（spinbox は空）</returns>
        public FeatureOptionInformation[] GetFeatureOptions()
        {
            // Clone is shallow: callers get their own array but the same option instances.
            // Reference comparisons with GetValue therefore hold, and rearranging the returned
            // array does not affect this object.
            return (FeatureOptionInformation[])this.options.Clone();
        }

        /// <summary>
        /// 値の付加情報を取得する
        /// </summary>
        /// <param name="name">"MinValue" または "MaxValue"</param>
        /// <returns>値の文字列。無い場合は null</returns>
        public object GetValueInformation(string name)
        {
            int? information = null;
            // Names are matched ordinally. Any other name leaves information null and the method
            // returns null, as it also does for a limit the feature lacks.
            if (string.CompareOrdinal(name, "MinValue") == 0)
            {
                information = this.minValue;
            }
            else if (string.CompareOrdinal(name, "MaxValue") == 0)
            {
                information = this.maxValue;
            }

            if (information.HasValue == false)
            {
                return null;
            }

            // Invariant culture keeps the text independent of locale; for example, a maximum of
            // 100 becomes "100" and a minimum of -5 becomes "-5".
            return information.Value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 新しい情報から、選択肢の制約状態と現在値を取り込む
        /// </summary>
        /// <remarks>
        /// 選択肢のインスタンスはそのまま残し、状態だけを更新する（コントロールは参照で比較するため）。
        /// </remarks>
        /// <param name="information">同じフィーチャーの新しい情報</param>
        public void UpdateInternalInterfaces(IPrintingParameterInformation information)
        {
            // Passing this object would only copy its own state onto itself, so the method returns
            // at once.
            if (information == null || information == this)
            {
                return;
            }

            // Information for a different feature is logged and ignored, leaving all state
            // unchanged.
            if (string.CompareOrdinal(information.Name, this.name) != 0)
            {
                Logger.TheLogger.WriteLog("PrintingParameterInformation.UpdateInternalInterfaces() feature={0} got {1}.", this.name, information.Name);
                return;
            }

            // Options found only in the newer information are ignored, and options it lacks keep
            // their old flag; matched instances are updated in place.
            foreach (FeatureOptionInformation newer in information.GetFeatureOptions())
            {
                FeatureOptionInformation option = this.findOption(newer.Name);
                if (option != null)
                {
                    option.Constrained = newer.Constrained;
                }
            }

            // A newer option value is stored by name and a spinbox string is stored directly. A
            // null result keeps the current value; this class returns null when its value names no
            // option.
            object newerValue = information.GetValue();
            FeatureOptionInformation newerOption = newerValue as FeatureOptionInformation;
            if (newerOption != null)
            {
                this.value = newerOption.Name;
            }
            else if (newerValue is string)
            {
                this.value = (string)newerValue;
            }
        }

        /// <summary>
        /// 名前から選択肢を探す
        /// </summary>
        /// <param name="optionName">選択肢名</param>
        /// <returns>選択肢。無い場合は null</returns>
        private FeatureOptionInformation findOption(string optionName)
        {
            // This is a linear ordinal search, and the first option with an equal name wins.
            foreach (FeatureOptionInformation option in this.options)
            {
                if (string.CompareOrdinal(option.Name, optionName) == 0)
                {
                    return option;
                }
            }

            return null;
        }
    }
}
