using System;
using System.Runtime.InteropServices;

namespace KioskStartup
{
    partial class KioskApp
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct LASTINPUTINFO
        {
            public uint cbSize;
            public uint dwTime;
        }

        [DllImport("user32.dll", EntryPoint = "GetLastInputInfo")]
        private static extern bool GetLastInputInfo(ref LASTINPUTINFO lastInputInfo);

        /// <summary>
        /// True when the mouse or keyboard was used within the auto-logout time
        /// (SecondsToAutoLogout), so a user who has walked away is no longer charged.
        /// </summary>
        public static bool CheckIfMouseOrKeyWasPressedWithinLastMilliSeconds()
        {
            LASTINPUTINFO lastInputInfo = new LASTINPUTINFO();
            lastInputInfo.cbSize = (uint)Marshal.SizeOf(lastInputInfo);
            // Both counts are milliseconds since Windows started, and wrap around together.
            return GetLastInputInfo(ref lastInputInfo) && (uint)Environment.TickCount - lastInputInfo.dwTime < (uint)AppSettings.SecondsToAutoLogout * 1000;
        }
    }
}
