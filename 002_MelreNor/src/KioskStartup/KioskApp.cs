/*
 * Holds the kiosk's process-wide static state and the startup and shutdown routines that act on
 * it. LoadSettings replaces AppSettings with what the XML settings file holds, and LoadGlobals
 * then derives values from it. LoadSettings must run first, because a later load would discard the
 * TimeLimit change LoadGlobals makes. EnsureDataFolder writes AppSettings back to disk.
 * ConnectToLocalSaferServer keeps a WCF channel to the local server in static fields, while
 * TryConnectToLocalSaferServer only probes an address. LogoutAndExit tears down in order: user
 * logout, the launched program, other kiosk instances, the channel, an optional mail report, then
 * the message loop.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;

using System.ServiceModel;


using SaferServerReference = MelreNor.LocalSeferServerReference;
using MelreNor.Forms;

using System.Threading;
using System.Diagnostics;
using static TaskBarHelper;
using System.Drawing;

using System.Security.Principal;
using MelreNor;


namespace KioskStartup
{


    partial class KioskApp
    {

        /// <summary>
        /// Null until LoadGlobals reads the file version, and still null if that read failed.
        /// </summary>
        private static string appVersion;

        private static bool isLocked;

        public static string AppVersion()
        {
            return appVersion;
        }

        public static void SetAppVersion(string value)
        {
            appVersion = value;
        }

        public static bool IsLocked()
        {
            return isLocked;
        }

        public static void SetLocked(bool value)
        {
            isLocked = value;
        }

        /// <summary>
        /// Each step runs even if an earlier one found nothing to do. A user is logged out only
        /// when one is marked as logged in, and the flag is cleared so a second call skips it.
        /// </summary>
        public static void LogoutAndExit()
        {
            Logging.FileLogger.LogConsole(DateTime.Now.ToString() + "Exit Program");
            if (CurrentUserClass.IsUserLoggedIn)
            {
                CurrentUserClass.CurrentUser.LogoutUser();
                CurrentUserClass.IsUserLoggedIn = false;
            }
            try
            {
                // The program started from the task bar is ended with the kiosk. Errors from a
                // process that has already gone are swallowed so that logout continues.
                if (ExternalProcess != null && !ExternalProcess.HasExited)
                {
                    ExternalProcess.Kill();
                }
            }
            catch
            {
            }

            // Set before the desktop form is shown and before Application.Exit, so code that
            // checks it during these steps sees the logout in progress.
            IsLoggingOut = true;
            Desktop.Default.Show();
            // Ends every other process that shares this executable's process name, but never this
            // process itself, which leaves through Application.Exit.
            foreach (Process p in Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName))
                if (p.Id != Process.GetCurrentProcess().Id)
                    p.Kill();
            CloseSaferChannel()
;
            // A report is sent only when the address has more than three characters. The thread is
            // a foreground thread, so it can keep the process alive until SendMail returns or
            // fails.
            if (AppSettings.EmailAddress != null && AppSettings.EmailAddress.Length > 3)
                new Thread(delegate ()
                {
                    try
                    {
                        SendMail("Vital to Check - MelreNor server has been stooped", "Vital to Check - Time:" + DateTime.Now.ToString() + "  MosadCode:" + AppSettings.MosadCode, AppSettings.EmailAddress);
                    }
                    catch (Exception ex)
                    {
                        Logging.FileLogger.LogException("Exception in SendMail method", ex);
                    }
                }).Start();
            Application.Exit();
        }

        /// <summary>
        /// Calling this more than once appends the same names again, because the lists are only
        /// added to and never cleared.
        /// </summary>
        public static void LoadGlobals()
        {
            try
            {
                System.Reflection.Assembly exec = System.Reflection.Assembly.GetExecutingAssembly();
                //We will use the following string to display the Name and Version of our Application
                FileVersionInfo vi = FileVersionInfo.GetVersionInfo(exec.Location);
                // Uses the file version resource of the running assembly, read from its path on
                // disk. Any failure is logged and leaves the version null.
                SetAppVersion(vi.FileVersion);
            }
            catch (Exception ex)
            {
                Logging.FileLogger.LogException("Exception in loading assembly product version", ex);
            }

            // A timeout of zero turns the time limit off. Other values leave TimeLimit as loaded.
            if (AppSettings.TimeOut == 0)
                AppSettings.TimeLimit = false;
            
            ProgramNames.Add("Forouzan_Storm*");
            ProgramNames.Add("SSMS-ADMIN-bd139003-bc48-4012-9f97-ad7ea4a1103d*");
            ProgramNames.Add("SSMS.exe");
            ProgramNames.Add("SSMS*");
            ProgramNames.Add("VirtualKeyboardV1.exe");
            ProgramNames.Add("VKB");
            ProgramNames.Add("KioskSafer.exe");
            string output = "";
            try
            {
                // When the registry lookup succeeds, only the file name of the returned path is
                // kept. For example, a path ending in "\\app.exe" adds "app".
                if (registry.TryGetRegisteredApplication("Forouzan_Storm", out output))
                {
                    string name = Path.GetFileNameWithoutExtension(output);
                    
                    Logging.FileLogger.LogTimestamped("geosefr-id" + name);
                    ProgramNames.Add(name);
                }
            }
            catch (Exception ex)
            {
                Logging.FileLogger.LogException("Registry Access Error: ", ex);
            }


            BrowserNames.Add("chrome");
            BrowserNames.Add("IEXPLORE");
            BrowserNames.Add("firefox");
            BrowserNames.Add("chrome");

        }

        /// <summary>
        /// The settings save is outside the try block, so a failure to write the file propagates to
        /// the caller. The settings path is not inside DataFolderPath, so the save does not depend
        /// on the folder being created.
        /// </summary>
        public static void EnsureDataFolder()
        {
            try
            {
                if (!Directory.Exists(DataFolderPath))
                    Directory.CreateDirectory(DataFolderPath);
            }
            catch (Exception ex)
            {
                Logging.FileLogger.LogException("Error in Creating application folder", ex);
            }

            LocalSaferServer.XmlHelper.xmlSave.SaveData(AppSettings, SettingsFilePath);
        }

        /// <summary>
        /// AppSettings is reset to defaults before loading. A missing file or a failed
        /// deserialization therefore leaves default settings rather than the previous ones.
        /// </summary>
        public static void LoadSettings()
        {
            try
            {
                AppSettings = new Settings();
                if (File.Exists(SettingsFilePath))
                {
                    LocalSaferServer.XmlHelper.xmlLoad<Settings> xmlSerializer = new LocalSaferServer.XmlHelper.xmlLoad<Settings>();
                    AppSettings = xmlSerializer.LoadData(SettingsFilePath);
                }
            }
            catch (Exception ex)
            {
                Logging.FileLogger.LogException("Error in Loading Settings from settings.xml", ex);
            }

        }


        /// <summary>
        /// Splits a minute count into hours and minutes, each padded to two digits. For example,
        /// 135 gives "02:15", and 1500 gives "25:00" because the hours do not wrap at a day.
        /// </summary>
        public static string FormatMinutes(int minutes)
        {
            return (minutes / 60).ToString("00") + ":" + (minutes % 60).ToString("00");
        }


        /// <summary>
        /// Sends synchronously and throws on any SMTP failure. LogoutAndExit catches and logs that
        /// failure on its own thread.
        /// </summary>
        public static void SendMail(string subject, string body, string destination)
        {

            // The report goes to the configured address. The sender and the login account are
            // fixed; the account's password comes from the settings.
            var toAddress = new System.Net.Mail.MailAddress(destination, "Kiosk Admin");
            var fromAddress = new System.Net.Mail.MailAddress("kiosk.reports@mail.example", "Kiosk Reports");

            // With EnableSsl on port 587, SmtpClient upgrades the plain connection through
            // STARTTLS before it authenticates.
            using var smtp = new System.Net.Mail.SmtpClient
            {
                Host = "smtp.gmail.com",
                Port = 587,
                EnableSsl = true,
                DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network,
                UseDefaultCredentials = false,
                Credentials = new System.Net.NetworkCredential(fromAddress.Address, AppSettings.EmailPassword)
            };
            using (var message = new System.Net.Mail.MailMessage(fromAddress, toAddress)
            {
                Subject = subject,
                Body = body
            })
            {
                smtp.Send(message);
            }
        }




        public static List<String> BlockedNames = new List<String> { "spoolsv", "lsass" };

        private class TaxRateEntry
        {
            /// <summary>
            /// When serialized with XmlSerializer, this property maps to an element named TaxRate.
            /// </summary>
            [XmlElement(ElementName = "TaxRate")]
            public string TaxRate { get; set; }
            
        }



        #region as

        /// <summary>
        /// One shared exit form, reused while it is alive and not disposed.
        /// </summary>
        static frmExitProgram exitForm;



        #endregion

        /// <summary>
        /// Checks the current process token. Under UAC an unelevated process of an administrator
        /// returns false, and any exception also yields false.
        /// </summary>
        public static bool IsAdministrator()
        {
            try
            {
                WindowsIdentity identity = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(identity);
                return principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// A form that is closed after Show is disposed, so it is recreated here. A form that is
        /// already visible is left alone instead of being shown again.
        /// </summary>
        public static void OpenExitForm(IWin32Window owner)
        {
            if (exitForm == null || exitForm.IsDisposed)
            {
                exitForm = new frmExitProgram();
            }
            if (exitForm.Visible == false)
            {
                try
                {
                    exitForm.Show(owner);
                }
                catch (Exception ex)
                {
                    Logging.FileLogger.LogException("Cannot Close Threads with open form visible=false, and owner=null", ex);

                }
            }
        }


        #region

        public static bool IsReady = false;

        public static List<String> PendingMessages = new List<String>();

        public static List<int> ProcessIds = new List<int>();

        public static KioskSafer.print.frmPrintWithoutPause PrintForm;

        /// <summary>
        /// Set once, when the class's static fields are first initialized.
        /// </summary>
        public static DateTime StartTime = DateTime.Now;

        public static bool IsShuttingDown = false;
        #endregion

        public static Settings AppSettings = new Settings();

        /// <summary>
        /// Closes only the factory most recently stored by ConnectToLocalSaferServer. The function
        /// does nothing if no connection was ever made.
        /// </summary>
        public static void CloseSaferChannel()
        {
            if (saferChannelFactory != null)
                saferChannelFactory.Close();
        }

        public static VirtualKeyboardV1.Form1 VirtualKeyboard;

        public static List<IntPtr> WindowHandles
            = new List<IntPtr>();



        #region

        static ChannelFactory<SaferServerReference.ILocalSaferServer> saferChannelFactory;

        public static SaferServerReference.ILocalSaferServer SaferServer;

        /// <summary>
        /// Returns true once the channel is built. Success does not mean the server answered,
        /// because no call is made here.
        /// </summary>
        public static bool ConnectToLocalSaferServer()
        {
            try
            {
                BasicHttpBinding binding = new BasicHttpBinding();
                // 2097152 bytes is 2 × 1024 × 1024, which is 2 MiB, raised from the binding's
                // default.
                binding.MaxReceivedMessageSize = 2097152;
                // SaferServerUrl is expected as host, with an optional port, and no scheme. The
                // scheme and the service path are added around it.
                EndpointAddress endpoint = new EndpointAddress("http://" + AppSettings.SaferServerUrl + "/Services/LocalSaferServer.svc");
                saferChannelFactory = new ChannelFactory<SaferServerReference.ILocalSaferServer>(binding, endpoint);
                // A later call replaces both the stored factory and SaferServer.
                SaferServer = saferChannelFactory.CreateChannel();
            }
            catch (Exception ex)
            {
                Logging.FileLogger.LogException("Can't connect to local safer server", ex);
                return false;
            }
            return true;
        }

        #endregion

        public static string TitleText = "KioskSafer";

        public static string SubTitleText = "Update";

        public static int RetryCount = 0;

        /// <summary>
        /// Builds the same endpoint as ConnectToLocalSaferServer, but for the given address, so a
        /// new server address can be checked before it is saved.
        /// </summary>
        public static bool TryConnectToLocalSaferServer(string address)
        {
            try
            {
                BasicHttpBinding binding = new BasicHttpBinding();
                binding.MaxReceivedMessageSize = 2097152;
                EndpointAddress endpoint = new EndpointAddress("http://" + address + "/Services/LocalSaferServer.svc");
                // The probe's factory is closed again; SaferServer and the stored factory are left
                // unchanged.
                using ChannelFactory<SaferServerReference.ILocalSaferServer> factory = new ChannelFactory<SaferServerReference.ILocalSaferServer>(binding, endpoint);
                SaferServerReference.ILocalSaferServer echo = factory.CreateChannel();
                // The Echo call is the real test, because CreateChannel alone does not contact the
                // server.
                echo.Echo("");
            }
            catch (Exception ex)
            {
                Logging.FileLogger.LogException("Error while trying to conect to the new server. make sure new address is correct", ex);
                return false;
            }
            return true;
        }

        public static Rectangle ScreenBounds;

        public static bool IsStarted;

        public static frmTaskBar TaskBarForm;

        public static Thread WorkerThread;

        public static AppBarStates TaskBarState;

        public static int TaskBarHeight = 0;

        public static Process ExternalProcess;

        public static frmCover CoverForm;

        public static frmCover SecondCoverForm;

        public static frmWelcomeScreen WelcomeForm;

        /// <summary>
        /// AlwaysPaidMode short-circuits the check. Otherwise the current time of day must fall
        /// strictly inside one of the configured ranges, so 10:00 is not paid for a range whose
        /// From is 10:00.
        /// </summary>
        public static bool IsPaidUsageNow()
        {
            if (AppSettings.AlwaysPaidMode)
                return true;
            foreach (FromToTime paidTime in AppSettings.PaidUsageTimes)
            {
                if (DateTime.Now.TimeOfDay > paidTime.From && DateTime.Now.TimeOfDay < paidTime.To)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsLoggingOut = false;

        public static List<string> ProgramNames = new List<string>();

        public static List<string> BrowserNames = new List<string>();

        public static ProgramItem SelectedProgram;

        /// <summary>
        /// The settings file sits directly in the machine-wide application data folder shared by
        /// all users.
        /// </summary>
        public static string SettingsFilePath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\MelreNor.xml";
        /// <summary>
        /// Ends with a separator, so file names can be appended directly.
        /// </summary>
        public static string DataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\MelreNor_\\";
    }
}
