using System;
using System.Globalization;
using Windows.System.Profile;

namespace Selnevel.IJ.IJPU
{
    /// <summary>
    /// OS のバージョン
    /// </summary>
    internal enum OSVersion
    {
        /// <summary>
        /// Windows 8 (6.2)
        /// </summary>
        Windows8,

        /// <summary>
        /// Windows 8.1 (6.3)
        /// </summary>
        Windows81,

        /// <summary>
        /// Windows 10 以降 (10.x)
        /// </summary>
        Windows10,
    }

    /// <summary>
    /// プラットフォームの情報を取得するヘルパー
    /// </summary>
    internal static class PlatformInformationWrapper
    {
        /// <summary>
        /// 実行中の OS のバージョンを取得する。
        /// </summary>
        /// <returns>OS のバージョン</returns>
        /// <exception cref="NotSupportedException">対応していない OS のバージョンの場合</exception>
        public static OSVersion GetOSVersion()
        {
            // DeviceFamilyVersion は major.minor.build.revision を 16 ビットずつ詰めた ulong の 10 進文字列
            ulong version = ulong.Parse(AnalyticsInfo.VersionInfo.DeviceFamilyVersion, CultureInfo.InvariantCulture);
            ulong major = (version >> 48) & 0xFFFF;
            ulong minor = (version >> 32) & 0xFFFF;

            if (major >= 10)
            {
                return OSVersion.Windows10;
            }

            if (major == 6 && minor == 3)
            {
                return OSVersion.Windows81;
            }

            if (major == 6 && minor == 2)
            {
                return OSVersion.Windows8;
            }

            throw new NotSupportedException("Unsupported OS version " + major + "." + minor + ".");
        }
    }
}
