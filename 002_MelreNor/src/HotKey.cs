using System;
using System.Globalization;
using System.Runtime.InteropServices;

/// <summary>
/// The input language of the program the user types into.
/// </summary>
public static class HotKey
{
    public static class CurrentCultureInfo
    {
        [DllImport("user32.dll", EntryPoint = "GetWindowThreadProcessId")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, IntPtr processId);

        [DllImport("user32.dll", EntryPoint = "GetKeyboardLayout")]
        private static extern IntPtr GetKeyboardLayout(uint threadId);

        private static CultureInfo inputLanguage;

        /// <summary>
        /// Reads the keyboard layout of the foreground window's thread now and keeps its language;
        /// returns the language id (the layout's low word).
        /// </summary>
        public static int GetKeyboardLayoutIdAtTime()
        {
            int languageId = GetKeyboardLayout(GetWindowThreadProcessId(APIv2.GetForegroundWindow(), IntPtr.Zero)).ToInt32() & 0xFFFF;
            inputLanguage = new CultureInfo(languageId);
            return languageId;
        }

        /// <summary>
        /// The language read by the last GetKeyboardLayoutIdAtTime, e.g. "HEB" or "ENU".
        /// </summary>
        public static string InputLangThreeLetterWindowsLanguageName
        {
            get
            {
                return inputLanguage.ThreeLetterWindowsLanguageName;
            }
        }
    }
}
