/*
 * Runs a kiosk welcome screen that logs the institution in through NedarimPlus and then hands
 * control to a login form and a taskbar form. The login is tried when the form is first shown,
 * again when a 20-second countdown ends, and when the password box holds today's hashed code. A
 * refused login leaves the screen up, so the countdown can retry. After a successful login, a
 * one-second timer swaps between the login form and the taskbar as paid usage starts and stops,
 * and logs out the current user when it ends. Other timers track inactivity for auto-logout and
 * handle restricted days.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static MelreNor.Properties.Settings;
using MelreNor.Properties;
using MelreNor.Forms;
using System.Diagnostics;
using System.Management;
using System.ServiceModel;
using KioskStartup;
using Logging;
using App.Stamps;

namespace MelreNor.Forms
{
    public class frmWelcomeScreen : Form
    {
        /// <summary>
        /// Passed on to frmLogin and frmTaskBar; the parameterless constructor leaves it false.
        /// </summary>
        public bool IsSecure { get; set; }
        //global variables
        private bool PaidModeActive;
        /// <summary>
        /// Seconds left before timer1 retries the login. Tick 1 shows 20 and sets it to 19, and
        /// tick 20 shows 1 and sets it to 0. Tick 21 finds 0 and logs in, about 21 seconds after
        /// timer1 starts.
        /// </summary>
        private int count = 20;//sec
        /// <summary>
        /// Set only when the screen is blanked, so a later ordinary day calls Unlock once and not
        /// on every tick.
        /// </summary>
        private bool ScreenTurnedOff = false;
        /// <summary>
        /// Starts at (0,0), so the first tick with the cursor elsewhere counts as activity.
        /// </summary>
        private Point LastCurserPosition;
        //end global variables

        private IContainer components = null;
        private Label lblMosadCode;
        private Label lblTitle;
        private ListBox ListBoxLog;
        private Button btnExit;
        private Timer timer1;
        private Label lblCount;
        private Label lblStatus;
        private TextBox txtPassword;
        private Button btnMosadPass;
        private Button button1;
        private Timer timer2;
        private Label lblTime;
        private Timer timer3;

        public frmWelcomeScreen()
        {
            InitializeComponent();
        }

        public frmWelcomeScreen(bool isSecure)
        {
            IsSecure = isSecure;
            InitializeComponent();
        }

        /// <summary>
        /// Returns false when the stamp cannot be read or its date is before today; a date equal to
        /// today still counts as valid.
        /// </summary>
        private bool IsSubscriptionValid()
        {
            DateTime NedarimSubDate;
            string Key = StampCodec.LoadText();
            var result = StampCodec.TryReadStamp(out NedarimSubDate);
            if (!result) return false;
            else if (NedarimSubDate < DateTime.Today) return false;
            else return true;
        }

        //private methods

        private void LogingToSystem()
        {
            try
            {
                lblTime.Text = DateTime.Now.ToString();

                NedarimPlus.ConnectState ConnectState = NedarimPlus.ConnectState.NotAllowed;
                lblStatus.Text = "מתחבר...";

                ListBoxLog.Items.Add("ניסיון חיבור: " + DateTime.Now.ToString());

                #region Normal Mosad
                // The second MosadLogin argument is true in test mode or when the password box
                // holds today's code, and false otherwise. The code is the hash of MosadCode
                // followed by the UTC file time of local midnight, so it changes each day.
                if (MelreNor.Properties.Settings.Default.IsTest)
                    ConnectState = NedarimPlus.MosadLogin(KioskApp.AppSettings.MosadCode, true);
                else if (txtPassword.Text == Hashing.PasswordHasher.Hash(KioskApp.AppSettings.MosadCode + DateTime.Today.ToUniversalTime().ToFileTimeUtc()))
                    ConnectState = NedarimPlus.MosadLogin(KioskApp.AppSettings.MosadCode, true);
                else
                    ConnectState = NedarimPlus.MosadLogin(KioskApp.AppSettings.MosadCode, false);
                #endregion Normal Mosad
                // A refused institution login stays on this screen.
                if (ConnectState != NedarimPlus.ConnectState.Allowed)
                {
                    ListBoxLog.Items.Add("שגיאה בהתחברות לתינוקת: " + ConnectState.ToString());
                    return;
                }
                // Stops the countdown so it cannot call this method a second time. If the login is
                // refused or an exception is thrown before this line, the countdown keeps running
                // and retries the login when it reaches zero.
                timer1.Enabled = false;

                FileLogger.LogTimestamped("Opening Login");
                this.Hide();
                FileLogger.LogTimestamped("Hide Welcome Screen");

                var loginForm = new frmLogin(IsSecure);
                loginForm.Show();
                KioskApp.TaskBarForm = new frmTaskBar(IsSecure) { LoginForm = loginForm };

                // This timer is not stored in a field; its handler keeps applying paid-mode
                // changes after this form is hidden.
                var timer = new Timer { Interval = 1000 };
                timer.Tick += timer_Tick;
                timer.Enabled = true;

                // Shows the form that fits the current mode right away instead of waiting for the
                // first tick.
                if (KioskApp.IsPaidUsageNow())
                {
                    loginForm.Show();
                    KioskApp.TaskBarForm.Hide();
                }
                else
                {
                    loginForm.Hide();
                    KioskApp.TaskBarForm.Show();
                }
                this.Hide();

                ListBoxLog.Items.Add("ברוך בואך לתינוקת.");
            }
            catch (Exception ex)
            {
                FileLogger.LogException("שגיאה בהתחברות לתינוקת, יש לוודא חיבור אינטרנט ", ex);
            }
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Acts only on a change, so the forms are not re-shown every second.
            if (PaidModeActive != KioskApp.IsPaidUsageNow())
            {
                PaidModeActive = !PaidModeActive;
                if (PaidModeActive)
                {
                    //open win form 
                    KioskApp.TaskBarForm.LoginForm.Show();
                    KioskApp.TaskBarForm.Hide();
                    KioskApp.TaskBarForm.SetPaidModeControls(true);
                }
                else
                {
                    //open taskbar
                    KioskApp.TaskBarForm.LoginForm.Hide();
                    KioskApp.TaskBarForm.Show();
                    KioskApp.TaskBarForm.SetPaidModeControls(false);
                    // Leaving paid mode ends any logged-in session before the taskbar takes over.
                    if (CurrentUserClass.IsUserLoggedIn)
                    {
                        CurrentUserClass.CurrentUser.LogoutUser();
                        CurrentUserClass.IsUserLoggedIn = false;
                    }
                }
            }
        }

        private void frmWelcomeScreen_Load(object sender, EventArgs e)
        {
            // Appends the code to the label's designer text, so the prefix stays.
            lblMosadCode.Text += KioskApp.AppSettings.MosadCode;
        }

        /// <summary>
        /// Shown fires once, after the form first appears, so the first login attempt happens
        /// before the countdown finishes.
        /// </summary>
        private void frmWelcomeScreen_Shown(object sender, EventArgs e)
        {
            LogingToSystem();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            KioskApp.LogoutAndExit();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {

            // Disabling here as well stops further ticks even when the login is refused and
            // LogingToSystem returns early.
            if (count <= 0)
            {
                timer1.Enabled = false;
                LogingToSystem();
            }
            else
            {
                lblCount.Text = ("כניסה אוטומטית לקופן בעוד  " + count.ToString() + " שניות");
                count--;
            }
        }

        private void btnMosadPass_Click(object sender, EventArgs e)
        {
            if (txtPassword.Text == KioskApp.AppSettings.ManagerPassword)
                KioskApp.LogoutAndExit();
        }

        private void SendStartMessage_Click(object sender, EventArgs e)
        {
            button1.Enabled = false;
            // The button is enabled again only when SendMosad returns false.
            button1.Enabled = !NedarimPlus.SendMosad(KioskApp.AppSettings.MosadCode, "Start");
        }

        private void timer2_Tick(object sender, EventArgs e)
        {
            try
            {

                // The settings are checked in order, and only the first one that is set is
                // applied. shutdown.exe with -r -t 025 restarts the machine after 25 seconds.
                if (HebrewDates.HebrewCalendarHelper.IsRestrictedDay(DateTime.Now))
                {
                    if (KioskApp.AppSettings.ShutDownComputerInShabet)
                    {
                        var startInfo = new ProcessStartInfo("shutdown.exe", "-r -t 025");
                        startInfo.CreateNoWindow = true;
                        startInfo.UseShellExecute = false;
                        Process.Start(startInfo);
                    }
                    else if (KioskApp.AppSettings.ShutDownScreenInShabet)
                    {
                        ScreenTurnedOff = true;
                        Services.DataRefresher.TurnOffMonitor();
                    }
                    else if (KioskApp.AppSettings.HibernateInShabet)
                    {
                        // Both true arguments force the state change and stop wake events from
                        // bringing the machine back.
                        Application.SetSuspendState(PowerState.Hibernate, true, true);
                    }
                    else if (KioskApp.AppSettings.SuspendInShabet)
                    {
                        Application.SetSuspendState(PowerState.Suspend, true, true);
                    }
                }
                else
                {
                    if (ScreenTurnedOff)
                    {
                        Services.DataRefresher.Unlock();
                        ScreenTurnedOff = false;
                    }
                }
            }
            catch (Exception ex)
            {
                FileLogger.LogException("שגיאה בשבת, עדכון מנוי תינוקת ", ex);
            }
        }

        /// <summary>
        /// Runs on every keystroke and compares the whole text. An asterisk before today's code, or
        /// the manager password, exits the kiosk; the bare code logs in.
        /// </summary>
        private void txtPassword_TextChanged(object sender, EventArgs e)
        {
            if (txtPassword.Text == "*" + Hashing.PasswordHasher.Hash(KioskApp.AppSettings.MosadCode + DateTime.Today.ToUniversalTime().ToFileTimeUtc())
                || txtPassword.Text == KioskApp.AppSettings.ManagerPassword)
                KioskApp.LogoutAndExit();
            if (txtPassword.Text == Hashing.PasswordHasher.Hash(KioskApp.AppSettings.MosadCode + DateTime.Today.ToUniversalTime().ToFileTimeUtc()))
            {
                LogingToSystem(); ;
            }
        }

        private void frmWelcomeScreen_KeyDown(object sender, KeyEventArgs e)
        {
            // The condition holds for F8 with or without Alt.
            if (e.Alt == true && e.KeyCode == Keys.F8 || e.KeyCode == Keys.F8)
            {
                KioskApp.OpenExitForm(this);
            }
        }

        private void timer3_Tick(object sender, EventArgs e)
        {
            // With nobody logged in, the idle clock is reset every second, so the timeout counts
            // only from the last activity in a session.
            if (!CurrentUserClass.IsUserLoggedIn)
            {
                KioskApp.StartTime = DateTime.Now;
            }
            else
            {
                // The timeout is checked before this tick's activity, so a move in the same second
                // as expiry does not stop the call. Example: with 300 seconds and last activity at
                // 10:00:00, a tick at 10:05:01 fires it.
                if (DateTime.Now > KioskApp.StartTime.AddSeconds(KioskApp.AppSettings.SecondsToAutoLogout))
                {
                    KioskApp.TaskBarForm.LastKeyboardMouseEventBefore_X_Time();
                }

                var CurserPostion = Curser.GetCursorPosition();
                if (LastCurserPosition != CurserPostion)
                {
                    LastCurserPosition = CurserPostion;
                    KioskApp.StartTime = DateTime.Now;
                }
                // Scans every Keys value and stops at the first one that is pressed.
                foreach (Keys key in Enum.GetValues(typeof(Keys)))
                {
                    if (Input.KeyMonitoring.KeyActivityChecker.IsKeyPressed(key))
                    {
                        KioskApp.StartTime = DateTime.Now;
                        break;
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// timer1 and timer3 start running as soon as the form is built; timer2 is not enabled
        /// here. KeyPreview lets the form see F8 before any focused control does.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.lblMosadCode = new Label();
            this.lblTitle = new Label();
            this.ListBoxLog = new ListBox();
            this.btnExit = new Button();
            this.timer1 = new Timer(this.components);
            this.lblCount = new Label();
            this.lblStatus = new Label();
            this.txtPassword = new TextBox();
            this.btnMosadPass = new Button();
            this.button1 = new Button();
            this.timer2 = new Timer(this.components);
            this.lblTime = new Label();
            this.timer3 = new Timer(this.components);
            this.SuspendLayout();
            // 
            // lblMosadCode
            // 
            this.lblMosadCode.AutoSize = true;
            this.lblMosadCode.Location = new Point(555, 74);
            this.lblMosadCode.Margin = new Padding(4, 0, 4, 0);
            this.lblMosadCode.Name = "lblMosadCode";
            this.lblMosadCode.Size = new Size(88, 21);
            this.lblMosadCode.TabIndex = 1;
            this.lblMosadCode.Text = "קוד מוסד: ";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new Font("Segoe UI", 16F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(177)));
            this.lblTitle.Location = new Point(301, 34);
            this.lblTitle.Margin = new Padding(4, 0, 4, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(283, 28);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "ברוכים הבאים";
            // 
            // ListBoxLog
            // 
            this.ListBoxLog.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(177)));
            this.ListBoxLog.FormattingEnabled = true;
            this.ListBoxLog.ItemHeight = 17;
            this.ListBoxLog.Location = new Point(187, 293);
            this.ListBoxLog.Margin = new Padding(4, 5, 4, 5);
            this.ListBoxLog.Name = "ListBoxLog";
            this.ListBoxLog.Size = new Size(462, 276);
            this.ListBoxLog.TabIndex = 3;
            // 
            // btnExit
            // 
            this.btnExit.Location = new Point(45, 307);
            this.btnExit.Margin = new Padding(4, 5, 4, 5);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new Size(44, 35);
            this.btnExit.TabIndex = 4;
            this.btnExit.Text = "X";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Visible = false;
            this.btnExit.Click += new EventHandler(this.btnExit_Click);
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // lblCount
            // 
            this.lblCount.AutoSize = true;
            this.lblCount.Location = new Point(550, 249);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new Size(80, 21);
            this.lblCount.TabIndex = 5;
            this.lblCount.Text = "lblCount";
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new Point(504, 123);
            this.lblStatus.Margin = new Padding(4, 0, 4, 0);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(125, 21);
            this.lblStatus.TabIndex = 2;
            this.lblStatus.Text = "lblStatus";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new Point(36, 85);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new Size(166, 28);
            this.txtPassword.TabIndex = 6;
            this.txtPassword.UseSystemPasswordChar = true;
            this.txtPassword.TextChanged += new EventHandler(this.txtPassword_TextChanged);
            // 
            // btnMosadPass
            // 
            this.btnMosadPass.Location = new Point(36, 44);
            this.btnMosadPass.Name = "btnMosadPass";
            this.btnMosadPass.Size = new Size(76, 35);
            this.btnMosadPass.TabIndex = 7;
            this.btnMosadPass.Text = "אישור";
            this.btnMosadPass.UseVisualStyleBackColor = true;
            this.btnMosadPass.Visible = false;
            this.btnMosadPass.Click += new EventHandler(this.btnMosadPass_Click);
            // 
            // button1
            // 
            this.button1.Location = new Point(36, 123);
            this.button1.Name = "button1";
            this.button1.Size = new Size(170, 32);
            this.button1.TabIndex = 8;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new EventHandler(this.SendStartMessage_Click);
            // 
            // timer2
            // 
            this.timer2.Interval = 1000;
            this.timer2.Tick += new EventHandler(this.timer2_Tick);
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = true;
            this.lblTime.Location = new Point(41, 16);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new Size(50, 21);
            this.lblTime.TabIndex = 9;
            this.lblTime.Text = "lblTime";
            // 
            // timer3
            // 
            this.timer3.Enabled = true;
            this.timer3.Interval = 1000;
            this.timer3.Tick += new EventHandler(this.timer3_Tick);
            // 
            // frmWelcomeScreen
            // 
            this.AutoScaleDimensions = new SizeF(8F, 21F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(767, 503);
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnMosadPass);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lblCount);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.ListBoxLog);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblMosadCode);
            this.Controls.Add(this.lblTitle);
            this.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(177)));
            this.FormBorderStyle = FormBorderStyle.None;
            this.KeyPreview = true;
            this.Margin = new Padding(4, 5, 4, 5);
            this.Name = "frmWelcomeScreen";
            this.Opacity = 0.8D;
            this.RightToLeft = RightToLeft.Yes;
            this.Text = "frmWelcomeScreen";
            this.TopMost = true;
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.frmWelcomeScreen_Load);
            this.Shown += new EventHandler(this.frmWelcomeScreen_Shown);
            this.KeyDown += new KeyEventHandler(this.frmWelcomeScreen_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
