using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using KioskStartup;
using MelreNor.UserControls;

namespace MelreNor.Forms
{
    /// <summary>
    /// The login screen of paid time. It covers the screen until a user signs in, then hides and
    /// hands over to the task bar.
    /// </summary>
    public class frmLogin : Form
    {
        /// <summary>
        /// Passed on from the welcome screen, as to the task bar.
        /// </summary>
        public bool IsSecure { get; set; }

        private IContainer components = null;
        private LoginControlV2 loginControl1;
        public Label labelThanks;
        public Timer timerHideThanks;

        public frmLogin(bool isSecure)
        {
            IsSecure = isSecure;
            InitializeComponent();
        }

        private void frmLogin_Load(object sender, EventArgs e)
        {
            loginControl1.StartControl();
        }

        private void frmLogin_Resize(object sender, EventArgs e)
        {
            // Keeps the login control centred: in 800 by 600 a 327 by 451 control gets Left 236
            // and Top 74.
            loginControl1.Left = (ClientSize.Width - loginControl1.Width) / 2;
            loginControl1.Top = (ClientSize.Height - loginControl1.Height) / 2;
        }

        private void loginControl1_UserLoginSeccess(object sender, UserDetails userDetails)
        {
            // The user is set and marked logged in before the task bar is touched, so the calls
            // below run with the signed-in user.
            CurrentUserClass.CurrentUser = userDetails;
            CurrentUserClass.IsUserLoggedIn = true;

            // Hidden rather than closed, so this form and its login control stay alive.
            Hide();
            KioskApp.TaskBarForm.Show();
            KioskApp.TaskBarForm.SetPaidModeControls(true);
            KioskApp.TaskBarForm.ResetTimeOut();
        }

        private void timerHideThanks_Tick(object sender, EventArgs e)
        {
            // One-shot: the thanks label hides ten seconds after the timer is started.
            timerHideThanks.Enabled = false;
            labelThanks.Visible = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.loginControl1 = new LoginControlV2();
            this.labelThanks = new Label();
            this.timerHideThanks = new Timer(this.components);
            this.SuspendLayout();
            // 
            // loginControl1
            // 
            this.loginControl1.BackColor = Color.FromArgb(1, 112, 140);
            this.loginControl1.Location = new Point(0, 0);
            this.loginControl1.Margin = new Padding(3, 4, 3, 4);
            this.loginControl1.Name = "loginControl1";
            this.loginControl1.Size = new Size(327, 451);
            this.loginControl1.TabIndex = 0;
            this.loginControl1.UserLoginSeccess += new LoginControlV2.LoginSuccess(this.loginControl1_UserLoginSeccess);
            // 
            // labelThanks
            // 
            this.labelThanks.Dock = DockStyle.Bottom;
            this.labelThanks.Font = new Font("Segoe UI", 16F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(177)));
            this.labelThanks.ForeColor = Color.White;
            this.labelThanks.Name = "labelThanks";
            this.labelThanks.Size = new Size(800, 90);
            this.labelThanks.TabIndex = 1;
            this.labelThanks.TextAlign = ContentAlignment.MiddleCenter;
            this.labelThanks.Visible = false;
            // 
            // timerHideThanks
            // 
            this.timerHideThanks.Interval = 10000;
            this.timerHideThanks.Tick += new EventHandler(this.timerHideThanks_Tick);
            // 
            // frmLogin
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(1, 112, 140);
            this.ClientSize = new Size(800, 600);
            this.Controls.Add(this.loginControl1);
            this.Controls.Add(this.labelThanks);
            this.FormBorderStyle = FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "frmLogin";
            this.RightToLeft = RightToLeft.Yes;
            this.ShowInTaskbar = false;
            this.Text = "frmLogin";
            this.TopMost = true;
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.frmLogin_Load);
            this.Resize += new EventHandler(this.frmLogin_Resize);
            this.ResumeLayout(false);
        }
    }
}
