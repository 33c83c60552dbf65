/*
 * Answers whether a printer model hides ink levels on the status screen, using a JSON device list
 * shipped beside the program. The list is read and parsed only once, on the first
 * IsNonDisplayInkInfo call, through a thread-safe Lazy. Later calls scan the cached array. If
 * loading throws, Lazy rethrows that same exception on every later call.
 */
using System;
using System.IO;
using System.Text.Json;

namespace Selnevel.IJ.IJPU.DB
{
    /// <summary>
    /// プログラムに同梱のデバイス情報 (DB/DeviceInformation.json) を引くクラス
    /// </summary>
    internal static class DeviceInformationFromDB
    {
        /// <summary>
        /// 読み込みのオプション
        /// </summary>
        private static readonly JsonSerializerOptions readOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
        };

        /// <summary>
        /// デバイス情報 (最初に使うときに 1 回だけ読む)
        /// </summary>
        private static readonly Lazy<DeviceInformation[]> devices = new Lazy<DeviceInformation[]>(DeviceInformationFromDB.load);

        /// <summary>
        /// プリンターステータス画面でインク残量を表示しないモデルかどうかを返します。
        /// </summary>
        /// <param name="modelName">モデル名</param>
        /// <returns>表示しないモデルなら true。DB にないモデルは false。</returns>
        public static bool IsNonDisplayInkInfo(string modelName)
        {
            // This is a linear scan in file order, so when model names repeat, the first entry
            // wins.
            foreach (DeviceInformation device in DeviceInformationFromDB.devices.Value)
            {
                // The comparison is ordinal, so case must match exactly, unlike the
                // case-insensitive JSON property names. A null modelName matches only an entry
                // whose ModelName is null.
                if (string.CompareOrdinal(device.ModelName, modelName) == 0)
                {
                    return device.NonDisplayInkInfo;
                }
            }

            // Models missing from the list default to showing ink information.
            return false;
        }

        /// <summary>
        /// プログラムの横の DB/DeviceInformation.json を読みます。
        /// </summary>
        /// <returns>デバイス情報</returns>
        private static DeviceInformation[] load()
        {
            // AppContext.BaseDirectory is the program's own folder, not the current working
            // directory.
            string path = Path.Combine(AppContext.BaseDirectory, "DB", "DeviceInformation.json");
            // A device entry with a missing key keeps its defaults: a null ModelName and a false
            // NonDisplayInkInfo.
            return JsonSerializer.Deserialize<DeviceInformation[]>(File.ReadAllText(path), DeviceInformationFromDB.readOptions);
        }

        /// <summary>
        /// モデル 1 つのデバイス情報
        /// </summary>
        private sealed class DeviceInformation
        {
            /// <summary>
            /// モデル名を取得または設定します。
            /// </summary>
            public string ModelName { get; set; }

            /// <summary>
            /// インク残量を表示しないかどうかを取得または設定します。
            /// </summary>
            public bool NonDisplayInkInfo { get; set; }
        }
    }
}
