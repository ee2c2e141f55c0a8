/*
 * Asks for a password in a masked text box, where Enter triggers OK and Escape triggers Cancel. OK
 * copies the text into Password, clears the box and closes with DialogResult.OK. Cancel closes
 * with DialogResult.Cancel.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace MelreNor.Forms
{
  public class frmPassword : Form
  {
    [DebuggerNonUserCode]
    public frmPassword()
    {
      components = null;
      InitializeComponent();
    }

    /// <summary>
    /// Set only by btnOk_Click; after a cancel it keeps its earlier value, which is null on a new
    /// form.
    /// </summary>
    public string Password { get; private set; }

    private void btnCancel_Click(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
      Password = textBoxPassword.Text;
      // Clearing the box leaves the entered text only in Password.
      textBoxPassword.Text = "";
      DialogResult = DialogResult.OK;
      Close();
    }

    private void frmPassword_Load(object sender, EventArgs e)
    {
    }

    [DebuggerNonUserCode]
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    [DebuggerStepThrough]
    private void InitializeComponent()
    {
      btnOk = new Button();
      btnCancel = new Button();
      textBoxPassword = new TextBox();
      label1 = new Label();
      SuspendLayout();
      btnOk.Location = new System.Drawing.Point(144, 88);
      btnOk.Margin = new Padding(3, 4, 3, 4);
      btnOk.Name = Licensing.Crypto.CryptoHelper.DecryptResourceString(18896);
      btnOk.Size = new System.Drawing.Size(78, 31);
      btnOk.TabIndex = 1;
      btnOk.Text = Licensing.Crypto.CryptoHelper.DecryptResourceString(31048);
      btnOk.UseVisualStyleBackColor = true;
      btnOk.Click += btnOk_Click;
      btnCancel.DialogResult = DialogResult.Cancel;
      btnCancel.Location = new System.Drawing.Point(34, 88);
      btnCancel.Margin = new Padding(3, 4, 3, 4);
      btnCancel.Name = Licensing.Crypto.CryptoHelper.DecryptResourceString(14906);
      btnCancel.Size = new System.Drawing.Size(78, 31);
      btnCancel.TabIndex = 2;
      btnCancel.Text = Licensing.Crypto.CryptoHelper.DecryptResourceString(14928);
      btnCancel.UseVisualStyleBackColor = true;
      btnCancel.Click += btnCancel_Click;
      textBoxPassword.Location = new System.Drawing.Point(35, 44);
      textBoxPassword.Margin = new Padding(3, 4, 3, 4);
      textBoxPassword.Name = Licensing.Crypto.CryptoHelper.DecryptResourceString(35588);
      textBoxPassword.Size = new System.Drawing.Size(187, 24);
      textBoxPassword.TabIndex = 0;
      textBoxPassword.UseSystemPasswordChar = true;
      label1.Dock = DockStyle.Top;
      label1.Location = new System.Drawing.Point(0, 0);
      label1.Name = Licensing.Crypto.CryptoHelper.DecryptResourceString(5880);
      label1.Size = new System.Drawing.Size(265, 32);
      label1.TabIndex = 3;
      label1.Text = Licensing.Crypto.CryptoHelper.DecryptResourceString(35614);
      label1.TextAlign = ContentAlignment.MiddleCenter;
      AcceptButton = btnOk;
      AutoScaleDimensions = new System.Drawing.SizeF(7f, 16f);
      AutoScaleMode = AutoScaleMode.Font;
      CancelButton = btnCancel;
      ClientSize = new System.Drawing.Size(265, 125);
      Controls.Add(label1);
      Controls.Add(textBoxPassword);
      Controls.Add(btnCancel);
      Controls.Add(btnOk);
      Font = new Font(Licensing.Crypto.CryptoHelper.DecryptResourceString(3544), 10f, FontStyle.Regular, GraphicsUnit.Point, 177);
      FormBorderStyle = FormBorderStyle.FixedSingle;
      Margin = new Padding(3, 4, 3, 4);
      MaximizeBox = false;
      MinimizeBox = false;
      Name = Licensing.Crypto.CryptoHelper.DecryptResourceString(35650);
      RightToLeft = RightToLeft.Yes;
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterScreen;
      Text = Licensing.Crypto.CryptoHelper.DecryptResourceString(30934);
      Load += frmPassword_Load;
      ResumeLayout(false);
      PerformLayout();
    }

    private IContainer components;

    private Button btnOk;

    private Button btnCancel;

    private TextBox textBoxPassword;

    private Label label1;
  }
}
