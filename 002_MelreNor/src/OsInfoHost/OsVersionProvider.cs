using System;

namespace OsInfoHost
{
    /// <summary>
    /// Windows versions in release order.
    /// </summary>
    public enum WindowsVersion
    {
        /// <summary>
        /// First, so it is the default value 0 of an unset field.
        /// </summary>
        Unknown,
        Windows2000,
        WindowsXP,
        WindowsServer2003,
        WindowsVista,
        Windows7,
        Windows8,
        Windows81,
        Windows10
    }

    public static class OsVersionProvider
    {
        /// <summary>
        /// The running Windows version from its major and minor numbers; Unknown on other systems.
        /// </summary>
        public static WindowsVersion GetWindowsVersion()
        {
            OperatingSystem os = Environment.OSVersion;
            if (os.Platform != PlatformID.Win32NT)
            {
                return WindowsVersion.Unknown;
            }
            Version version = os.Version;
            // Windows 11 also reports major 10. A process without a compatibility manifest sees
            // 6.2 on 8.1 and later, so it gets Windows8.
            if (version.Major >= 10)
            {
                return WindowsVersion.Windows10;
            }
            if (version.Major == 6)
            {
                switch (version.Minor)
                {
                    case 0:
                        return WindowsVersion.WindowsVista;
                    case 1:
                        return WindowsVersion.Windows7;
                    case 2:
                        return WindowsVersion.Windows8;
                    // Minor 3 is 8.1, and any higher minor is counted as 8.1 too.
                    default:
                        return WindowsVersion.Windows81;
                }
            }
            if (version.Major == 5)
            {
                switch (version.Minor)
                {
                    case 0:
                        return WindowsVersion.Windows2000;
                    case 1:
                        return WindowsVersion.WindowsXP;
                    default:
                        // Minor 2 and above, which covers XP x64 as well.
                        return WindowsVersion.WindowsServer2003;
                }
            }
            return WindowsVersion.Unknown;
        }
    }
}
