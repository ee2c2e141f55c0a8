using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Input.KeyMonitoring
{
    /// <summary>
    /// Tells whether a key is in use, in whatever program has the focus.
    /// </summary>
    internal static class KeyActivityChecker
    {
        [DllImport("user32.dll", EntryPoint = "GetAsyncKeyState")]
        private static extern short GetAsyncKeyState(int virtualKey);

        /// <summary>
        /// True while the key is down (high bit) or when it was pressed since the last call (low
        /// bit).
        /// </summary>
        public static bool IsKeyPressed(Keys key)
        {
            return (GetAsyncKeyState((int)key) & 0x8001) != 0;
        }
    }
}
