/*
 * Sends the text box's query to the shared server client and shows the returned table in a grid,
 * with any exception's message shown in a message box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SaferManagerConsole
{
    public class SqlViewer : Form
    {
        private IContainer components = null;
        private TextBox tbxSql;
        private Button btnRun;
        private DataGridView dgvSql;

        public SqlViewer()
        {
            InitializeComponent();
        }

        private void btnRun_Click(object sender, EventArgs e)
        {
            try
            {
                // The result is bound to the grid as it comes back; if the call throws, the grid
                // keeps its earlier data.
                dgvSql.DataSource = Globals.saferClient.GetDataTable(tbxSql.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Frees the designer container before the base form's resources.
        /// </summary>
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
            this.tbxSql = new TextBox();
            this.btnRun = new Button();
            this.dgvSql = new DataGridView();
            ((ISupportInitialize)(this.dgvSql)).BeginInit();
            this.SuspendLayout();
            // 
            // tbxSql
            // 
            this.tbxSql.Location = new Point(56, 24);
            this.tbxSql.Multiline = true;
            this.tbxSql.Name = "tbxSql";
            this.tbxSql.Size = new Size(397, 83);
            this.tbxSql.TabIndex = 0;
            // 
            // btnRun
            // 
            this.btnRun.Location = new Point(479, 24);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new Size(66, 35);
            this.btnRun.TabIndex = 1;
            this.btnRun.Text = "btnRun";
            this.btnRun.UseVisualStyleBackColor = true;
            this.btnRun.Click += new EventHandler(this.btnRun_Click);
            // 
            // dgvSql
            // 
            this.dgvSql.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSql.Location = new Point(56, 142);
            this.dgvSql.Name = "dgvSql";
            this.dgvSql.Size = new Size(532, 388);
            this.dgvSql.TabIndex = 2;
            // 
            // SqlViewer
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(616, 567);
            this.Controls.Add(this.dgvSql);
            this.Controls.Add(this.btnRun);
            this.Controls.Add(this.tbxSql);
            this.Name = "SqlViewer";
            this.Text = "SqlViewer";
            ((ISupportInitialize)(this.dgvSql)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
