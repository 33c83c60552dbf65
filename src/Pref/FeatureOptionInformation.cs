/*
 * Holds one selectable option of a printer feature: its name, display name, image file name and a
 * constraint flag. Only the flag can change after construction, and the feature wrapper rewrites
 * it in place when newer driver state arrives. Compare orders two options by their position in a
 * feature's option list, and ToString gives list controls the display name.
 */
using System;

namespace Selnevel.IJ.IJPU.Pref
{
    /// <summary>
    /// 印刷設定項目の選択肢1つの情報
    /// </summary>
    public sealed class FeatureOptionInformation
    {
        /// <summary>
        /// 選択肢名
        /// </summary>
        private string name;

        /// <summary>
        /// 表示名
        /// </summary>
        private string displayName;

        /// <summary>
        /// 画像ファイル名
        /// </summary>
        private string imageFileName;

        /// <summary>
        /// 制約されているか
        /// </summary>
        private bool constrained;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="name">選択肢名</param>
        /// <param name="displayName">表示名</param>
        /// <param name="imageFileName">画像ファイル名（無い場合は空文字列）</param>
        /// <param name="constrained">読み込み時点でドライバの制約により選べないか</param>
        internal FeatureOptionInformation(string name, string displayName, string imageFileName, bool constrained)
        {
            this.name = name;
            this.displayName = displayName;
            this.imageFileName = imageFileName;
            // Constrained reflects driver state at read time and is the one field that changes
            // later.
            this.constrained = constrained;
        }

        /// <summary>
        /// 選択肢名（例: "Envelope"）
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
        /// ドライバの制約により選べないか（読み込み時点、または UpdateInternalInterfaces 時点の状態）
        /// </summary>
        public bool Constrained
        {
            get
            {
                return this.constrained;
            }

            // The setter is internal, so only code in this assembly can update the flag, such as
            // the feature wrapper's refresh. The instance itself is kept, so controls holding it
            // by reference see the new state.
            internal set
            {
                this.constrained = value;
            }
        }

        /// <summary>
        /// 画像ファイル名
        /// </summary>
        public string ImageFileName
        {
            get
            {
                return this.imageFileName;
            }
        }

        /// <summary>
        /// 2つの選択肢を比較する
        /// </summary>
        /// <param name="information">選択肢の属するフィーチャーの情報</param>
        /// <param name="a">選択肢</param>
        /// <param name="b">選択肢</param>
        /// <returns>同じ選択肢（同じ選択肢名）なら 0。異なる場合はフィーチャーの選択肢の並び順による差</returns>
        public static int Compare(IPrintingParameterInformation information, FeatureOptionInformation a, FeatureOptionInformation b)
        {
            // Both null gives 0 - 0 = 0; only a null gives 0 - 1 = -1; only b null gives 1 - 0 =
            // 1.
            if (a == null || b == null)
            {
                // null は他のどの選択肢よりも前とする
                return (a == null ? 0 : 1) - (b == null ? 0 : 1);
            }

            // Equal names return 0 before any lookup, so two distinct instances for the same
            // option compare equal.
            if (string.CompareOrdinal(a.Name, b.Name) == 0)
            {
                return 0;
            }

            // 異なる選択肢はフィーチャー内の並び順で比較する（見つからない名前は名前順）
            int indexA = -1;
            int indexB = -1;
            // With no feature information both indices stay -1 and the comparison falls back to
            // name order.
            if (information != null)
            {
                FeatureOptionInformation[] options = information.GetFeatureOptions();
                // The loop does not stop early, so if a name occurs more than once its last
                // position wins.
                for (int i = 0; i < options.Length; i++)
                {
                    if (string.CompareOrdinal(options[i].Name, a.Name) == 0)
                    {
                        indexA = i;
                    }

                    if (string.CompareOrdinal(options[i].Name, b.Name) == 0)
                    {
                        indexB = i;
                    }
                }
            }

            // If either name is absent from the feature's options, ordinal name order decides
            // instead of position.
            if (indexA < 0 || indexB < 0)
            {
                return string.CompareOrdinal(a.Name, b.Name);
            }

            // Example: options [Plain, Photo, Envelope], a = Envelope and b = Plain give 2 - 0 =
            // 2, so a sorts after b.
            return indexA - indexB;
        }

        /// <summary>
        /// 表示用文字列（ComboBox は選択肢をこの文字列で表示する）
        /// </summary>
        /// <returns>表示名</returns>
        public override string ToString()
        {
            return this.displayName;
        }
    }
}
