using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DrareRen;

namespace SaferManagerConsole
{
    /// <summary>
    /// The manager console: the server's pricing profiles, and the SQL viewer and test logins.
    /// </summary>
    public class frmMain : Form
    {
        private IContainer components = null;
        private DataGridView dgvProfiles;
        private Button btnNewProfile;
        private Button btnEditProfile;
        private Button btnSqlViewer;
        private Button btnTestLogin;

        public frmMain()
        {
            InitializeComponent();
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            LoadProfiles();
        }

        private void LoadProfiles()
        {
            try
            {
                // Each run replaces the whole data source, so the selection and the scroll
                // position are lost.
                dgvProfiles.DataSource = Globals.saferClient.GetProfiles();
            }
            catch (Exception ex)
            {
                // On failure the grid keeps whatever it showed before.
                MessageBox.Show(ex.Message);
            }
        }

        private void btnNewProfile_Click(object sender, EventArgs e)
        {
            // Reloads only on OK, so a cancelled dialog leaves the grid unchanged.
            if (new frmProfile().ShowDialog(this) == DialogResult.OK)
                LoadProfiles();
        }

        private void btnEditProfile_Click(object sender, EventArgs e)
        {
            // No current row when the grid is empty.
            if (dgvProfiles.CurrentRow == null)
                return;
            // The cast holds only when the data source is a DataTable or a DataView. Any other
            // source makes it throw.
            DataRowView row = (DataRowView)dgvProfiles.CurrentRow.DataBoundItem;
            if (new frmProfile { IsNew = false, rowId = Convert.ToInt64(row["rowid"]) }.ShowDialog(this) == DialogResult.OK)
                LoadProfiles();
        }

        private void btnSqlViewer_Click(object sender, EventArgs e)
        {
            // Modeless, so several viewers can stay open beside the console.
            new SqlViewer().Show();
        }

        private void btnTestLogin_Click(object sender, EventArgs e)
        {
            new frmTestLogin().Show();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.dgvProfiles = new DataGridView();
            this.btnNewProfile = new Button();
            this.btnEditProfile = new Button();
            this.btnSqlViewer = new Button();
            this.btnTestLogin = new Button();
            ((ISupportInitialize)(this.dgvProfiles)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvProfiles
            // 
            this.dgvProfiles.AllowUserToAddRows = false;
            this.dgvProfiles.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvProfiles.Location = new Point(12, 56);
            this.dgvProfiles.MultiSelect = false;
            this.dgvProfiles.Name = "dgvProfiles";
            this.dgvProfiles.ReadOnly = true;
            this.dgvProfiles.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvProfiles.Size = new Size(592, 380);
            this.dgvProfiles.TabIndex = 4;
            // 
            // btnNewProfile
            // 
            this.btnNewProfile.Location = new Point(12, 12);
            this.btnNewProfile.Name = "btnNewProfile";
            this.btnNewProfile.Size = new Size(100, 30);
            this.btnNewProfile.TabIndex = 0;
            this.btnNewProfile.Text = "New Profile";
            this.btnNewProfile.UseVisualStyleBackColor = true;
            this.btnNewProfile.Click += new EventHandler(this.btnNewProfile_Click);
            // 
            // btnEditProfile
            // 
            this.btnEditProfile.Location = new Point(118, 12);
            this.btnEditProfile.Name = "btnEditProfile";
            this.btnEditProfile.Size = new Size(100, 30);
            this.btnEditProfile.TabIndex = 1;
            this.btnEditProfile.Text = "Edit Profile";
            this.btnEditProfile.UseVisualStyleBackColor = true;
            this.btnEditProfile.Click += new EventHandler(this.btnEditProfile_Click);
            // 
            // btnSqlViewer
            // 
            this.btnSqlViewer.Location = new Point(398, 12);
            this.btnSqlViewer.Name = "btnSqlViewer";
            this.btnSqlViewer.Size = new Size(100, 30);
            this.btnSqlViewer.TabIndex = 2;
            this.btnSqlViewer.Text = "SQL";
            this.btnSqlViewer.UseVisualStyleBackColor = true;
            this.btnSqlViewer.Click += new EventHandler(this.btnSqlViewer_Click);
            // 
            // btnTestLogin
            // 
            this.btnTestLogin.Location = new Point(504, 12);
            this.btnTestLogin.Name = "btnTestLogin";
            this.btnTestLogin.Size = new Size(100, 30);
            this.btnTestLogin.TabIndex = 3;
            this.btnTestLogin.Text = "Test Login";
            this.btnTestLogin.UseVisualStyleBackColor = true;
            this.btnTestLogin.Click += new EventHandler(this.btnTestLogin_Click);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(616, 448);
            this.Controls.Add(this.dgvProfiles);
            this.Controls.Add(this.btnTestLogin);
            this.Controls.Add(this.btnSqlViewer);
            this.Controls.Add(this.btnEditProfile);
            this.Controls.Add(this.btnNewProfile);
            this.Name = "frmMain";
            this.Text = "Safer Manager Console";
            this.Load += new EventHandler(this.frmMain_Load);
            ((ISupportInitialize)(this.dgvProfiles)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
