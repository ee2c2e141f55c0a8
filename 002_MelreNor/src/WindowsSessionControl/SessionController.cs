/*
 * Wraps Windows calls that turn an account name into its SID string, disconnect the current
 * terminal services session and log off the interactive user, with each static method standing
 * alone.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace WindowsSessionControl
{
    internal class SessionController
    {
        /// <summary>
        /// Zero is the WTS API's handle for the local server.
        /// </summary>
        private static readonly IntPtr WtsCurrentServerHandle = IntPtr.Zero;

        [DllImport("wtsapi32.dll", EntryPoint = "WTSDisconnectSession", SetLastError = true)]
        private static extern bool WTSDisconnectSession(IntPtr hServer, int sessionId, bool wait);

        [DllImport("user32.dll", EntryPoint = "ExitWindowsEx", SetLastError = true)]
        private static extern bool ExitWindowsEx(uint flags, uint reason);

        public static string AccountNameToSid(string accountName)
        {
            try
            {
                var account = new NTAccount(accountName);
                var sid = (SecurityIdentifier)account.Translate(typeof(SecurityIdentifier));
                return sid.Value;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public static void DisconnectCurrentSession()
        {
            // A session id of -1 selects the current session, and wait false returns without
            // waiting for the disconnect; the parameterless Win32Exception reads the error code
            // kept because SetLastError is true.
            if (!WTSDisconnectSession(WtsCurrentServerHandle, -1, false))
                throw new Win32Exception();
        }

        public static bool LogOffCurrentUser()
        {
            // Flags 0 asks for a plain logoff; failure comes back as false rather than as an
            // exception.
            return ExitWindowsEx(0, 0);
        }
    }
}
