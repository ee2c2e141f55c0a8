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
    /// The kiosk's own part of a save dialog that the task bar found in a running program: while
    /// the dialog is on screen it offers a new folder (frmCreateDirectory) in the user's documents,
    /// and it closes when the dialog is gone.
    /// </summary>
    public class frmDialogBox : Form
    {
        public IntPtr SaveDialogBoxHandle;

        private IContainer components = null;
        private Button btnNewDirectory;
        private Timer timerWatch;

        public frmDialogBox()
        {
            InitializeComponent();
        }

        private void frmDialogBox_Load(object sender, EventArgs e)
        {
            // Centred along the top of the primary working area: for 1920 pixels and a form 170
            // wide, Left is 875.
            Left = (Screen.PrimaryScreen.WorkingArea.Width - Width) / 2;
            Top = 0;
        }

        private void btnNewDirectory_Click(object sender, EventArgs e)
        {
            using (frmCreateDirectory createDirectory = new frmCreateDirectory())
            {
                createDirectory.PathToCreate = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                if (createDirectory.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        // The new folder always goes under the user's documents; a failure is only
                        // logged, and the user is not told.
                        Directory.CreateDirectory(createDirectory.PathToCreate + "\\" + createDirectory.DirectoryName);
                    }
                    catch (Exception ex)
                    {
                        FileLogger.LogException("Cannot create the new directory", ex);
                    }
                }
            }
        }

        private void timerWatch_Tick(object sender, EventArgs e)
        {
            // Polled every half second; once the dialog is no longer visible, its handle leaves
            // KioskApp.WindowHandles and this form closes.
            if (!APIv2.IsWindowVisible(SaveDialogBoxHandle))
            {
                timerWatch.Enabled = false;
                KioskApp.WindowHandles.Remove(SaveDialogBoxHandle);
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
            this.btnNewDirectory = new Button();
            this.timerWatch = new Timer(this.components);
            this.SuspendLayout();
            // 
            // btnNewDirectory
            // 
            this.btnNewDirectory.Dock = DockStyle.Fill;
            this.btnNewDirectory.FlatStyle = FlatStyle.Flat;
            this.btnNewDirectory.Name = "btnNewDirectory";
            this.btnNewDirectory.TabIndex = 0;
            this.btnNewDirectory.Text = "גזרה חדשה";
            this.btnNewDirectory.UseVisualStyleBackColor = true;
            this.btnNewDirectory.Click += new EventHandler(this.btnNewDirectory_Click);
            // 
            // timerWatch
            // 
            this.timerWatch.Enabled = true;
            this.timerWatch.Interval = 500;
            this.timerWatch.Tick += new EventHandler(this.timerWatch_Tick);
            // 
            // frmDialogBox
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(160, 40);
            this.Controls.Add(this.btnNewDirectory);
            this.Font = new Font("Miriam", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(177)));
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "frmDialogBox";
            this.RightToLeft = RightToLeft.Yes;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "";
            this.TopMost = true;
            this.Load += new EventHandler(this.frmDialogBox_Load);
            this.ResumeLayout(false);
        }
    }
}
