/*
 * A maximized, borderless, topmost right-to-left form. Its send button passes the configured
 * KioskApp.AppSettings.MosadCode and a fixed Hebrew message to NedarimPlus.SendMosad, then reports
 * the result in a message box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using KioskStartup;

namespace MelreNor.Forms
{
	public class frmClientNotSuppost : Form
	{
		private System.ComponentModel.IContainer components = null;

		private Button btnSendPhone;

		private Label lblMadeWithLove;

		private Label lblTitle;

		private Button btnCancel;

		public frmClientNotSuppost()
		{
			InitializeComponent();
		}

		private void btnSendPhone_Click(object sender, EventArgs e)
		{
			if (NedarimPlus.SendMosad(KioskApp.AppSettings.MosadCode, "ההודעה על תקלה נשלחה בהצלחה. תחזור לפה תוך כ-30 דקות."))
			{
				MessageBox.Show("ההודעה קובץ בהצלחה לארכיון.\r\nיש יותר להתקשר לנציג, תהיה הודעה במערכת.\r\nתודה.");
				// After a successful send the button is disabled, so this form cannot send the
				// same message twice. On failure it stays enabled for another try.
				btnSendPhone.Enabled = false;
			}
			else
			{
				MessageBox.Show("אירעה תקלה. אנה פנה טלפונית לחברת דוגמה.");
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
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
			btnSendPhone = new System.Windows.Forms.Button();
			lblTitle = new System.Windows.Forms.Label();
			lblMadeWithLove = new System.Windows.Forms.Label();
			btnCancel = new System.Windows.Forms.Button();
			SuspendLayout();
			btnSendPhone.Location = new System.Drawing.Point(235, 150);
			btnSendPhone.Margin = new System.Windows.Forms.Padding(5);
			btnSendPhone.Name = "btnSendPhone";
			btnSendPhone.Size = new System.Drawing.Size(173, 40);
			btnSendPhone.TabIndex = 0;
			btnSendPhone.Text = "שליחה  טלפונית";
			btnSendPhone.UseVisualStyleBackColor = true;
			btnSendPhone.Click += new System.EventHandler(btnSendPhone_Click);
			lblTitle.AutoSize = true;
			lblTitle.Location = new System.Drawing.Point(130, 50);
			lblTitle.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			lblTitle.Name = "lblTitle";
			lblTitle.Size = new System.Drawing.Size(293, 25);
			lblTitle.TabIndex = 1;
			lblTitle.Text = "קרתה תקלה, חברת דוגמה קיבלו הודעה";
			lblMadeWithLove.AutoSize = true;
			lblMadeWithLove.Location = new System.Drawing.Point(247, 92);
			lblMadeWithLove.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			lblMadeWithLove.Name = "lblMadeWithLove";
			lblMadeWithLove.Size = new System.Drawing.Size(176, 25);
			lblMadeWithLove.TabIndex = 2;
			lblMadeWithLove.Text = "לצפייה בדף המנויים";
			btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnCancel.Font = new System.Drawing.Font("Miriam", 15f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 177);
			btnCancel.Location = new System.Drawing.Point(12, 12);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(40, 40);
			btnCancel.TabIndex = 5;
			btnCancel.UseVisualStyleBackColor = true;
			btnCancel.Click += new System.EventHandler(btnCancel_Click);
			base.AutoScaleDimensions = new System.Drawing.SizeF(12f, 25f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(1043, 498);
			base.Controls.Add(btnCancel);
			base.Controls.Add(lblMadeWithLove);
			base.Controls.Add(lblTitle);
			base.Controls.Add(btnSendPhone);
			base.Font = new System.Drawing.Font("Miriam", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 177);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			base.Margin = new System.Windows.Forms.Padding(5);
			base.Name = "MelreNor";
			base.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			base.Text = "MelreNor";
			base.TopMost = true;
			base.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
