// Stand-in for the Windows Runtime: Windows.System.Profile (the device family and its version, taken from the IJPU_OS_VERSION environment variable).
namespace Windows.System.Profile
{
    /// <summary>
    /// Information about the device the program runs on.
    /// </summary>
    public static class AnalyticsInfo
    {
        /// <summary>
        /// Gets the device family and its version, read again from IJPU_OS_VERSION on each call.
        /// </summary>
        public static AnalyticsVersionInfo VersionInfo
        {
            get { return new AnalyticsVersionInfo(); }
        }
    }

    /// <summary>
    /// A desktop device family of the version IJPU_OS_VERSION gives (major.minor[.build[.revision]],
    /// by default 10.0.19045.0).
    /// </summary>
    public sealed class AnalyticsVersionInfo
    {
        internal AnalyticsVersionInfo()
        {
            string text = global::System.Environment.GetEnvironmentVariable("IJPU_OS_VERSION");
            if (string.IsNullOrEmpty(text))
            {
                text = "10.0.19045.0";
            }

            global::System.Version version = global::System.Version.Parse(text);
            ulong packed = ((ulong)(ushort)version.Major << 48)
                | ((ulong)(ushort)version.Minor << 32)
                | ((ulong)(ushort)global::System.Math.Max(version.Build, 0) << 16)
                | (ulong)(ushort)global::System.Math.Max(version.Revision, 0);

            this.DeviceFamilyVersion = packed.ToString(global::System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gets the version as Windows gives it: the decimal string of a ulong packing major, minor,
        /// build and revision, 16 bits each.
        /// </summary>
        public string DeviceFamilyVersion { get; }
    }
}
