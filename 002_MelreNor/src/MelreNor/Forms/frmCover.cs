using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using KioskStartup;
using Logging;

namespace MelreNor.Forms
{
    /// <summary>
    /// The out-of-hours cover over the whole screen, shown by the task bar while
    /// SecuredOutOfTime is set. It closes itself when the flag clears, so the task bar makes a
    /// new one the next time.
    /// </summary>
    public class frmCover : Form
    {
        private IContainer components = null;
        private Timer timerCheck;

        public frmCover()
        {
            InitializeComponent();
        }

        private void frmCover_Load(object sender, EventArgs e)
        {
            try
            {
                // With ShowImage off or no file at that path, the cover stays plain black; a file
                // that is there but cannot be read as an image is logged and also leaves it black.
                if (KioskApp.AppSettings.ShowImage && File.Exists(KioskApp.AppSettings.ImageForCover))
                {
                    BackgroundImage = Image.FromFile(KioskApp.AppSettings.ImageForCover);
                }
            }
            catch (Exception ex)
            {
                FileLogger.LogException("Cannot load the cover image", ex);
            }
        }

        private void timerCheck_Tick(object sender, EventArgs e)
        {
            if (!KioskApp.AppSettings.SecuredOutOfTime)
            {
                // The timer stops first so no later tick calls Close again; the flag is checked
                // every five seconds, so the cover can stay up that long after it clears.
                timerCheck.Enabled = false;
                Close();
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

        private void InitializeComponent()
        {
            this.components = new Container();
            this.timerCheck = new Timer(this.components);
            this.SuspendLayout();
            // 
            // timerCheck
            // 
            this.timerCheck.Enabled = true;
            this.timerCheck.Interval = 5000;
            this.timerCheck.Tick += new EventHandler(this.timerCheck_Tick);
            // 
            // frmCover
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.Black;
            this.BackgroundImageLayout = ImageLayout.Zoom;
            this.ClientSize = new Size(800, 600);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "frmCover";
            this.ShowInTaskbar = false;
            this.Text = "frmCover";
            this.TopMost = true;
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.frmCover_Load);
            this.ResumeLayout(false);
        }
    }
}
