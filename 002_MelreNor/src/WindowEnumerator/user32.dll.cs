/*
 * Declares a P/Invoke to user32 GetWindow for walking window relations.
 */
namespace WindowEnumerator
{
    using System;
    using System.Runtime.InteropServices;

    internal static partial class NativeMethods
    {
        /// <summary>
        /// SetLastError keeps the error code for Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindow", SetLastError = true)]
        public static extern IntPtr GetWindow(IntPtr hWnd, NativeMethods.WindowRelation uCmd);
    }
}
