/*
 * Shows a fixed tool window with a login control at the bottom-left of the primary screen. On a
 * successful login it stores the user in the shared CurrentUserClass state, shows the budget and
 * the cost, credit and lock elements on the kiosk task bar, and closes with an OK result.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using KioskStartup;
using MelreNor.UserControls;
using Licensing.Crypto;

namespace MelreNor.Forms
{
    public class frmUserLoginForPrint : Form
    {
        private IContainer components = null;
        private LoginControlV2 loginControl1;

        public frmUserLoginForPrint()
        {
            InitializeComponent();
        }

        private void frmUserLoginForPrint_Load(object sender, EventArgs e)
        {
            loginControl1.StartControl();
            this.Left = 0;
            // Aligns the form's bottom edge with the working area. For example, a bottom of 1040
            // and a height of 480 gives a Top of 560.
            this.Top = Screen.PrimaryScreen.WorkingArea.Bottom - this.Height;
        }

        private void loginControl1_UserLoginSeccess(object sender, UserDetails userDetails)
        {
            CurrentUserClass.CurrentUser = userDetails;
            CurrentUserClass.IsUserLoggedIn = true;

            KioskApp.TaskBarForm.ViewUserBudget();
            KioskApp.TaskBarForm.labelCost.Visible = KioskApp.TaskBarForm.labelCredit.Visible = KioskApp.TaskBarForm.btnLock.Visible = true;
            // Returning OK lets a caller that showed this form modally tell a successful login
            // apart from the window simply being closed.
            DialogResult = DialogResult.OK;
            Close();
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
            this.loginControl1 = new LoginControlV2();
            this.SuspendLayout();
            // 
            // loginControl1
            // 
            this.loginControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.loginControl1.BackColor = Color.FromArgb(1, 112, 140);
            this.loginControl1.Font = new Font(CryptoHelper.DecryptResourceString(3544), 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(177)));
            this.loginControl1.Location = new Point(0, 0);
            this.loginControl1.Margin = new Padding(3, 4, 3, 4);
            this.loginControl1.Name = CryptoHelper.DecryptResourceString(43544);
            this.loginControl1.Size = new Size(327, 451);
            this.loginControl1.TabIndex = 1;
            this.loginControl1.UserLoginSeccess += new LoginControlV2.LoginSuccess(this.loginControl1_UserLoginSeccess);
            // 
            // frmUserLoginForPrint
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(327, 450);
            this.Controls.Add(this.loginControl1);
            this.Font = new Font(CryptoHelper.DecryptResourceString(3544), 8.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(177)));
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Margin = new Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = CryptoHelper.DecryptResourceString(58286);
            this.RightToLeft = RightToLeft.Yes;
            this.Text = CryptoHelper.DecryptResourceString(58330);
            this.TopMost = true;
            this.Load += new EventHandler(this.frmUserLoginForPrint_Load);
            this.ResumeLayout(false);
        }
    }
}
