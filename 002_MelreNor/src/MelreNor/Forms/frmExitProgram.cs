using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using KioskStartup;

namespace MelreNor.Forms
{
    /// <summary>
    /// Opened by F8 (KioskApp.OpenExitForm). Each action asks for the manager password first;
    /// a wrong password or a cancelled prompt does nothing.
    /// </summary>
    public class frmExitProgram : Form
    {
        private IContainer components = null;
        private Button btnExit;
        private Button btnManager;
        private Button btnCancel;

        public frmExitProgram()
        {
            InitializeComponent();
        }

        private bool AskManagerPassword()
        {
            using (frmPassword passwordForm = new frmPassword())
            {
                // The password is compared only after OK, so a cancelled prompt fails; the
                // comparison is exact and case-sensitive.
                return passwordForm.ShowDialog(this) == DialogResult.OK && passwordForm.Password == KioskApp.AppSettings.ManagerPassword;
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            if (AskManagerPassword())
            {
                KioskApp.LogoutAndExit();
            }
        }

        private void btnManager_Click(object sender, EventArgs e)
        {
            if (AskManagerPassword())
            {
                // This form closes before the manager screen opens, so the two are never shown
                // together; the manager screen is not owned by this form.
                Close();
                new frmManag().Show();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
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
            this.btnExit = new Button();
            this.btnManager = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // btnExit
            // 
            this.btnExit.Location = new Point(200, 20);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new Size(110, 40);
            this.btnExit.TabIndex = 0;
            this.btnExit.Text = "יציאה מהתוכנה";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new EventHandler(this.btnExit_Click);
            // 
            // btnManager
            // 
            this.btnManager.Location = new Point(80, 20);
            this.btnManager.Name = "btnManager";
            this.btnManager.Size = new Size(110, 40);
            this.btnManager.TabIndex = 1;
            this.btnManager.Text = "מסך ניהול";
            this.btnManager.UseVisualStyleBackColor = true;
            this.btnManager.Click += new EventHandler(this.btnManager_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(10, 70);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(80, 30);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "ביטול";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // frmExitProgram
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(320, 110);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnManager);
            this.Controls.Add(this.btnExit);
            this.Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(177)));
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "frmExitProgram";
            this.RightToLeft = RightToLeft.Yes;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "יציאה";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
