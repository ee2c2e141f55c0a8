/*
 * Test form that tries three server logins and appends the logged-in user's name and profile
 * details to a multiline result box. The first login takes an ID number with the first card field,
 * the second takes the same ID number with the second card field through LoginNedarimUser, and the
 * third takes a chip value. Each handler calls the shared server client, then fetches the profile
 * by the returned user's Profile value. Output is only appended to tbxResult, so results from
 * repeated attempts pile up.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MelreNor.LocalSeferServerReference;

namespace SaferManagerConsole
{
    public class frmTestLogin : Form
    {
        private IContainer components = null;
        private TextBox tbxIdNumber;
        private TextBox tbxCreditCard;
        private Button btnLogin;
        private Button btnLoginNedarim;
        private Label lblIdNumber;
        private Label lblCreditCard;
        private TextBox tbxCreditCard2;
        private Label lblCreditCard2;
        private TextBox tbxResult;
        private Label lblChip;
        private TextBox tbxChip;
        private Button btnLoginChip;

        public frmTestLogin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Empty handler, wired to Load in InitializeComponent.
        /// </summary>
        private void frmTestLogin_Load(object sender, EventArgs e)
        {

        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            // Starts at 0; the out argument overwrites it with the server's result code.
            int result = 0;
            // Only an unreachable-endpoint error is caught here; other exceptions from the login
            // or profile calls leave the handler.
            try {
                LoginUserDetails UserDetails = Globals.saferClient.LoginUser(out result, tbxIdNumber.Text, tbxCreditCard.Text);

                // Details are logged only for a nonzero result; a zero result logs nothing.
                if (result != 0) {
                    AddToLog(UserDetails.LastName);
                    UserProfiles Profile = Globals.saferClient.GetProfile(UserDetails.Profile);
                    AddToLog("ProfileMinutes: " + Profile.MinuteCost.ToString());
                    AddToLog("Profile Name: " + Profile.ProfileName);
                    AddToLog("ProfileCost: " + Profile.ProfileCost.ToString());
                }
            } catch (System.ServiceModel.EndpointNotFoundException ex) {
                MessageBox.Show(ex.Message);
            }

        }

        private void btnLoginNedarim_Click(object sender, EventArgs e)
        {
            int result = 0;
            // Unlike btnLogin_Click, there is no try/catch here, so any service exception escapes
            // the click handler.
            LoginUserDetails UserDetails = Globals.saferClient.LoginNedarimUser(out result, tbxIdNumber.Text, tbxCreditCard2.Text);

            if (result != 0) {
                AddToLog(UserDetails.LastName);
                UserProfiles Profile = Globals.saferClient.GetProfile(UserDetails.Profile);
                AddToLog("ProfileMinutes: " + Profile.MinuteCost.ToString());
                AddToLog("Profile Name: " + Profile.ProfileName);
                AddToLog("ProfileCost: " + Profile.ProfileCost.ToString());
            }
        }

        private void AddToLog(object txt)
        {
            // Appends a CRLF-terminated line; txt must be non-null because ToString is called on
            // it.
            tbxResult.Text += txt.ToString() + "\r\n";
        }

        /// <summary>
        /// Logs more fields than the other handlers, including rowid, account type and user type,
        /// and does not check any result code.
        /// </summary>
        private void LoginResult(LoginUserDetails userDetails)
        {
            AddToLog(userDetails.LastName);
            AddToLog("UserId: " + userDetails.rowid.ToString());
            UserProfiles Profile = Globals.saferClient.GetProfile(userDetails.Profile);
            AddToLog("ProfileMinutes: " + Profile.MinuteCost.ToString());
            AddToLog("Profile Name: " + Profile.ProfileName);
            AddToLog("ProfileCost: " + Profile.ProfileCost.ToString());
            AddToLog("Account type: " + userDetails.AccountType.ToString());
            AddToLog("User Type: " + userDetails.UserType.ToString());
        
        }

        private void btnLoginChip_Click(object sender, EventArgs e)
        {
            try {
                int result = 0;
                LoginUserDetails UserDetails = Globals.saferClient.LoginUserByChip(out result, tbxChip.Text);
                // The result is logged and LoginResult runs whatever the code is; any exception
                // from either lands in the message box.
                AddToLog("Result: " + result.ToString());
                LoginResult(UserDetails);
            } catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls; the form lays out right to left, and the three buttons are the only
        /// controls given click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbxIdNumber = new TextBox();
            this.tbxCreditCard = new TextBox();
            this.btnLogin = new Button();
            this.btnLoginNedarim = new Button();
            this.lblIdNumber = new Label();
            this.lblCreditCard = new Label();
            this.tbxCreditCard2 = new TextBox();
            this.lblCreditCard2 = new Label();
            this.tbxResult = new TextBox();
            this.lblChip = new Label();
            this.tbxChip = new TextBox();
            this.btnLoginChip = new Button();
            this.SuspendLayout();
            // 
            // tbxIdNumber
            // 
            this.tbxIdNumber.Location = new Point(35, 33);
            this.tbxIdNumber.Name = "tbxIdNumber";
            this.tbxIdNumber.Size = new Size(160, 20);
            this.tbxIdNumber.TabIndex = 0;
            // 
            // tbxCreditCard
            // 
            this.tbxCreditCard.Location = new Point(35, 62);
            this.tbxCreditCard.Name = "tbxCreditCard";
            this.tbxCreditCard.Size = new Size(160, 20);
            this.tbxCreditCard.TabIndex = 0;
            // 
            // btnLogin
            // 
            this.btnLogin.Location = new Point(140, 151);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new Size(83, 24);
            this.btnLogin.TabIndex = 1;
            this.btnLogin.Text = "Login";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new EventHandler(this.btnLogin_Click);
            // 
            // btnLoginNedarim
            // 
            this.btnLoginNedarim.Location = new Point(140, 181);
            this.btnLoginNedarim.Name = "btnLoginNedarim";
            this.btnLoginNedarim.Size = new Size(83, 24);
            this.btnLoginNedarim.TabIndex = 1;
            this.btnLoginNedarim.Text = "Login Nedarim";
            this.btnLoginNedarim.UseVisualStyleBackColor = true;
            this.btnLoginNedarim.Click += new EventHandler(this.btnLoginNedarim_Click);
            // 
            // lblIdNumber
            // 
            this.lblIdNumber.AutoSize = true;
            this.lblIdNumber.Location = new Point(203, 37);
            this.lblIdNumber.Name = "lblIdNumber";
            this.lblIdNumber.Size = new Size(65, 13);
            this.lblIdNumber.TabIndex = 2;
            this.lblIdNumber.Text = "ID Number";
            // 
            // lblCreditCard
            // 
            this.lblCreditCard.AutoSize = true;
            this.lblCreditCard.Location = new Point(203, 66);
            this.lblCreditCard.Name = "lblCreditCard";
            this.lblCreditCard.Size = new Size(41, 13);
            this.lblCreditCard.TabIndex = 2;
            this.lblCreditCard.Text = "Card";
            // 
            // tbxCreditCard2
            // 
            this.tbxCreditCard2.Location = new Point(35, 88);
            this.tbxCreditCard2.Name = "tbxCreditCard2";
            this.tbxCreditCard2.Size = new Size(160, 20);
            this.tbxCreditCard2.TabIndex = 0;
            // 
            // lblCreditCard2
            // 
            this.lblCreditCard2.AutoSize = true;
            this.lblCreditCard2.Location = new Point(203, 92);
            this.lblCreditCard2.Name = "lblCreditCard2";
            this.lblCreditCard2.Size = new Size(23, 13);
            this.lblCreditCard2.TabIndex = 2;
            this.lblCreditCard2.Text = "lblCreditCard2";
            // 
            // tbxResult
            // 
            this.tbxResult.Location = new Point(35, 212);
            this.tbxResult.Multiline = true;
            this.tbxResult.Name = "tbxResult";
            this.tbxResult.Size = new Size(178, 263);
            this.tbxResult.TabIndex = 3;
            // 
            // lblChip
            // 
            this.lblChip.AutoSize = true;
            this.lblChip.Location = new Point(203, 118);
            this.lblChip.Name = "lblChip";
            this.lblChip.Size = new Size(28, 13);
            this.lblChip.TabIndex = 5;
            this.lblChip.Text = "Chip";
            // 
            // tbxChip
            // 
            this.tbxChip.Location = new Point(35, 114);
            this.tbxChip.Name = "tbxChip";
            this.tbxChip.Size = new Size(160, 20);
            this.tbxChip.TabIndex = 4;
            // 
            // btnLoginChip
            // 
            this.btnLoginChip.Location = new Point(51, 151);
            this.btnLoginChip.Name = "btnLoginChip";
            this.btnLoginChip.Size = new Size(83, 24);
            this.btnLoginChip.TabIndex = 1;
            this.btnLoginChip.Text = "Login Chip";
            this.btnLoginChip.UseVisualStyleBackColor = true;
            this.btnLoginChip.Click += new EventHandler(this.btnLoginChip_Click);
            // 
            // frmTestLogin
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(284, 501);
            this.Controls.Add(this.lblChip);
            this.Controls.Add(this.tbxChip);
            this.Controls.Add(this.tbxResult);
            this.Controls.Add(this.lblCreditCard2);
            this.Controls.Add(this.lblCreditCard);
            this.Controls.Add(this.lblIdNumber);
            this.Controls.Add(this.btnLoginNedarim);
            this.Controls.Add(this.btnLoginChip);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.tbxCreditCard2);
            this.Controls.Add(this.tbxCreditCard);
            this.Controls.Add(this.tbxIdNumber);
            this.Name = "frmTestLogin";
            this.RightToLeft = RightToLeft.Yes;
            this.Text = "frmTestLogin";
            this.Load += new EventHandler(this.frmTestLogin_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
