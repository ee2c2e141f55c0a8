/*
 * A small modal dialog that asks for a new folder name under PathToCreate but does not create the
 * folder. The caller sets PathToCreate before showing the dialog, and Load then fills in an unused
 * default name. Create accepts a name only if it is non-empty, has no invalid file-name characters
 * and is not an existing folder. It then stores the name in DirectoryName and closes with
 * DialogResult.OK, while Cancel closes with DialogResult.Cancel.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace MelreNor.Forms
{
	public class frmCreateDirectory : Form
	{
		private System.ComponentModel.IContainer components = null;

		private TextBox txtDirectoryName;

		private Button btnCreate;

		private Button btnCancel;

		private Label lblName;

		/// <summary>
		/// Parent folder against which names are checked. It must be set before the form loads,
		/// because Load already probes it.
		/// </summary>
		private string _PathToCreate;

		private string _DirectoryName;

		public string PathToCreate
		{
			get
			{
				return _PathToCreate;
			}
			set
			{
				_PathToCreate = value;
			}
		}

		public string DirectoryName
		{
			get
			{
				return _DirectoryName;
			}
			set
			{
				_DirectoryName = value;
			}
		}

		public frmCreateDirectory()
		{
			InitializeComponent();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
			Close();
		}

		private void btnCreate_Click(object sender, EventArgs e)
		{
			if (txtDirectoryName.Text.Length == 0)
			{
				MessageBox.Show("עליך להקליד שם גזרה!");
				txtDirectoryName.Focus();
				return;
			}
			foreach (char item in txtDirectoryName.Text)
			{
				if (Path.GetInvalidFileNameChars().Contains(item))
				{
					MessageBox.Show("שם הגזרה שהוקלד מכיל תו לא חוקי!\r\nהקלד שם גזרה תקין.", "הודעת שגיאה", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
					txtDirectoryName.Focus();
					return;
				}
			}
			if (Directory.Exists(PathToCreate + "\\" + txtDirectoryName.Text))
			{
				MessageBox.Show("נא להזין שם גזרה חדש, שכן הגזרה כבר קיימת.", "הודעת שגיאה", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
				txtDirectoryName.Focus();
			}
			else
			{
				DirectoryName = txtDirectoryName.Text;
				base.DialogResult = DialogResult.OK;
				Close();
			}
		}

		/// <summary>
		/// Example: if the default name exists, and so do its " (2)" and " (3)" variants, the loop
		/// stops at 4 and the box shows the name with " (4)". An unused default name gets no
		/// suffix.
		/// </summary>
		private void frmCreateDirectory_Load(object sender, EventArgs e)
		{
			string name = "גזרה חדשה";
			int suffix = 2;
			if (Directory.Exists(PathToCreate + "\\" + name))
			{
				while (Directory.Exists(PathToCreate + "\\" + name + " (" + suffix + ")"))
				{
					suffix++;
				}
				name = name + " (" + suffix + ")";
			}
			txtDirectoryName.Text = name;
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
			txtDirectoryName = new System.Windows.Forms.TextBox();
			btnCreate = new System.Windows.Forms.Button();
			btnCancel = new System.Windows.Forms.Button();
			lblName = new System.Windows.Forms.Label();
			SuspendLayout();
			txtDirectoryName.Font = new System.Drawing.Font("Miriam", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 177);
			txtDirectoryName.Location = new System.Drawing.Point(13, 47);
			txtDirectoryName.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			txtDirectoryName.MaxLength = 50;
			txtDirectoryName.Name = "txtDirectoryName";
			txtDirectoryName.Size = new System.Drawing.Size(330, 30);
			txtDirectoryName.TabIndex = 0;
			btnCreate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnCreate.Font = new System.Drawing.Font("Miriam", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 177);
			btnCreate.Location = new System.Drawing.Point(181, 96);
			btnCreate.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			btnCreate.Name = "btnCreate";
			btnCreate.Size = new System.Drawing.Size(84, 39);
			btnCreate.TabIndex = 1;
			btnCreate.Text = "צור";
			btnCreate.UseVisualStyleBackColor = true;
			btnCreate.Click += new System.EventHandler(btnCreate_Click);
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			btnCancel.Font = new System.Drawing.Font("Miriam", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 177);
			btnCancel.Location = new System.Drawing.Point(71, 96);
			btnCancel.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new System.Drawing.Size(84, 39);
			btnCancel.TabIndex = 2;
			btnCancel.Text = "ביטול";
			btnCancel.UseVisualStyleBackColor = true;
			btnCancel.Click += new System.EventHandler(btnCancel_Click);
			lblName.AutoSize = true;
			lblName.Font = new System.Drawing.Font("Miriam", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 177);
			lblName.Location = new System.Drawing.Point(43, 11);
			lblName.Name = "lblName";
			lblName.Size = new System.Drawing.Size(301, 23);
			lblName.TabIndex = 3;
			lblName.Text = "נא להזין שם גזרה, ולאשר. לביטול לחץ בטל";
			base.AcceptButton = btnCreate;
			base.AutoScaleDimensions = new System.Drawing.SizeF(11f, 24f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.CancelButton = btnCancel;
			base.ClientSize = new System.Drawing.Size(356, 149);
			base.Controls.Add(lblName);
			base.Controls.Add(btnCancel);
			base.Controls.Add(btnCreate);
			base.Controls.Add(txtDirectoryName);
			base.Font = new System.Drawing.Font("Miriam", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 177);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			base.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "frmCreateDirectory";
			base.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "גזרה חדשה";
			base.TopMost = true;
			base.Load += new System.EventHandler(frmCreateDirectory_Load);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
