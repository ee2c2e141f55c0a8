using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace ProcessIcons
{
    /// <summary>
    /// Finds the executable behind a running process, whose icon then stands for it.
    /// </summary>
    public static class ProcessIconsInstance
    {
        private const uint PROCESS_QUERY_LIMITED_INFORMATION = 0x1000;

        [DllImport("kernel32.dll", EntryPoint = "OpenProcess", SetLastError = true)]
        private static extern IntPtr OpenProcess(uint desiredAccess, bool inheritHandle, int processId);

        [DllImport("kernel32.dll", EntryPoint = "QueryFullProcessImageNameW", CharSet = CharSet.Unicode, ExactSpelling = true, SetLastError = true)]
        private static extern bool QueryFullProcessImageName(IntPtr hProcess, int flags, StringBuilder exeName, ref int size);

        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// The full path of the process's executable. It asks only for limited query rights, so it
        /// also reads processes of other users and of the other bitness, where MainModule fails.
        /// </summary>
        public static string GetFullFileName(Process process)
        {
            IntPtr hProcess = OpenProcess(PROCESS_QUERY_LIMITED_INFORMATION, false, process.Id);
            if (hProcess == IntPtr.Zero)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            StringBuilder exeName = new StringBuilder(1024);
            int size = exeName.Capacity;
            bool found = QueryFullProcessImageName(hProcess, 0, exeName, ref size);
            int error = Marshal.GetLastWin32Error();
            CloseHandle(hProcess);
            if (!found)
            {
                throw new Win32Exception(error);
            }
            return exeName.ToString();
        }
    }
}
