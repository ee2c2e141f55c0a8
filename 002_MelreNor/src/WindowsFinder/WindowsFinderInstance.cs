using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace WindowsFinder
{
    /// <summary>
    /// Finds the open Save As and Print dialogs of any program: visible top-level dialog windows
    /// (class #32770) by their title, in English or Hebrew Windows.
    /// </summary>
    public static class WindowsFinderInstance
    {
        /// <summary>
        /// #32770 is the window class Windows gives standard dialog boxes.
        /// </summary>
        private const string DialogClassName = "#32770";

        /// <summary>
        /// Titles match whole and case-sensitively through Array.IndexOf, so any other title is not
        /// found.
        /// </summary>
        private static readonly string[] SaveDialogTitles = { "Save As", "שמירה בשם" };

        private static readonly string[] PrintDialogTitles = { "Print", "הדפסה" };

        private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "EnumWindows")]
        private static extern bool EnumWindows(EnumWindowsProc callback, IntPtr lParam);

        public static List<IntPtr> FindSaveDialogs()
        {
            return FindDialogs(SaveDialogTitles);
        }

        public static List<IntPtr> FindPrintDialogs()
        {
            return FindDialogs(PrintDialogTitles);
        }

        private static List<IntPtr> FindDialogs(string[] titles)
        {
            List<IntPtr> dialogs = new List<IntPtr>();
            EnumWindows(delegate (IntPtr hWnd, IntPtr lParam)
            {
                if (APIv2.IsWindowVisible(hWnd) && APIv2.GetWindowClassName(hWnd) == DialogClassName && Array.IndexOf(titles, APIv2.GetText.GetWindowText(hWnd)) >= 0)
                {
                    dialogs.Add(hWnd);
                }
                // Returning true keeps the enumeration going over every top-level window.
                return true;
            }, IntPtr.Zero);
            return dialogs;
        }
    }
}
