using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// A named Windows desktop of the interactive window station: opening (or creating) it,
/// switching the screen to it, and starting programs on it.
/// </summary>
public class Desktop
{
    /// <summary>
    /// The Win32 SW_ values given to a started program's first window.
    /// </summary>
    public enum ShowWindowState : short
    {
        ShowMaximized = 3
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct STARTUPINFO
    {
        public int cb;
        public string lpReserved;
        public string lpDesktop;
        public string lpTitle;
        public int dwX;
        public int dwY;
        public int dwXSize;
        public int dwYSize;
        public int dwXCountChars;
        public int dwYCountChars;
        public int dwFillAttribute;
        public int dwFlags;
        public short wShowWindow;
        public short cbReserved2;
        public IntPtr lpReserved2;
        public IntPtr hStdInput;
        public IntPtr hStdOutput;
        public IntPtr hStdError;
    }

    [StructLayout(LayoutKind.Sequential)]
    private struct PROCESS_INFORMATION
    {
        public IntPtr hProcess;
        public IntPtr hThread;
        public int dwProcessId;
        public int dwThreadId;
    }

    private const uint GENERIC_ALL = 0x10000000;
    private const int STARTF_USESHOWWINDOW = 0x0001;

    [DllImport("user32.dll", EntryPoint = "OpenDesktopW", CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
    private static extern IntPtr OpenDesktopNative(string name, uint flags, bool inherit, uint desiredAccess);

    [DllImport("user32.dll", EntryPoint = "CreateDesktopW", CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
    private static extern IntPtr CreateDesktop(string name, IntPtr device, IntPtr devMode, uint flags, uint desiredAccess, IntPtr securityAttributes);

    [DllImport("user32.dll", EntryPoint = "SwitchDesktop", SetLastError = true)]
    private static extern bool SwitchDesktop(IntPtr hDesktop);

    [DllImport("kernel32.dll", EntryPoint = "CreateProcessW", CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
    private static extern bool CreateProcessNative(string applicationName, StringBuilder commandLine, IntPtr processAttributes, IntPtr threadAttributes, bool inheritHandles, uint creationFlags, IntPtr environment, string currentDirectory, ref STARTUPINFO startupInfo, out PROCESS_INFORMATION processInformation);

    [DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true)]
    private static extern bool CloseHandle(IntPtr handle);

    private readonly string name;

    private readonly IntPtr handle;

    private Desktop(string name, IntPtr handle)
    {
        this.name = name;
        this.handle = handle;
    }

    /// <summary>
    /// The desktop that Windows shows at logon.
    /// </summary>
    public static Desktop Default
    {
        get
        {
            return new Desktop("Default", OpenDesktopNative("Default", 0, false, GENERIC_ALL));
        }
    }

    /// <summary>
    /// Opens the desktop of this name, creating it on first use.
    /// </summary>
    public static Desktop OpenDesktop(string name)
    {
        return new Desktop(name, CreateDesktop(name, IntPtr.Zero, IntPtr.Zero, 0, GENERIC_ALL, IntPtr.Zero));
    }

    /// <summary>
    /// Switches the screen to the desktop of this name.
    /// </summary>
    public static bool Show(string name)
    {
        return OpenDesktop(name).Show();
    }

    public bool Show()
    {
        return SwitchDesktop(handle);
    }

    public Process CreateProcess(string path)
    {
        return Start(path, null, null, 0, 0);
    }

    public Process CreateProcess(string path, string args, string directory, ShowWindowState state)
    {
        return Start(path, args, directory, STARTF_USESHOWWINDOW, (short)state);
    }

    /// <summary>
    /// Starts the program on this desktop; throws Win32Exception when it cannot be started.
    /// </summary>
    private Process Start(string path, string args, string directory, int flags, short showWindow)
    {
        STARTUPINFO startupInfo = new STARTUPINFO();
        startupInfo.cb = Marshal.SizeOf(startupInfo);
        startupInfo.lpDesktop = name;
        startupInfo.dwFlags = flags;
        startupInfo.wShowWindow = showWindow;
        // The program's own path is its first argument, quoted for paths with spaces.
        StringBuilder commandLine = new StringBuilder("\"" + path + "\"" + (string.IsNullOrEmpty(args) ? "" : " " + args));
        PROCESS_INFORMATION processInformation;
        if (!CreateProcessNative(path, commandLine, IntPtr.Zero, IntPtr.Zero, false, 0, IntPtr.Zero, directory, ref startupInfo, out processInformation))
        {
            throw new Win32Exception(Marshal.GetLastWin32Error());
        }
        Process process = Process.GetProcessById(processInformation.dwProcessId);
        CloseHandle(processInformation.hThread);
        CloseHandle(processInformation.hProcess);
        return process;
    }
}
