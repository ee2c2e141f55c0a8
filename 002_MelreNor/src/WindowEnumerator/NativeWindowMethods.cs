/*
 * Declares a P/Invoke binding to the Win32 GetWindow function, for stepping from one window handle
 * to a related one.
 */
using System;
using System.Runtime.InteropServices;

namespace WindowEnumerator
{
    internal static partial class NativeMethods
    {
        /// <summary>
        /// SetLastError lets callers read Marshal.GetLastWin32Error when IntPtr.Zero comes back, to
        /// tell a failure from no related window.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindow", SetLastError = true)]
        public static extern IntPtr GetWindow(IntPtr hWnd, NativeMethods.GetWindowCommand command);
    }
}
