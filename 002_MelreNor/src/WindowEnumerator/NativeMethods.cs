using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;

namespace WindowEnumerator
{
    /// <summary>
    /// Walks other programs' windows: a process's top-level windows, a window's children, its
    /// text and class, and the items of its menu bar.
    /// </summary>
    internal static partial class NativeMethods
    {
        /// <summary>
        /// The Win32 GW_ values passed to GetWindow.
        /// </summary>
        public enum WindowRelation : uint
        {
            Next = 2,
            Child = 5
        }

        /// <summary>
        /// The Win32 GW_ values passed to GetWindow.
        /// </summary>
        public enum GetWindowCommand : uint
        {
            Owner = 4
        }

        private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        private const int SW_SHOW = 5;

        [DllImport("user32.dll", EntryPoint = "EnumWindows")]
        private static extern bool EnumWindows(EnumWindowsProc callback, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "EnumChildWindows")]
        private static extern bool EnumChildWindows(IntPtr hWndParent, EnumWindowsProc callback, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "GetWindowThreadProcessId")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint processId);

        [DllImport("kernel32.dll", EntryPoint = "GetCurrentThreadId")]
        private static extern uint GetCurrentThreadId();

        [DllImport("user32.dll", EntryPoint = "AttachThreadInput")]
        private static extern bool AttachThreadInput(uint idAttach, uint idAttachTo, bool attach);

        [DllImport("user32.dll", EntryPoint = "BringWindowToTop")]
        private static extern bool BringWindowToTop(IntPtr hWnd);

        [DllImport("user32.dll", EntryPoint = "ShowWindow")]
        public static extern bool ShowWindow(int hWnd, int nCmdShow);

        [DllImport("user32.dll", EntryPoint = "IsIconic")]
        private static extern bool IsIconic(IntPtr hWnd);

        /// <summary>
        /// Brings a window of another program to the front. Windows lets only the thread that owns
        /// the input do that, so this thread shares the foreground thread's input meanwhile.
        /// </summary>
        public static void ForceForegroundWindow(IntPtr hWnd)
        {
            uint foregroundThread = GetWindowThreadProcessId(APIv2.GetForegroundWindow(), out _);
            uint currentThread = GetCurrentThreadId();
            AttachThreadInput(currentThread, foregroundThread, true);
            BringWindowToTop(hWnd);
            ShowWindow(hWnd.ToInt32(), SW_SHOW);
            AttachThreadInput(currentThread, foregroundThread, false);
        }

        /// <summary>
        /// Every descendant window of the parent, children before grandchildren as user32 lists
        /// them.
        /// </summary>
        public static List<IntPtr> EnumChildWindows(IntPtr hWndParent)
        {
            List<IntPtr> windows = new List<IntPtr>();
            EnumChildWindows(hWndParent, delegate (IntPtr hWnd, IntPtr lParam)
            {
                windows.Add(hWnd);
                return true;
            }, IntPtr.Zero);
            return windows;
        }

        /// <summary>
        /// Every descendant window, each window followed by its own children.
        /// </summary>
        public static List<IntPtr> GetAllElements(IntPtr hWnd)
        {
            List<IntPtr> elements = new List<IntPtr>();
            for (IntPtr child = GetWindow(hWnd, WindowRelation.Child); child != IntPtr.Zero; child = GetWindow(child, WindowRelation.Next))
            {
                elements.Add(child);
                elements.AddRange(GetAllElements(child));
            }
            return elements;
        }

        public static string GetWindowText(int hWnd)
        {
            return APIv2.GetText.GetWindowText((IntPtr)hWnd);
        }

        public static string GetWindowClass(int hWnd)
        {
            return APIv2.GetWindowClassName((IntPtr)hWnd);
        }

        public static bool IsMinimized(IntPtr hWnd)
        {
            return IsIconic(hWnd);
        }

        /// <summary>
        /// The first top-level window with this class and title (null matches any); 0 when there is
        /// none.
        /// </summary>
        public static int GetHandle(string className, string windowName)
        {
            return APIv2.FindWindow(className, windowName).ToInt32();
        }

        public static class WindowEnumerator
        {
            /// <summary>
            /// The top-level windows that the process's threads own.
            /// </summary>
            public static List<IntPtr> GetWindows(Process process)
            {
                List<IntPtr> windows = new List<IntPtr>();
                EnumWindows(delegate (IntPtr hWnd, IntPtr lParam)
                {
                    uint processId;
                    GetWindowThreadProcessId(hWnd, out processId);
                    if (processId == process.Id)
                    {
                        windows.Add(hWnd);
                    }
                    return true;
                }, IntPtr.Zero);
                return windows;
            }

            /// <summary>
            /// The process's own top-level windows, leaving out those owned by another of its
            /// windows (dialogs, tool windows).
            /// </summary>
            public static List<IntPtr> EnumProcessWindows(Process process)
            {
                return GetWindows(process).FindAll(hWnd => GetWindow(hWnd, GetWindowCommand.Owner) == IntPtr.Zero);
            }
        }

        public static class WindowText
        {
            public static string GetWindowText(IntPtr hWnd)
            {
                return APIv2.GetText.GetWindowText(hWnd);
            }

            public static string GetWindowTitle(IntPtr hWnd)
            {
                return APIv2.GetText.GetWindowText(hWnd);
            }
        }

        /// <summary>
        /// Walks a window's menu bar as a tree: the bar is the main element, its items are indexed
        /// children, and an item's submenu is the child element below it.
        /// </summary>
        public static class WindowTreeWalker
        {
            public const uint MF_BYPOSITION = 0x0400;
            public const uint MF_REMOVE = 0x1000;

            /// <summary>
            /// The accessibility states (STATE_SYSTEM_INVISIBLE, STATE_SYSTEM_OFFSCREEN) that hide
            /// an item.
            /// </summary>
            public const uint StateInvisible = 0x8000;
            public const uint StateOffscreen = 0x10000;

            private const uint MIIM_STATE = 0x0001;

            [StructLayout(LayoutKind.Sequential)]
            private struct MENUITEMINFO
            {
                public uint cbSize;
                public uint fMask;
                public uint fType;
                public uint fState;
                public uint wID;
                public IntPtr hSubMenu;
                public IntPtr hbmpChecked;
                public IntPtr hbmpUnchecked;
                public IntPtr dwItemData;
                public IntPtr dwTypeData;
                public uint cch;
                public IntPtr hbmpItem;
            }

            [DllImport("user32.dll", EntryPoint = "GetMenu")]
            public static extern IntPtr GetMenu(IntPtr hWnd);

            [DllImport("user32.dll", EntryPoint = "GetMenuItemCount")]
            public static extern int GetMenuItemCount(IntPtr hMenu);

            [DllImport("user32.dll", EntryPoint = "GetSubMenu")]
            public static extern IntPtr GetSubMenu(IntPtr hMenu, int position);

            [DllImport("user32.dll", EntryPoint = "RemoveMenu")]
            public static extern bool RemoveMenu(IntPtr hMenu, uint position, uint flags);

            [DllImport("user32.dll", EntryPoint = "DrawMenuBar")]
            public static extern bool DrawMenuBar(IntPtr hWnd);

            [DllImport("user32.dll", EntryPoint = "GetMenuStringW", CharSet = CharSet.Unicode, ExactSpelling = true)]
            private static extern int GetMenuStringNative(IntPtr hMenu, uint item, StringBuilder text, int maxCount, uint flags);

            [DllImport("user32.dll", EntryPoint = "SetMenuItemInfoW", ExactSpelling = true)]
            private static extern bool SetMenuItemInfo(IntPtr hMenu, uint item, bool byPosition, ref MENUITEMINFO info);

            /// <summary>
            /// The caption of the item at this position, as user32 holds it.
            /// </summary>
            public static StringBuilder GetMenuString(IntPtr hMenu, uint position)
            {
                // The first call returns the caption's length, terminating null excluded.
                int length = GetMenuStringNative(hMenu, position, null, 0, MF_BYPOSITION);
                StringBuilder text = new StringBuilder(length + 1);
                GetMenuStringNative(hMenu, position, text, text.Capacity, MF_BYPOSITION);
                return text;
            }

            /// <summary>
            /// The caption without its "&amp;" accelerator marks.
            /// </summary>
            public static string MenuTextToString(StringBuilder text)
            {
                return text.ToString().Replace("&", "");
            }

            public static IntPtr GetMainElement(IntPtr hWnd)
            {
                return GetMenu(hWnd);
            }

            public static int GetChildCount(IntPtr hMenu)
            {
                return GetMenuItemCount(hMenu);
            }

            public static IntPtr GetChild(IntPtr hMenu, int position)
            {
                return GetSubMenu(hMenu, position);
            }

            public static string GetName(IntPtr hMenu, uint position)
            {
                return MenuTextToString(GetMenuString(hMenu, position));
            }

            /// <summary>
            /// The caption without the shortcut text after a tab, and without surrounding spaces.
            /// </summary>
            public static string NormalizeName(string name)
            {
                return name.Split('\t')[0].Trim();
            }

            public static bool SetState(IntPtr hMenu, uint position, uint state)
            {
                MENUITEMINFO info = new MENUITEMINFO();
                info.cbSize = (uint)Marshal.SizeOf(info);
                info.fMask = MIIM_STATE;
                info.fState = state;
                return SetMenuItemInfo(hMenu, position, true, ref info);
            }

            /// <summary>
            /// Redraws the window's menu bar after its items changed.
            /// </summary>
            public static bool Reset(IntPtr hWnd)
            {
                return DrawMenuBar(hWnd);
            }
        }
    }
}
