/*
 * Reads and sets the Windows taskbar's auto-hide and always-on-top flags through shell app bar
 * messages. Each call finds the taskbar window by class name, fills an APPBARDATA and sends one
 * message, keeping no state between calls.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

public static class TaskBarHelper
{
    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    public static extern IntPtr FindWindow(string strClassName, string strWindowName);
    
    [DllImport("shell32.dll")]
    public static extern uint SHAppBarMessage(uint dwMessage, ref APPBARDATA pData);

    /// <summary>
    /// Values count up from zero in listed order, so GetState is 4 and SetState is 10; reordering
    /// changes the message sent.
    /// </summary>
    public enum AppBarMessages : int
    {
        New,
        Remove,
        QueryPos,
        SetPos,
        GetState,
        GetTaskBarPos,
        Activate,
        GetAutoHideBar,
        SetAutoHideBar,
        WindowPosChanged,
        SetState
    }

    

    public enum AppBarStates { AutoHide = 0x01, AlwaysOnTop = 0x02 }

    public struct APPBARDATA
    {
        public uint cbSize;
        public IntPtr hWnd;
        public uint uCallbackMessage;
        public uint uEdge;
        public System.Drawing.Rectangle rc;
        public Int32 lParam; // message specific
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetTaskbarState(AppBarStates option)
    {
        APPBARDATA msgData = new APPBARDATA();
        msgData.cbSize = (uint)Marshal.SizeOf(msgData);
        msgData.hWnd = FindWindow("Shell_traywnd", null);
        // lParam carries the flag bits, so AutoHide | AlwaysOnTop gives 3.
        msgData.lParam = (int)option;
        SHAppBarMessage((uint)AppBarMessages.SetState, ref msgData);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static AppBarStates GetTaskbarState()
    {
        APPBARDATA msgData = new APPBARDATA();
        msgData.cbSize = (uint)Marshal.SizeOf(msgData);
        msgData.hWnd = FindWindow("Shell_traywnd", null);
        // The message's return value holds the state bits and is cast straight to the enum.
        return (AppBarStates)SHAppBarMessage((uint)AppBarMessages.GetState, ref msgData);
    }
}
