using System;
using System.Runtime.InteropServices;

namespace NativeWindows
{
    internal static partial class NativeWindowMethods
    {
        /// <summary>
        /// Returns IntPtr.Zero when no related window exists; SetLastError enables
        /// Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindow", SetLastError = true)]
        public static extern System.IntPtr GetWindow(System.IntPtr hWnd, NativeWindowMethods.GetWindowCommand command);
    }
}
