using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// user32/kernel32 calls on other programs' windows: finding, showing, closing, enabling and
/// reading them.
/// </summary>
public static class APIv2
{
    /// <summary>
    /// The Win32 SW_ values passed to ShowWindow.
    /// </summary>
    public enum ShowWindowState
    {
        Hide = 0,
        ShowMinimized = 2,
        ShowMaximized = 3,
        Minimize = 6,
        Restore = 9,
        ShowDefault = 10
    }

    /// <summary>
    /// The Win32 GA_ values passed to GetAncestor.
    /// </summary>
    public enum GetAncestorFlags : uint
    {
        GetRoot = 2
    }

    [StructLayout(LayoutKind.Sequential)]
    private struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }

    [StructLayout(LayoutKind.Sequential)]
    private struct WINDOWPLACEMENT
    {
        public int length;
        public int flags;
        public int showCmd;
        public Point ptMinPosition;
        public Point ptMaxPosition;
        public RECT rcNormalPosition;
    }

    private const uint WM_CLOSE = 0x0010;
    private static readonly IntPtr HWND_TOP = IntPtr.Zero;
    private const uint SWP_NOSIZE = 0x0001;
    private const uint SWP_NOMOVE = 0x0002;
    private const uint SWP_SHOWWINDOW = 0x0040;

    [DllImport("user32.dll", EntryPoint = "FindWindowW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    public static extern IntPtr FindWindow(string className, string windowName);

    [DllImport("user32.dll", EntryPoint = "ShowWindow")]
    private static extern bool ShowWindowNative(IntPtr hWnd, int nCmdShow);

    [DllImport("user32.dll", EntryPoint = "GetWindowPlacement")]
    private static extern bool GetWindowPlacementNative(IntPtr hWnd, ref WINDOWPLACEMENT placement);

    [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
    public static extern bool SetForegroundWindow(IntPtr hWnd);

    [DllImport("user32.dll", EntryPoint = "PostMessageW", ExactSpelling = true)]
    private static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

    [DllImport("user32.dll", EntryPoint = "GetClassNameW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    private static extern int GetClassName(IntPtr hWnd, StringBuilder className, int maxCount);

    [DllImport("user32.dll", EntryPoint = "SendMessage")]
    public static extern int SendMessage(IntPtr hWnd, uint msg, int wParam, int lParam);

    [DllImport("user32.dll", EntryPoint = "IsWindowEnabled")]
    public static extern bool IsWindowEnabled(IntPtr hWnd);

    [DllImport("user32.dll", EntryPoint = "EnableWindow")]
    public static extern bool EnableWindow(IntPtr hWnd, bool enable);

    [DllImport("user32.dll", EntryPoint = "GetWindowRect")]
    private static extern bool GetWindowRectNative(IntPtr hWnd, out RECT rect);

    [DllImport("user32.dll", EntryPoint = "GetAncestor")]
    public static extern IntPtr GetAncestor(IntPtr hWnd, GetAncestorFlags flags);

    [DllImport("user32.dll", EntryPoint = "SetWindowPos")]
    private static extern bool SetWindowPosNative(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint flags);

    [DllImport("user32.dll", EntryPoint = "GetForegroundWindow")]
    public static extern IntPtr GetForegroundWindow();

    [DllImport("user32.dll", EntryPoint = "GetWindowThreadProcessId")]
    private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint processId);

    [DllImport("user32.dll", EntryPoint = "IsWindowVisible")]
    public static extern bool IsWindowVisible(IntPtr hWnd);

    [DllImport("kernel32.dll", EntryPoint = "GetShortPathNameW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    private static extern int GetShortPathNameNative(string longPath, StringBuilder shortPath, int bufferLength);

    public static bool ShowWindow(IntPtr hWnd, ShowWindowState state)
    {
        return ShowWindowNative(hWnd, (int)state);
    }

    /// <summary>
    /// The window's showCmd: 1 normal, 2 minimized, 3 maximized; 0 when it cannot be read.
    /// </summary>
    public static int GetWindowPlacement(IntPtr hWnd)
    {
        WINDOWPLACEMENT placement = new WINDOWPLACEMENT();
        placement.length = Marshal.SizeOf(placement);
        GetWindowPlacementNative(hWnd, ref placement);
        return placement.showCmd;
    }

    /// <summary>
    /// Asks the window to close (WM_CLOSE), as its close box would; user32's own CloseWindow only
    /// minimizes.
    /// </summary>
    public static bool CloseWindow(IntPtr hWnd)
    {
        return PostMessage(hWnd, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
    }

    public static string GetWindowClassName(IntPtr hWnd)
    {
        // Class names are at most 256 characters.
        StringBuilder className = new StringBuilder(257);
        GetClassName(hWnd, className, className.Capacity);
        return className.ToString();
    }

    public static Rectangle GetWindowRect(IntPtr hWnd)
    {
        RECT rect;
        GetWindowRectNative(hWnd, out rect);
        return Rectangle.FromLTRB(rect.Left, rect.Top, rect.Right, rect.Bottom);
    }

    /// <summary>
    /// Brings the window to the top of the Z order and shows it, keeping its place and size.
    /// </summary>
    public static bool SetWindowPos(IntPtr hWnd)
    {
        return SetWindowPosNative(hWnd, HWND_TOP, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_SHOWWINDOW);
    }

    /// <summary>
    /// The process that owns the window's thread.
    /// </summary>
    public static Process GetProcessThreadProcess(IntPtr hWnd)
    {
        uint processId;
        GetWindowThreadProcessId(hWnd, out processId);
        return Process.GetProcessById((int)processId);
    }

    /// <summary>
    /// The 8.3 form of an existing path, for programs that cannot take spaces or long names.
    /// </summary>
    public static string GetShortPathName(string longPath)
    {
        // The first call returns the buffer size needed, terminating null included.
        int length = GetShortPathNameNative(longPath, null, 0);
        StringBuilder shortPath = new StringBuilder(length);
        GetShortPathNameNative(longPath, shortPath, length);
        return shortPath.ToString();
    }

    public static class GetText
    {
        [DllImport("user32.dll", EntryPoint = "GetWindowTextLengthW", ExactSpelling = true)]
        private static extern int GetWindowTextLength(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "GetWindowTextW", CharSet = CharSet.Unicode, ExactSpelling = true)]
        private static extern int GetWindowTextNative(IntPtr hWnd, StringBuilder text, int maxCount);

        public static string GetWindowText(IntPtr hWnd)
        {
            StringBuilder text = new StringBuilder(GetWindowTextLength(hWnd) + 1);
            GetWindowTextNative(hWnd, text, text.Capacity);
            return text.ToString();
        }
    }
}
