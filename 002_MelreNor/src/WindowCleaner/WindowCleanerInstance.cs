using System;
using WindowEnumerator;

namespace WindowCleaner
{
    /// <summary>
    /// Disables the buttons of a print dialog that lead outside the kiosk's printing: printing to a
    /// file, the printer's preferences and properties, and finding another printer.
    /// </summary>
    public static class WindowCleanerInstance
    {
        private const string ButtonClassName = "Button";

        /// <summary>
        /// Captions without their "&amp;" accelerator marks, in English and Hebrew Windows.
        /// </summary>
        private static readonly string[] RestrictedButtons =
        {
            "Print to file", "Preferences", "Properties", "Find Printer...",
            "הדפס לקובץ", "העדפות", "מאפיינים", "חפש מדפסת..."
        };

        public static void DisableRestrictedButtons(IntPtr dialog)
        {
            foreach (IntPtr hWnd in NativeMethods.EnumChildWindows(dialog))
            {
                if (APIv2.GetWindowClassName(hWnd) == ButtonClassName && Array.IndexOf(RestrictedButtons, APIv2.GetText.GetWindowText(hWnd).Replace("&", "")) >= 0)
                {
                    APIv2.EnableWindow(hWnd, false);
                }
            }
        }
    }
}
