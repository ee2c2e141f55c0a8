/*
 * Shows a right-to-left window with a large heading across the top and a list box that collects
 * log lines. Callers add lines through LogEvent, which is only set once the form's Load event has
 * run.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace MelreNor.Forms
{
  public class frmLoading : Form
  {
    public delegate void StringParamaterDel(string text);

    [DebuggerNonUserCode]
    public frmLoading()
    {
      components = null;
      InitializeComponent();
    }

    public StringParamaterDel LogEvent;

    private void frmLoading_Load(object sender, EventArgs e)
    {
      // LogEvent is assigned here rather than in the constructor, so it stays null until the form
      // is first loaded, and invoking it before then throws.
      LogEvent = delegate (string log)
      {
        listBoxLog.Items.Add(log);
      };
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
      listBoxLog = new ListBox();
      label1 = new Label();
      SuspendLayout();
      listBoxLog.FormattingEnabled = true;
      listBoxLog.ItemHeight = 22;
      listBoxLog.Location = new Point(223, 242);
      listBoxLog.Name = Licensing.Crypto.CryptoHelper.DecryptResourceString(35478);
      listBoxLog.Size = new Size(398, 466);
      listBoxLog.TabIndex = 0;
      label1.Dock = DockStyle.Top;
      label1.Font = new Font(Licensing.Crypto.CryptoHelper.DecryptResourceString(3544), 30f, FontStyle.Regular, GraphicsUnit.Point, 177);
      label1.Location = new Point(0, 0);
      label1.Name = Licensing.Crypto.CryptoHelper.DecryptResourceString(5880);
      label1.Size = new Size(867, 198);
      label1.TabIndex = 1;
      label1.Text = Licensing.Crypto.CryptoHelper.DecryptResourceString(35502);
      label1.TextAlign = ContentAlignment.MiddleCenter;
      AutoScaleDimensions = new SizeF(9f, 22f);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(867, 784);
      Controls.Add(label1);
      Controls.Add(listBoxLog);
      Font = new Font(Licensing.Crypto.CryptoHelper.DecryptResourceString(3544), 10f, FontStyle.Regular, GraphicsUnit.Point, 177);
      Margin = new Padding(4);
      Name = Licensing.Crypto.CryptoHelper.DecryptResourceString(35564);
      RightToLeft = RightToLeft.Yes;
      Text = Licensing.Crypto.CryptoHelper.DecryptResourceString(35564);
      Load += frmLoading_Load;
      ResumeLayout(false);
    }

    private IContainer components;

    private Label label1;

    public ListBox listBoxLog;
  }
}
