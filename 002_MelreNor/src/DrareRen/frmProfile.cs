/*
 * A dialog that creates or edits one profile record through Globals.saferClient. The caller sets
 * IsNew and rowId before showing it. On load, an existing profile's values are copied into the
 * controls. On Save, the control values are packed into a UserProfiles object and sent to
 * CreateProfile or UpdateProfile, and DialogResult is set to OK only on success.
 */
using System;
using System.Windows.Forms;
using MelreNor.LocalSeferServerReference;
using SaferManagerConsole;

namespace DrareRen
{
    public class frmProfile : Form
    {
        /// <summary>
        /// Read in both Load and Save, so it must be set before the form is shown; the constructor
        /// defaults it to true.
        /// </summary>
        public bool IsNew;
        /// <summary>
        /// Only used when IsNew is false, as the key for GetProfile and as rowid on update.
        /// </summary>
        public long rowId;

        private System.ComponentModel.IContainer components = null;
        private TextBox txtName;
        private NumericUpDown txtMinuteCost;
        private Label lblName;
        private Label lblMinuteCost;
        private NumericUpDown txtPageBWCost;
        private Label lblPageBWCost;
        private NumericUpDown txtPageColorCost;
        private Label lblPageColorCost;
        private NumericUpDown txtDuplexBWCost;
        private Label lblDuplexBWCost;
        private NumericUpDown txtDuplexColorCost;
        private Label lblDuplexColorCost;
        private Button btnSave;
        private Button btnCancel;
        private CheckBox chkActive;
        private NumericUpDown txtDefaultCost;
        private Label lblDefaultCost;
        private Label lblTotalDays;
        private NumericUpDown txtTotalDays;
        private CheckBox chkSelfBuy;
        private GroupBox grpPurchase;
        private Label lblTotalDaysUnit;
        private Label lblDefaultCostUnit;
        private Label lblMinuteCostUnit;
        private Label lblPageBWCostUnit;
        private Label lblPageColorCostUnit;
        private Label lblDuplexBWCostUnit;
        private Label lblDuplexColorCostUnit;

        public frmProfile()
        {
            InitializeComponent();
            IsNew = true;
            rowId = -1;
        }

        private void frmProfile_Load(object sender, EventArgs e)
        {
            // New profiles keep the designer defaults: zero amounts and both checkboxes checked.
            // NumericUpDown throws ArgumentOutOfRangeException if a loaded value falls outside 0
            // to 100000.
            if (!IsNew)
            {
                var profile = Globals.saferClient.GetProfile(rowId);
                txtName.Text = profile.ProfileName;
                txtMinuteCost.Value = (decimal)profile.MinuteCost;
                txtPageBWCost.Value = (decimal)profile.PageBwCost;
                txtPageColorCost.Value = (decimal)profile.PageColorCost;
                txtDuplexBWCost.Value = (decimal)profile.DuplexBwCost;
                txtDuplexColorCost.Value = (decimal)profile.DuplexColorCost;
                txtDefaultCost.Value = (decimal)profile.ProfileCost;
                txtTotalDays.Value = profile.TotalDays;
                chkActive.Checked = profile.Allowed;
                chkSelfBuy.Checked = profile.AllowSelfBuy;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // rowid is filled in only on the update path, below.
            var newItem = new UserProfiles();
            newItem.ProfileName = txtName.Text;
            newItem.MinuteCost = decimal.ToDouble(txtMinuteCost.Value);
            newItem.PageBwCost = decimal.ToDouble(txtPageBWCost.Value);
            newItem.PageColorCost = decimal.ToDouble(txtPageColorCost.Value);
            newItem.DuplexBwCost = decimal.ToDouble(txtDuplexBWCost.Value);
            newItem.DuplexColorCost = decimal.ToDouble(txtDuplexColorCost.Value);
            newItem.ProfileCost = decimal.ToDouble(txtDefaultCost.Value);
            // txtTotalDays has no decimal places, so it converts to a whole number of days.
            newItem.TotalDays = decimal.ToInt32(txtTotalDays.Value);
            newItem.Allowed = chkActive.Checked;
            newItem.AllowSelfBuy = chkSelfBuy.Checked;

            if (IsNew)
            {
                var profileId = Globals.saferClient.CreateProfile(newItem);
                MessageBox.Show("شماره پروفایل ایجاد شده عدد زیر می باشد:\n" + profileId);
                // The create path sets OK whenever CreateProfile returns, and shows the returned
                // id to the user.
                DialogResult = DialogResult.OK;
            }
            else
            {
                newItem.rowid = rowId;
                // On a false result, no message appears and DialogResult stays unset, so the
                // dialog remains open for another try.
                if (Globals.saferClient.UpdateProfile(newItem))
                {
                    MessageBox.Show("اطلاعات پروفایل با موفقیت به روز رسانی شد");
                    DialogResult = DialogResult.OK;
                }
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

        /// <summary>
        /// btnCancel closes the dialog through its DialogResult.Cancel with no handler and no
        /// server call.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtName = new System.Windows.Forms.TextBox();
            this.txtMinuteCost = new System.Windows.Forms.NumericUpDown();
            this.lblName = new System.Windows.Forms.Label();
            this.lblMinuteCost = new System.Windows.Forms.Label();
            this.txtPageBWCost = new System.Windows.Forms.NumericUpDown();
            this.lblPageBWCost = new System.Windows.Forms.Label();
            this.txtPageColorCost = new System.Windows.Forms.NumericUpDown();
            this.lblPageColorCost = new System.Windows.Forms.Label();
            this.txtDuplexBWCost = new System.Windows.Forms.NumericUpDown();
            this.lblDuplexBWCost = new System.Windows.Forms.Label();
            this.txtDuplexColorCost = new System.Windows.Forms.NumericUpDown();
            this.lblDuplexColorCost = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.chkActive = new System.Windows.Forms.CheckBox();
            this.txtDefaultCost = new System.Windows.Forms.NumericUpDown();
            this.lblDefaultCost = new System.Windows.Forms.Label();
            this.lblTotalDays = new System.Windows.Forms.Label();
            this.txtTotalDays = new System.Windows.Forms.NumericUpDown();
            this.chkSelfBuy = new System.Windows.Forms.CheckBox();
            this.grpPurchase = new System.Windows.Forms.GroupBox();
            this.lblTotalDaysUnit = new System.Windows.Forms.Label();
            this.lblDefaultCostUnit = new System.Windows.Forms.Label();
            this.lblMinuteCostUnit = new System.Windows.Forms.Label();
            this.lblPageBWCostUnit = new System.Windows.Forms.Label();
            this.lblPageColorCostUnit = new System.Windows.Forms.Label();
            this.lblDuplexBWCostUnit = new System.Windows.Forms.Label();
            this.lblDuplexColorCostUnit = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.txtMinuteCost)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPageBWCost)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPageColorCost)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDuplexBWCost)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDuplexColorCost)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDefaultCost)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTotalDays)).BeginInit();
            this.grpPurchase.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(35, 39);
            this.txtName.Margin = new System.Windows.Forms.Padding(4);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(162, 24);
            this.txtName.TabIndex = 0;
            // 
            // txtMinuteCost
            // 
            this.txtMinuteCost.DecimalPlaces = 3;
            this.txtMinuteCost.Location = new System.Drawing.Point(114, 73);
            this.txtMinuteCost.Margin = new System.Windows.Forms.Padding(4);
            this.txtMinuteCost.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.txtMinuteCost.Name = "txtMinuteCost";
            this.txtMinuteCost.Size = new System.Drawing.Size(83, 24);
            this.txtMinuteCost.TabIndex = 1;
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(202, 42);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(76, 17);
            this.lblName.TabIndex = 2;
            this.lblName.Text = "Profile name";
            // 
            // lblMinuteCost
            // 
            this.lblMinuteCost.AutoSize = true;
            this.lblMinuteCost.Location = new System.Drawing.Point(202, 76);
            this.lblMinuteCost.Name = "lblMinuteCost";
            this.lblMinuteCost.Size = new System.Drawing.Size(72, 17);
            this.lblMinuteCost.TabIndex = 2;
            this.lblMinuteCost.Text = "Minute cost";
            // 
            // txtPageBWCost
            // 
            this.txtPageBWCost.DecimalPlaces = 3;
            this.txtPageBWCost.Location = new System.Drawing.Point(114, 105);
            this.txtPageBWCost.Margin = new System.Windows.Forms.Padding(4);
            this.txtPageBWCost.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.txtPageBWCost.Name = "txtPageBWCost";
            this.txtPageBWCost.Size = new System.Drawing.Size(83, 24);
            this.txtPageBWCost.TabIndex = 1;
            // 
            // lblPageBWCost
            // 
            this.lblPageBWCost.AutoSize = true;
            this.lblPageBWCost.Location = new System.Drawing.Point(202, 108);
            this.lblPageBWCost.Name = "lblPageBWCost";
            this.lblPageBWCost.Size = new System.Drawing.Size(114, 17);
            this.lblPageBWCost.TabIndex = 2;
            this.lblPageBWCost.Text = "B/W page cost";
            // 
            // txtPageColorCost
            // 
            this.txtPageColorCost.DecimalPlaces = 3;
            this.txtPageColorCost.Location = new System.Drawing.Point(114, 137);
            this.txtPageColorCost.Margin = new System.Windows.Forms.Padding(4);
            this.txtPageColorCost.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.txtPageColorCost.Name = "txtPageColorCost";
            this.txtPageColorCost.Size = new System.Drawing.Size(83, 24);
            this.txtPageColorCost.TabIndex = 1;
            // 
            // lblPageColorCost
            // 
            this.lblPageColorCost.AutoSize = true;
            this.lblPageColorCost.Location = new System.Drawing.Point(202, 140);
            this.lblPageColorCost.Name = "lblPageColorCost";
            this.lblPageColorCost.Size = new System.Drawing.Size(122, 17);
            this.lblPageColorCost.TabIndex = 2;
            this.lblPageColorCost.Text = "Color page cost";
            // 
            // txtDuplexBWCost
            // 
            this.txtDuplexBWCost.DecimalPlaces = 3;
            this.txtDuplexBWCost.Location = new System.Drawing.Point(114, 169);
            this.txtDuplexBWCost.Margin = new System.Windows.Forms.Padding(4);
            this.txtDuplexBWCost.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.txtDuplexBWCost.Name = "txtDuplexBWCost";
            this.txtDuplexBWCost.Size = new System.Drawing.Size(83, 24);
            this.txtDuplexBWCost.TabIndex = 1;
            // 
            // lblDuplexBWCost
            // 
            this.lblDuplexBWCost.AutoSize = true;
            this.lblDuplexBWCost.Location = new System.Drawing.Point(202, 172);
            this.lblDuplexBWCost.Name = "lblDuplexBWCost";
            this.lblDuplexBWCost.Size = new System.Drawing.Size(108, 17);
            this.lblDuplexBWCost.TabIndex = 2;
            this.lblDuplexBWCost.Text = "B/W duplex cost";
            // 
            // txtDuplexColorCost
            // 
            this.txtDuplexColorCost.DecimalPlaces = 3;
            this.txtDuplexColorCost.Location = new System.Drawing.Point(114, 201);
            this.txtDuplexColorCost.Margin = new System.Windows.Forms.Padding(4);
            this.txtDuplexColorCost.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.txtDuplexColorCost.Name = "txtDuplexColorCost";
            this.txtDuplexColorCost.Size = new System.Drawing.Size(83, 24);
            this.txtDuplexColorCost.TabIndex = 1;
            // 
            // lblDuplexColorCost
            // 
            this.lblDuplexColorCost.AutoSize = true;
            this.lblDuplexColorCost.Location = new System.Drawing.Point(202, 204);
            this.lblDuplexColorCost.Name = "lblDuplexColorCost";
            this.lblDuplexColorCost.Size = new System.Drawing.Size(116, 17);
            this.lblDuplexColorCost.TabIndex = 2;
            this.lblDuplexColorCost.Text = "Color duplex cost";
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(188, 423);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(96, 28);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(86, 423);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 28);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // chkActive
            // 
            this.chkActive.AutoSize = true;
            this.chkActive.Checked = true;
            this.chkActive.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkActive.Location = new System.Drawing.Point(102, 253);
            this.chkActive.Name = "chkActive";
            this.chkActive.Size = new System.Drawing.Size(211, 21);
            this.chkActive.TabIndex = 5;
            this.chkActive.Text = "Profile is active";
            this.chkActive.UseVisualStyleBackColor = true;
            // 
            // txtDefaultCost
            // 
            this.txtDefaultCost.DecimalPlaces = 3;
            this.txtDefaultCost.Location = new System.Drawing.Point(90, 22);
            this.txtDefaultCost.Margin = new System.Windows.Forms.Padding(4);
            this.txtDefaultCost.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.txtDefaultCost.Name = "txtDefaultCost";
            this.txtDefaultCost.Size = new System.Drawing.Size(83, 24);
            this.txtDefaultCost.TabIndex = 1;
            // 
            // lblDefaultCost
            // 
            this.lblDefaultCost.AutoSize = true;
            this.lblDefaultCost.Location = new System.Drawing.Point(178, 25);
            this.lblDefaultCost.Name = "lblDefaultCost";
            this.lblDefaultCost.Size = new System.Drawing.Size(87, 17);
            this.lblDefaultCost.TabIndex = 2;
            this.lblDefaultCost.Text = "Profile cost";
            // 
            // lblTotalDays
            // 
            this.lblTotalDays.AutoSize = true;
            this.lblTotalDays.Location = new System.Drawing.Point(178, 56);
            this.lblTotalDays.Name = "lblTotalDays";
            this.lblTotalDays.Size = new System.Drawing.Size(169, 17);
            this.lblTotalDays.TabIndex = 7;
            this.lblTotalDays.Text = "Validity (days)";
            // 
            // txtTotalDays
            // 
            this.txtTotalDays.Location = new System.Drawing.Point(90, 53);
            this.txtTotalDays.Margin = new System.Windows.Forms.Padding(4);
            this.txtTotalDays.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.txtTotalDays.Name = "txtTotalDays";
            this.txtTotalDays.Size = new System.Drawing.Size(83, 24);
            this.txtTotalDays.TabIndex = 6;
            // 
            // chkSelfBuy
            // 
            this.chkSelfBuy.AutoSize = true;
            this.chkSelfBuy.Checked = true;
            this.chkSelfBuy.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSelfBuy.Location = new System.Drawing.Point(25, 88);
            this.chkSelfBuy.Name = "chkSelfBuy";
            this.chkSelfBuy.Size = new System.Drawing.Size(148, 21);
            this.chkSelfBuy.TabIndex = 5;
            this.chkSelfBuy.Text = "Allow self-purchase";
            this.chkSelfBuy.UseVisualStyleBackColor = true;
            // 
            // grpPurchase
            // 
            this.grpPurchase.Controls.Add(this.lblTotalDaysUnit);
            this.grpPurchase.Controls.Add(this.lblDefaultCostUnit);
            this.grpPurchase.Controls.Add(this.lblTotalDays);
            this.grpPurchase.Controls.Add(this.txtTotalDays);
            this.grpPurchase.Controls.Add(this.chkSelfBuy);
            this.grpPurchase.Controls.Add(this.lblDefaultCost);
            this.grpPurchase.Controls.Add(this.txtDefaultCost);
            this.grpPurchase.Location = new System.Drawing.Point(16, 287);
            this.grpPurchase.Name = "grpPurchase";
            this.grpPurchase.Size = new System.Drawing.Size(360, 122);
            this.grpPurchase.TabIndex = 8;
            this.grpPurchase.TabStop = false;
            this.grpPurchase.Text = "Purchase";
            // 
            // lblTotalDaysUnit
            // 
            this.lblTotalDaysUnit.AutoSize = true;
            this.lblTotalDaysUnit.Location = new System.Drawing.Point(63, 55);
            this.lblTotalDaysUnit.Name = "lblTotalDaysUnit";
            this.lblTotalDaysUnit.Size = new System.Drawing.Size(20, 17);
            this.lblTotalDaysUnit.TabIndex = 9;
            this.lblTotalDaysUnit.Text = "unit";
            // 
            // lblDefaultCostUnit
            // 
            this.lblDefaultCostUnit.AutoSize = true;
            this.lblDefaultCostUnit.Location = new System.Drawing.Point(63, 25);
            this.lblDefaultCostUnit.Name = "lblDefaultCostUnit";
            this.lblDefaultCostUnit.Size = new System.Drawing.Size(20, 17);
            this.lblDefaultCostUnit.TabIndex = 9;
            this.lblDefaultCostUnit.Text = "unit";
            // 
            // lblMinuteCostUnit
            // 
            this.lblMinuteCostUnit.AutoSize = true;
            this.lblMinuteCostUnit.Location = new System.Drawing.Point(90, 76);
            this.lblMinuteCostUnit.Name = "lblMinuteCostUnit";
            this.lblMinuteCostUnit.Size = new System.Drawing.Size(20, 17);
            this.lblMinuteCostUnit.TabIndex = 9;
            this.lblMinuteCostUnit.Text = "unit";
            // 
            // lblPageBWCostUnit
            // 
            this.lblPageBWCostUnit.AutoSize = true;
            this.lblPageBWCostUnit.Location = new System.Drawing.Point(90, 108);
            this.lblPageBWCostUnit.Name = "lblPageBWCostUnit";
            this.lblPageBWCostUnit.Size = new System.Drawing.Size(20, 17);
            this.lblPageBWCostUnit.TabIndex = 9;
            this.lblPageBWCostUnit.Text = "unit";
            // 
            // lblPageColorCostUnit
            // 
            this.lblPageColorCostUnit.AutoSize = true;
            this.lblPageColorCostUnit.Location = new System.Drawing.Point(90, 140);
            this.lblPageColorCostUnit.Name = "lblPageColorCostUnit";
            this.lblPageColorCostUnit.Size = new System.Drawing.Size(20, 17);
            this.lblPageColorCostUnit.TabIndex = 9;
            this.lblPageColorCostUnit.Text = "unit";
            // 
            // lblDuplexBWCostUnit
            // 
            this.lblDuplexBWCostUnit.AutoSize = true;
            this.lblDuplexBWCostUnit.Location = new System.Drawing.Point(90, 173);
            this.lblDuplexBWCostUnit.Name = "lblDuplexBWCostUnit";
            this.lblDuplexBWCostUnit.Size = new System.Drawing.Size(20, 17);
            this.lblDuplexBWCostUnit.TabIndex = 9;
            this.lblDuplexBWCostUnit.Text = "unit";
            // 
            // lblDuplexColorCostUnit
            // 
            this.lblDuplexColorCostUnit.AutoSize = true;
            this.lblDuplexColorCostUnit.Location = new System.Drawing.Point(90, 205);
            this.lblDuplexColorCostUnit.Name = "lblDuplexColorCostUnit";
            this.lblDuplexColorCostUnit.Size = new System.Drawing.Size(20, 17);
            this.lblDuplexColorCostUnit.TabIndex = 9;
            this.lblDuplexColorCostUnit.Text = "unit";
            // 
            // frmProfile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(393, 480);
            this.Controls.Add(this.lblDuplexColorCostUnit);
            this.Controls.Add(this.lblDuplexBWCostUnit);
            this.Controls.Add(this.lblPageColorCostUnit);
            this.Controls.Add(this.lblPageBWCostUnit);
            this.Controls.Add(this.lblMinuteCostUnit);
            this.Controls.Add(this.grpPurchase);
            this.Controls.Add(this.chkActive);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.lblDuplexColorCost);
            this.Controls.Add(this.lblDuplexBWCost);
            this.Controls.Add(this.lblPageColorCost);
            this.Controls.Add(this.lblPageBWCost);
            this.Controls.Add(this.lblMinuteCost);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtDuplexColorCost);
            this.Controls.Add(this.txtDuplexBWCost);
            this.Controls.Add(this.txtPageColorCost);
            this.Controls.Add(this.txtPageBWCost);
            this.Controls.Add(this.txtMinuteCost);
            this.Controls.Add(this.txtName);
            this.Font = new System.Drawing.Font(this.Font.FontFamily, 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProfile";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.Text = "Profile";
            this.Load += new System.EventHandler(this.frmProfile_Load);
            ((System.ComponentModel.ISupportInitialize)(this.txtMinuteCost)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPageBWCost)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPageColorCost)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDuplexBWCost)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDuplexColorCost)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDefaultCost)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTotalDays)).EndInit();
            this.grpPurchase.ResumeLayout(false);
            this.grpPurchase.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
