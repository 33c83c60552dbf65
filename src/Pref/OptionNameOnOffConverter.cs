/*
 * Maps a toggle-switch feature's selected option to on or off by checking its name against a list
 * of off names. A per-feature list is used when one exists, and a shared default list otherwise.
 */
using System;
using System.Collections.Generic;

namespace Selnevel.IJ.IJPU.Pref
{
    /// <summary>
    /// トグルスイッチで表示するフィーチャーの選択肢が「オン」を表すかを判定する
    /// </summary>
    internal static class OptionNameOnOffConverter
    {
        /// <summary>
        /// どのフィーチャーでも「オフ」を表す選択肢名
        /// </summary>
        private static readonly string[] defaultOffOptionNames = new string[] { "Off", "None", "False" };

        /// <summary>
        /// フィーチャーごとに「オフ」を表す選択肢名（ここに無いフィーチャーは defaultOffOptionNames を使う）
        /// </summary>
        private static readonly Dictionary<string, string[]> offOptionNames = new Dictionary<string, string[]>(StringComparer.Ordinal)
        {
            { "DocumentDuplex", new string[] { "OneSided" } },
        };

        /// <summary>
        /// 選択肢が「オン」を表すかを返す
        /// </summary>
        /// <param name="featureName">フィーチャー名</param>
        /// <param name="option">選択肢</param>
        /// <returns>「オン」なら true。「オフ」の選択肢、または null なら false</returns>
        public static bool Convert(string featureName, FeatureOptionInformation option)
        {
            if (option == null)
            {
                return false;
            }

            string[] offNames;
            // A null feature name skips the lookup, since Dictionary.TryGetValue throws on a null
            // key.
            if (featureName == null || offOptionNames.TryGetValue(featureName, out offNames) == false)
            {
                offNames = defaultOffOptionNames;
            }

            // Matching is exact and case-sensitive. The per-feature list replaces the defaults
            // rather than adding to them, so for DocumentDuplex "OneSided" is off but "Off" counts
            // as on.
            return Array.IndexOf(offNames, option.Name) < 0;
        }
    }
}
