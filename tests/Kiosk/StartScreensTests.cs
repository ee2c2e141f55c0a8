using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Windows.Forms;
using KioskStartup;
using MelreNor;
using MelreNor.Forms;
using MelreNor.UserControls;
using SaferManagerConsole;
using Xunit;

namespace Tests.Kiosk
{
    /// <summary>
    /// The kiosk's screens as its start joins them: the login screen hands over to the task bar,
    /// whose countdown, lock and auto-logout prompt end the session; the F8 exit form; the
    /// manager console's SQL viewer. Each test builds its own forms and closes them again.
    /// </summary>
    public class StartScreensTests : IDisposable
    {
        readonly MelreNor.Settings savedSettings = KioskApp.AppSettings;

        public StartScreensTests()
        {
            KioskApp.AppSettings = new MelreNor.Settings
            {
                FreeUserCode = "1234",
                FreeUserPassword = "5678",
                ManagerPassword = "9999",
                TimeOut = 3,
                AlwaysPaidMode = true,
                EmailAddress = ""
            };
        }

        public void Dispose()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Dispose();
            KioskApp.TaskBarForm = null;
            KioskApp.IsLoggingOut = false;
            CurrentUserClass.IsUserLoggedIn = false;
            CurrentUserClass.CurrentUser = null;
            KioskApp.AppSettings = savedSettings;
        }

        static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        static void Call(object target, string method)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// The welcome screen's way in: a login screen, and a task bar that knows it.
        /// </summary>
        static frmLogin SignInFreeUser()
        {
            frmLogin login = new frmLogin(true);
            login.Show();
            KioskApp.TaskBarForm = new frmTaskBar(true) { LoginForm = login };
            LoginControlV2 control = login.Controls.OfType<LoginControlV2>().Single();
            control.txtUserName.Text = "1234";
            ((TextBox)Field(control, "txtUserPassword")).Text = "5678";
            Call(control, "btnOK_Click");
            Call(control, "btnBuy_Click");
            return login;
        }

        [Fact]
        public void LoginOfTheFreeUserShowsTheTaskBarAndStartsItsCountdown()
        {
            frmLogin login = SignInFreeUser();

            Assert.True(CurrentUserClass.IsUserLoggedIn);
            Assert.IsType<LocalSaferUserDetails>(CurrentUserClass.CurrentUser);
            Assert.False(login.Visible);
            Assert.True(KioskApp.TaskBarForm.Visible);
            Assert.True(KioskApp.TaskBarForm.btnLock.Visible);
            Assert.True(((Timer)Field(KioskApp.TaskBarForm, "timerCountdown")).Enabled);
            // The free user has an hour; the time-out of 3 minutes is shorter.
            Assert.Equal(180, KioskApp.TaskBarForm.LogOutTime);
        }

        [Fact]
        public void LocalUserLoginAsksTheServerOffTheScreensThread()
        {
            var server = new KioskLoginTests.ServerDouble();
            KioskApp.SaferServer = (MelreNor.LocalSeferServerReference.ILocalSaferServer)server.GetTransparentProxy();
            frmLogin login = new frmLogin(true);
            login.Show();
            LoginControlV2 control = login.Controls.OfType<LoginControlV2>().Single();
            control.txtUserName.Text = "dana";
            ((TextBox)Field(control, "txtUserPassword")).Text = "pw";
            Call(control, "btnOK_Click");
            // The screen goes on answering while the worker waits; the server knows no user.
            Label error = (Label)Field(control, "lblError");
            for (int i = 0; i < 500 && !error.Visible; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            KioskApp.SaferServer = null;
            Assert.True(error.Visible);
            Assert.NotEqual(0, server.LastThread);
            Assert.NotEqual(System.Threading.Thread.CurrentThread.ManagedThreadId, server.LastThread);
            Assert.False(CurrentUserClass.IsUserLoggedIn);
        }

        [Fact]
        public void LockInPaidTimeChargesAndThanksOnTheLoginScreen()
        {
            frmLogin login = SignInFreeUser();
            frmTaskBar taskBar = KioskApp.TaskBarForm;
            UserDetails user = CurrentUserClass.CurrentUser;
            user.UserProfile.MinuteCost = 3;
            user.TimeCount = 120;

            // With no mouse or key activity (none on this machine) a second of the countdown
            // charges nothing.
            Call(taskBar, "timerCountdown_Tick");
            Assert.Equal(180, taskBar.LogOutTime);
            Assert.Equal(120, user.TimeCount);

            Call(taskBar, "btnLock_Click");

            Assert.False(CurrentUserClass.IsUserLoggedIn);
            Assert.False(taskBar.Visible);
            Assert.True(login.Visible);
            Assert.True(login.labelThanks.Visible);
            Assert.True(login.timerHideThanks.Enabled);
            Assert.False(((Timer)Field(taskBar, "timerCountdown")).Enabled);
            // Two minutes at 3 a minute: time 02:00, 0 pages, charge 6, credit 994 left (the
            // words between them are hidden strings, empty here).
            Assert.Equal("02:00" + "0" + "6" + "994", login.labelThanks.Text);
        }

        [Fact]
        public void LockInFreeTimeShowsTheSummaryWindow()
        {
            SignInFreeUser();
            KioskApp.AppSettings.AlwaysPaidMode = false;
            CurrentUserClass.CurrentUser.PagesPrintedCount = 7;

            Call(KioskApp.TaskBarForm, "btnLock_Click");

            // 7 pages, no charge.
            frmTansks summary = Application.OpenForms.OfType<frmTansks>().Single();
            Assert.Equal("7" + "0", summary.labelMasseage.Text);
            Assert.False(KioskApp.TaskBarForm.btnLock.Visible);
            Assert.False(CurrentUserClass.IsUserLoggedIn);
        }

        [Fact]
        public void SwitchFromPaidToFreeTimeLogsTheUserOut()
        {
            frmLogin login = SignInFreeUser();
            using (frmWelcomeScreen welcome = new frmWelcomeScreen(true))
            {
                Call(welcome, "timer_Tick");
                KioskApp.AppSettings.AlwaysPaidMode = false;
                Call(welcome, "timer_Tick");
            }

            Assert.False(login.Visible);
            Assert.True(KioskApp.TaskBarForm.Visible);
            Assert.False(KioskApp.TaskBarForm.btnLock.Visible);
            Assert.False(CurrentUserClass.IsUserLoggedIn);
        }

        [Fact]
        public void IdleUserGetsOneAutoLogoutPromptThatLogsOut()
        {
            SignInFreeUser();
            frmWelcomeScreen welcome = new frmWelcomeScreen(true);
            KioskApp.StartTime = DateTime.Now.AddHours(-1);

            Call(welcome, "timer3_Tick");
            Call(welcome, "timer3_Tick");

            frmAutoLogout prompt = Application.OpenForms.OfType<frmAutoLogout>().Single();
            Assert.True(KioskApp.TaskBarForm.isAutoLogoutOpened);

            Call(prompt, "btnLogout_Click");

            Assert.True(prompt.IsDisposed);
            Assert.False(KioskApp.TaskBarForm.isAutoLogoutOpened);
            Assert.False(CurrentUserClass.IsUserLoggedIn);
            welcome.Dispose();
        }

        /// <summary>
        /// Answers the password prompt that the exit form is about to open, from inside its
        /// modal loop.
        /// </summary>
        static void AnswerPasswordPrompt(string password)
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                try
                {
                    frmPassword prompt = Application.OpenForms.OfType<frmPassword>().FirstOrDefault();
                    if (prompt == null)
                        return;
                    timer.Dispose();
                    ((TextBox)Field(prompt, "textBoxPassword")).Text = password;
                    prompt.GetType().GetMethod("btnOk_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(prompt, new object[] { null, EventArgs.Empty });
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }
            };
            timer.Start();
        }

        [Fact]
        public void ExitFormExitsOnlyWithTheManagerPassword()
        {
            SignInFreeUser();
            KioskApp.OpenExitForm(KioskApp.TaskBarForm);
            frmExitProgram exitForm = Application.OpenForms.OfType<frmExitProgram>().Single();

            AnswerPasswordPrompt("1111");
            Call(exitForm, "btnExit_Click");

            Assert.False(KioskApp.IsLoggingOut);
            Assert.True(CurrentUserClass.IsUserLoggedIn);
            Assert.True(exitForm.Visible);

            // LogoutAndExit ends with Application.Exit, which closes the forms and leaves the
            // process alone; but first it kills every other process of this program's name, which
            // here is the test runner's. So the right password is tried only when no other runner
            // is running.
            if (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1)
                return;
            // The program the task bar started (the on-screen keyboard) ends with the kiosk.
            KioskApp.ExternalProcess = Process.Start("sleep", "60");
            AnswerPasswordPrompt("9999");
            Call(exitForm, "btnExit_Click");

            Assert.True(KioskApp.ExternalProcess.WaitForExit(5000));
            Assert.True(KioskApp.IsLoggingOut);
            Assert.False(CurrentUserClass.IsUserLoggedIn);
            Assert.True(exitForm.IsDisposed);
            Assert.True(KioskApp.TaskBarForm.IsDisposed);
        }

        [Fact]
        public void ConsoleProfileEditorClosesOnCancel()
        {
            using (DrareRen.frmProfile profile = new DrareRen.frmProfile())
            {
                // Cancel is clicked once the dialog runs; a dialog still open after that is
                // closed with Abort, so the test fails instead of waiting for ever.
                Timer timer = new Timer { Interval = 100 };
                int ticks = 0;
                timer.Tick += delegate
                {
                    if (++ticks == 1)
                        ((Button)Field(profile, "btnCancel")).PerformClick();
                    else
                        profile.DialogResult = DialogResult.Abort;
                };
                timer.Start();
                DialogResult result = profile.ShowDialog();
                timer.Dispose();
                Assert.Equal(DialogResult.Cancel, result);
            }
        }

        [Fact]
        public void RegisteredApplicationIsTheOpenCommandsProgram()
        {
            // The start reads a program's path this way (LoadGlobals); Mono keeps the registry in
            // files of its own.
            string name = "KioskTest" + Guid.NewGuid().ToString("N");
            try
            {
                Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(name).SetValue(null, name + ".Doc");
                Microsoft.Win32.RegistryKey command = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(name + ".Doc\\shell\\open\\command");
                string path;
                command.SetValue(null, "\"/opt/storm/StormView.exe\" \"%1\"");
                Assert.True(registry.TryGetRegisteredApplication(name, out path));
                Assert.Equal("/opt/storm/StormView.exe", path);
                // A command that is only its placeholder, or empty, names no program.
                command.SetValue(null, "\"%1\"");
                Assert.False(registry.TryGetRegisteredApplication(name, out path));
                command.SetValue(null, "");
                Assert.False(registry.TryGetRegisteredApplication(name, out path));
            }
            finally
            {
                Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree(name, false);
                Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree(name + ".Doc", false);
            }
        }

        [Fact]
        public void ConsoleSqlViewerRunsSqlOnTheServer()
        {
            const string address = "127.0.0.1:18736";
            ServiceHost host = LocalSaferServer.Program.Start(address);
            try
            {
                // The console's class may be loaded before the connection is made or replaced.
                object before = Globals.saferClient;
                KioskApp.AppSettings.SaferServerUrl = address;
                Assert.True(KioskApp.ConnectToLocalSaferServer());
                Assert.Same(KioskApp.SaferServer, Globals.saferClient);
                using (frmMain console = new frmMain())
                {
                    Call(console, "btnSqlViewer_Click");
                    SqlViewer viewer = Application.OpenForms.OfType<SqlViewer>().Single();
                    ((TextBox)Field(viewer, "tbxSql")).Text = "SELECT 6 * 7 AS Answer";
                    Call(viewer, "btnRun_Click");

                    DataTable table = (DataTable)((DataGridView)Field(viewer, "dgvSql")).DataSource;
                    Assert.Equal(42L, table.Rows[0]["Answer"]);
                }
            }
            finally
            {
                KioskApp.CloseSaferChannel();
                KioskApp.SaferServer = null;
                host.Close();
            }
        }
    }
}
