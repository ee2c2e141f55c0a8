using System.Runtime.InteropServices;

namespace ScreenLayout
{
    /// <summary>
    /// Sets the desktop's work area, the part of the screen that maximized programs fill, so that
    /// they leave the kiosk's task bar free.
    /// </summary>
    public static class ScreenLayoutInstance
    {
        /// <summary>
        /// Screen coordinates in the order of the native RECT.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct ScreenRect
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        private const uint SPI_SETWORKAREA = 0x002F;
        private const uint SPIF_SENDCHANGE = 0x0002;

        [DllImport("user32.dll", EntryPoint = "SystemParametersInfoW", ExactSpelling = true, SetLastError = true)]
        private static extern bool SystemParametersInfo(uint action, uint param, ref ScreenRect rect, uint winIni);

        /// <summary>
        /// Makes the rectangle the work area and tells the open windows that it changed.
        /// </summary>
        public static bool UpdateAppBar(ScreenRect workArea)
        {
            return SystemParametersInfo(SPI_SETWORKAREA, 0, ref workArea, SPIF_SENDCHANGE);
        }
    }
}
