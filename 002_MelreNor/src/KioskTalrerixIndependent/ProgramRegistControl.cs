/*
 * Shows this machine's hardware code and checks license keys against it with StampCodec, keeping a
 * key only when it decodes to a date no earlier than today. LoadLicense fills in the machine code
 * and its checksum, then decodes the stored key and reports its date. RegisterButton_Click runs
 * the same check on the typed key. IV must be set before either call, because both pass it to
 * TryDecodeStamp.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using App.Stamps;
using Licensing.Crypto;

namespace KioskTalrerixIndependent
{
    public class ProgramRegistControl : UserControl
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private byte[] iv;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button registerButton;
        private System.Windows.Forms.TextBox machineCodeTextBox;
        private System.Windows.Forms.Label machineCodeLabel;
        private System.Windows.Forms.Label licenseKeyLabel;
        private System.Windows.Forms.MaskedTextBox licenseKeyTextBox;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.Label keyChecksumLabel;
        private System.Windows.Forms.Label machineChecksumLabel;
        private System.Windows.Forms.TableLayoutPanel layoutPanel;
        private System.Windows.Forms.Panel contentPanel;

        public byte[] IV { get => iv; set => iv = value; }

        public ProgramRegistControl()
        {
            InitializeComponent();
        }

        public void LoadLicense()
        {
            byte[] data = HardwareFingerprint.MachineFingerprint.ComputeHardwareHash();

            // Keeps only the first 8 bytes of the hash; if the hash is shorter, Array.Resize pads
            // it with zero bytes.
            Array.Resize(ref data, 8);
            machineChecksumLabel.Text = StampCodec.SumBytes(data).ToString();

            machineCodeTextBox.Text = BitConverter.ToString(data);

            DateTime todayOrMax = new DateTime();

            String code = StampCodec.LoadText();
            
            // Decodes against the 8-byte code, while RegisterButton_Click passes the full hash.
            if (StampCodec.TryDecodeStamp(code, data, IV, out todayOrMax))
            {
                //인증일이 있다면 기한을 체크
                if (todayOrMax >= DateTime.Today)
                {
                    statusLabel.Text = CryptoHelper.DecryptResourceString(5454) + todayOrMax.ToShortDateString();
                    licenseKeyTextBox.Text = code;
                    // Registration is disabled only while the stored key's date is today or later.
                    registerButton.Enabled = false;
                    statusLabel.Visible = true;
                }
                else
                {
                    // Expired key: registerButton stays enabled so a new key can be entered.
                    statusLabel.Text = CryptoHelper.DecryptResourceString(5508) + todayOrMax.ToShortDateString();
                    licenseKeyTextBox.Text = code;
                    statusLabel.Visible = true;                    
                }

            }
        }

        private void RegisterButton_Click(Object sender, System.EventArgs e)
        {
            DateTime todayOrMax;
            
            if (StampCodec.TryDecodeStamp(licenseKeyTextBox.Text, HardwareFingerprint.MachineFingerprint.ComputeHardwareHash(), IV, out todayOrMax))
            {
                if (todayOrMax >= DateTime.Today)
                {
                    // The key is saved only when it decodes and is not expired; otherwise only a
                    // message is shown.
                    StampCodec.SaveText(licenseKeyTextBox.Text);

                    MessageBox.Show("인증완료" + todayOrMax.ToShortDateString());
                }
                else
                {
                    MessageBox.Show("인증키가 만료되었습니다. 업체로 문의해주십시요.");
                }
            }
            else
                MessageBox.Show("잘못된 인증키입니다. 인증키를 확인해 주십시요.");
        }

        private void LicenseKeyTextBox_TextChanged(Object sender, System.EventArgs e)
        {
            keyChecksumLabel.Text = "";

            // Recomputes the byte sum of the hex-parsed key on every edit.
            keyChecksumLabel.Text = StampCodec.SumBytes(StampCodec.ParseHexBytes(licenseKeyTextBox.Text)).ToString();
        }

        private void ProgramRegistControl_Load(Object sender, System.EventArgs e)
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

        /// <summary>
        /// Two-row table with content on top and the button in a fixed 41-pixel row; statusLabel
        /// starts hidden until LoadLicense shows it.
        /// </summary>
        private void InitializeComponent()
        {
            this.registerButton = new System.Windows.Forms.Button();
            this.machineCodeTextBox = new System.Windows.Forms.TextBox();
            this.machineCodeLabel = new System.Windows.Forms.Label();
            this.licenseKeyLabel = new System.Windows.Forms.Label();
            this.licenseKeyTextBox = new System.Windows.Forms.MaskedTextBox();
            this.statusLabel = new System.Windows.Forms.Label();
            this.keyChecksumLabel = new System.Windows.Forms.Label();
            this.machineChecksumLabel = new System.Windows.Forms.Label();
            this.layoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.layoutPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // registerButton
            // 
            this.registerButton.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.registerButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.registerButton.Location = new System.Drawing.Point(3, 198);
            this.registerButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.registerButton.Name = CryptoHelper.DecryptResourceString(5770);
            this.registerButton.Size = new System.Drawing.Size(90, 32);
            this.registerButton.TabIndex = 0;
            this.registerButton.Text = CryptoHelper.DecryptResourceString(5792);
            this.registerButton.UseVisualStyleBackColor = false;
            this.registerButton.Click += new System.EventHandler(this.RegisterButton_Click);
            // 
            // machineCodeTextBox
            // 
            this.machineCodeTextBox.Font = new System.Drawing.Font(CryptoHelper.DecryptResourceString(5806), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.machineCodeTextBox.Location = new System.Drawing.Point(89, 47);
            this.machineCodeTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.machineCodeTextBox.Name = CryptoHelper.DecryptResourceString(5850);
            this.machineCodeTextBox.ReadOnly = true;
            this.machineCodeTextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.machineCodeTextBox.Size = new System.Drawing.Size(216, 26);
            this.machineCodeTextBox.TabIndex = 2;
            // 
            // machineCodeLabel
            // 
            this.machineCodeLabel.AutoSize = true;
            this.machineCodeLabel.Font = new System.Drawing.Font(CryptoHelper.DecryptResourceString(5806), 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.machineCodeLabel.Location = new System.Drawing.Point(243, 23);
            this.machineCodeLabel.Name = CryptoHelper.DecryptResourceString(5880);
            this.machineCodeLabel.Size = new System.Drawing.Size(58, 17);
            this.machineCodeLabel.TabIndex = 3;
            this.machineCodeLabel.Text = CryptoHelper.DecryptResourceString(5896);
            // 
            // licenseKeyLabel
            // 
            this.licenseKeyLabel.AutoSize = true;
            this.licenseKeyLabel.Font = new System.Drawing.Font(CryptoHelper.DecryptResourceString(5806), 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.licenseKeyLabel.Location = new System.Drawing.Point(230, 80);
            this.licenseKeyLabel.Name = CryptoHelper.DecryptResourceString(5916);
            this.licenseKeyLabel.Size = new System.Drawing.Size(53, 17);
            this.licenseKeyLabel.TabIndex = 3;
            this.licenseKeyLabel.Text = CryptoHelper.DecryptResourceString(5932);
            // 
            // licenseKeyTextBox
            // 
            this.licenseKeyTextBox.Location = new System.Drawing.Point(89, 102);
            this.licenseKeyTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.licenseKeyTextBox.Mask = CryptoHelper.DecryptResourceString(5952);
            this.licenseKeyTextBox.Name = CryptoHelper.DecryptResourceString(6002);
            this.licenseKeyTextBox.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.licenseKeyTextBox.Size = new System.Drawing.Size(216, 20);
            this.licenseKeyTextBox.TabIndex = 4;
            this.licenseKeyTextBox.TextChanged += new System.EventHandler(this.LicenseKeyTextBox_TextChanged);
            // 
            // statusLabel
            // 
            this.statusLabel.Location = new System.Drawing.Point(89, 135);
            this.statusLabel.Name = CryptoHelper.DecryptResourceString(6052);
            this.statusLabel.Size = new System.Drawing.Size(216, 56);
            this.statusLabel.TabIndex = 6;
            this.statusLabel.Text = CryptoHelper.DecryptResourceString(6072);
            this.statusLabel.Visible = false;
            // 
            // keyChecksumLabel
            // 
            this.keyChecksumLabel.BackColor = System.Drawing.Color.Transparent;
            this.keyChecksumLabel.ForeColor = System.Drawing.Color.Blue;
            this.keyChecksumLabel.Location = new System.Drawing.Point(18, 106);
            this.keyChecksumLabel.Name = CryptoHelper.DecryptResourceString(6094);
            this.keyChecksumLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.keyChecksumLabel.Size = new System.Drawing.Size(65, 19);
            this.keyChecksumLabel.TabIndex = 9;
            this.keyChecksumLabel.Text = CryptoHelper.DecryptResourceString(986);
            // 
            // machineChecksumLabel
            // 
            this.machineChecksumLabel.BackColor = System.Drawing.Color.Transparent;
            this.machineChecksumLabel.ForeColor = System.Drawing.Color.Red;
            this.machineChecksumLabel.Location = new System.Drawing.Point(18, 54);
            this.machineChecksumLabel.Name = CryptoHelper.DecryptResourceString(6132);
            this.machineChecksumLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.machineChecksumLabel.Size = new System.Drawing.Size(65, 19);
            this.machineChecksumLabel.TabIndex = 10;
            this.machineChecksumLabel.Text = CryptoHelper.DecryptResourceString(6170);
            // 
            // layoutPanel
            // 
            this.layoutPanel.ColumnCount = 1;
            this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutPanel.Controls.Add(this.contentPanel, 0, 0);
            this.layoutPanel.Controls.Add(this.registerButton, 0, 1);
            this.layoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutPanel.Location = new System.Drawing.Point(0, 0);
            this.layoutPanel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.layoutPanel.Name = CryptoHelper.DecryptResourceString(3560);
            this.layoutPanel.RowCount = 2;
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 41F));
            this.layoutPanel.Size = new System.Drawing.Size(337, 235);
            this.layoutPanel.TabIndex = 11;
            // 
            // contentPanel
            // 
            this.contentPanel.Controls.Add(this.machineChecksumLabel);
            this.contentPanel.Controls.Add(this.statusLabel);
            this.contentPanel.Controls.Add(this.keyChecksumLabel);
            this.contentPanel.Controls.Add(this.machineCodeTextBox);
            this.contentPanel.Controls.Add(this.machineCodeLabel);
            this.contentPanel.Controls.Add(this.licenseKeyTextBox);
            this.contentPanel.Controls.Add(this.licenseKeyLabel);
            this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.contentPanel.Location = new System.Drawing.Point(2, 2);
            this.contentPanel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.contentPanel.Name = CryptoHelper.DecryptResourceString(6186);
            this.contentPanel.Size = new System.Drawing.Size(333, 190);
            this.contentPanel.TabIndex = 12;
            // 
            // ProgramRegistControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutPanel);
            this.Name = CryptoHelper.DecryptResourceString(6202);
            this.Size = new System.Drawing.Size(337, 235);
            this.Load += new System.EventHandler(this.ProgramRegistControl_Load);
            this.layoutPanel.ResumeLayout(false);
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
