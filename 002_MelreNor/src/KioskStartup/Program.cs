using System;
using System.Windows.Forms;
using MelreNor.Forms;

namespace KioskStartup
{
    static class Program
    {
        /// <summary>
        /// Starts the kiosk: settings, globals and the server connection first, as the screens
        /// expect them. The argument "user/admin" (frmManag's restart as administrator) opens the
        /// manager screen; otherwise the secure welcome screen runs, and stays alive hidden.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            KioskApp.LoadSettings();
            KioskApp.LoadGlobals();
            KioskApp.ConnectToLocalSaferServer();
            ShabbatLock.ShabbatChecker.StartMonitor();

            if (args.Length > 0 && args[0].EndsWith("/admin"))
            {
                Application.Run(new frmManag());
                return;
            }
            KioskApp.WelcomeForm = new frmWelcomeScreen(true);
            Application.Run(KioskApp.WelcomeForm);
        }
    }
}
