/*
 * Holds two static threads that are created when the class is first used but never started here,
 * so callers must start them. One logs in to NedarimPlus with the configured code and keeps
 * retrying until the state is Allowed; the other has an empty body.
 */
using System.Threading;
using KioskStartup;
using MelreNor.Properties;

namespace MelreNor
{
    public class Manager
    {
        #region Objects

        public static Thread NedarimMosadLogin;
        public static Thread ChechkLocalServerIsAlive;
        #endregion

        #region Ctor
        
        static Manager()
        {
            NedarimMosadLogin = new Thread(MosadLoginAttempt);
            ChechkLocalServerIsAlive = new Thread(ChechkLocalServerIsAliveThreadThreadAttempt);
        }

        #endregion

        #region Event and delegate

        public delegate void NedarimMosadLoginDel(NedarimPlus.ConnectState state);

        public static event NedarimMosadLoginDel NedarimMosadLoginAttempt;
        #endregion

        #region Threads
        private static void MosadLoginAttempt()
        {
            NedarimPlus.ConnectState state = NedarimPlus.ConnectState.NotAllowed;
            // Each attempt raises NedarimMosadLoginAttempt with its state, so listeners see every
            // failure as well as the final success.
            while (state != NedarimPlus.ConnectState.Allowed)
            {
                state = NedarimPlus.MosadLogin(KioskApp.AppSettings.MosadCode, Properties.Settings.Default.IsTest);
                if (NedarimMosadLoginAttempt != null)
                {
                    NedarimMosadLoginAttempt(state);
                }
                if(state == NedarimPlus.ConnectState.Allowed)
                {
                    break;
                }
                // Waits 20 seconds between failed attempts; the loop has no limit on the number of
                // tries.
                Thread.Sleep(20000);
            }
        }

        private static void ChechkLocalServerIsAliveThreadThreadAttempt()
        {
        }
        #endregion
    }
}
