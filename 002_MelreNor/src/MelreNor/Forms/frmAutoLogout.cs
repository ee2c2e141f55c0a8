/*
 * Shows a borderless, topmost bar across the full screen width that counts down from 20 seconds
 * and then logs the kiosk user out unless they tap to stay. A one-second timer lowers the counter
 * and redraws the label. At zero, or on the logout button, it calls the taskbar form's LogOut and
 * then closes. Every close path goes through FormClosing, which resets KioskApp.StartTime and
 * clears the taskbar's isAutoLogoutOpened flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using KioskStartup;

namespace MelreNor.Forms
{
    public class frmAutoLogout : Form
    {
        /// <summary>
        /// Seconds left before logout; the timer ticks every 1000 ms, so 20 gives about 20 seconds.
        /// </summary>
        private int remaindedTime = 20;
        private System.ComponentModel.IContainer components = null;
        private Label lblSecondsToRemain;
        private Button btnLogout;
        private Button btnStayExit;
        private Panel pnlButtons;
        private Timer tmrRemainingTime;

        public frmAutoLogout()
        {
            InitializeComponent();
        }

        #region Events

        private void frmAutoLogout_FormClosing(object sender, FormClosingEventArgs e)
        {
            KioskApp.StartTime = DateTime.Now;
            KioskApp.TaskBarForm.isAutoLogoutOpened = false;
        }
        private void frmAutoLogout_SizeChanged(object sender, EventArgs e)
        {
            // Centers the button panel horizontally, e.g. width 1103 and panel 858 give 551 - 429
            // = 122.
            pnlButtons.Left = this.Width / 2 - pnlButtons.Width / 2;
        }

        private void frmAutoLogout_Load(object sender, EventArgs e)
        {
            lblSecondsToRemain.Text = "המשך התנתקות אוטומטית בעוד " + remaindedTime.ToString() + " שניות";
        }

        private void frmAutoLogout_Activated(object sender, EventArgs e)
        {
            // Centers the bar vertically on the primary screen's working area and stretches it
            // edge to edge.
            this.Top = Screen.PrimaryScreen.WorkingArea.Height / 2 - this.Height / 2;
            this.Left = 0;
            this.Width = Screen.PrimaryScreen.WorkingArea.Width;
        }

        private void btnStayExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void PerformLogout()
        {
            KioskApp.TaskBarForm.LogOut();
            this.Close();
        }
        private void btnLogout_Click(object sender, EventArgs e)
        {
            PerformLogout();
        }

        private void tmrRemainingTime_Tick(object sender, EventArgs e)
        {
            // Closes early when no user is logged in any more.
            if (!CurrentUserClass.IsUserLoggedIn) this.Close();
            remaindedTime--;
            lblSecondsToRemain.Text = "המשך התנתקות אוטומטית בעוד " + remaindedTime.ToString() + " שניות";
            // Reached on the 20th tick.
            if (remaindedTime == 0)
            {
                PerformLogout();
            }
        }

        #endregion Events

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
            this.components = new System.ComponentModel.Container();
            this.lblSecondsToRemain = new Label();
            this.btnLogout = new Button();
            this.btnStayExit = new Button();
            this.pnlButtons = new Panel();
            this.tmrRemainingTime = new Timer(this.components);
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSecondsToRemain
            // 
            this.lblSecondsToRemain.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblSecondsToRemain.Location = new Point(-1, 18);
            this.lblSecondsToRemain.Margin = new Padding(12, 0, 12, 0);
            this.lblSecondsToRemain.Name = "lblSecondsToRemain";
            this.lblSecondsToRemain.Size = new Size(1105, 255);
            this.lblSecondsToRemain.TabIndex = 0;
            this.lblSecondsToRemain.Text = "המשך התנתקות אוטומטית";
            this.lblSecondsToRemain.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnLogout
            // 
            this.btnLogout.BackgroundImageLayout = ImageLayout.Zoom;
            this.btnLogout.Image = MelreNor.Properties.Resources.GetBitmap04();
            this.btnLogout.ImageAlign = ContentAlignment.MiddleRight;
            this.btnLogout.Location = new Point(432, 4);
            this.btnLogout.Name = "btnLogout";
            this.btnLogout.Size = new Size(409, 161);
            this.btnLogout.TabIndex = 1;
            this.btnLogout.Text = "התנתקות";
            this.btnLogout.TextAlign = ContentAlignment.MiddleLeft;
            this.btnLogout.UseVisualStyleBackColor = true;
            this.btnLogout.Click += new EventHandler(this.btnLogout_Click);
            // 
            // btnStayExit
            // 
            this.btnStayExit.Location = new Point(23, 4);
            this.btnStayExit.Name = "btnStayExit";
            this.btnStayExit.Size = new Size(343, 161);
            this.btnStayExit.TabIndex = 1;
            this.btnStayExit.Text = "הישאר מחובר";
            this.btnStayExit.UseVisualStyleBackColor = true;
            this.btnStayExit.Click += new EventHandler(this.btnStayExit_Click);
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnStayExit);
            this.pnlButtons.Controls.Add(this.btnLogout);
            this.pnlButtons.Location = new Point(129, 272);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new Size(858, 176);
            this.pnlButtons.TabIndex = 2;
            // 
            // tmrRemainingTime
            // 
            this.tmrRemainingTime.Enabled = true;
            this.tmrRemainingTime.Interval = 1000;
            this.tmrRemainingTime.Tick += new EventHandler(this.tmrRemainingTime_Tick);
            // 
            // frmAutoLogout
            // 
            this.AutoScaleDimensions = new SizeF(22F, 48F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(1, 112, 140);
            this.ClientSize = new Size(1103, 468);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.lblSecondsToRemain);
            this.Font = new Font("Segoe UI", 30F, FontStyle.Regular, GraphicsUnit.Point, 177);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Margin = new Padding(12, 12, 12, 12);
            this.Name = "frmAutoLogout";
            this.RightToLeft = RightToLeft.Yes;
            this.Text = "frmAutoLogout";
            this.TopMost = true;
            this.Activated += new EventHandler(this.frmAutoLogout_Activated);
            this.FormClosing += new FormClosingEventHandler(this.frmAutoLogout_FormClosing);
            this.Load += new EventHandler(this.frmAutoLogout_Load);
            this.SizeChanged += new EventHandler(this.frmAutoLogout_SizeChanged);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
