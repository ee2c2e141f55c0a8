using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MelreNor.Forms
{
    /// <summary>
    /// The end-of-session summary of free time; the task bar fills labelMasseage at logout.
    /// </summary>
    public class frmTansks : Form
    {
        private IContainer components = null;
        /// <summary>
        /// Public so that the task bar can set the text before it shows the form. The label docks
        /// at the top, above the OK button.
        /// </summary>
        public Label labelMasseage;
        private Button btnOk;

        public frmTansks()
        {
            InitializeComponent();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Enter also lands here, because this button is the form's AcceptButton.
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
            this.labelMasseage = new Label();
            this.btnOk = new Button();
            this.SuspendLayout();
            // 
            // labelMasseage
            // 
            this.labelMasseage.Dock = DockStyle.Top;
            this.labelMasseage.ForeColor = Color.White;
            this.labelMasseage.Location = new Point(0, 0);
            this.labelMasseage.Name = "labelMasseage";
            this.labelMasseage.Size = new Size(420, 120);
            this.labelMasseage.TabIndex = 0;
            this.labelMasseage.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnOk
            // 
            this.btnOk.BackColor = Color.Chartreuse;
            this.btnOk.FlatStyle = FlatStyle.Flat;
            this.btnOk.Location = new Point(160, 130);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(100, 40);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "אישור";
            this.btnOk.UseVisualStyleBackColor = false;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // frmTansks
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(1, 112, 140);
            this.ClientSize = new Size(420, 185);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.labelMasseage);
            this.Font = new Font("Segoe UI", 14F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(177)));
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "frmTansks";
            this.RightToLeft = RightToLeft.Yes;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "תודה";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
