using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MelreNor.Forms
{
    /// <summary>
    /// Adds or edits a program of the task bar. frmManag fills the boxes before ShowDialog and
    /// reads them back when the dialog returns OK.
    /// </summary>
    public class frmProgram : Form
    {
        public TextBox txtTitle;
        public TextBox txtMainWindowTitle;
        public TextBox txtMainWindowClassName;
        public TextBox txtPath;
        public TextBox txtArgumants;
        public CheckBox checkBoxSecured;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// These lists have no box of their own; they are handed back as they were given.
        /// </summary>
        public List<string> MenuItemsToRemove { get; set; }

        public List<string> SubProcesses { get; set; }

        private bool isEditMode;

        /// <summary>
        /// The title tells adding from editing.
        /// </summary>
        public bool IsEditMode
        {
            get { return isEditMode; }
            set
            {
                isEditMode = value;
                Text = value ? "עריכת תוכנה" : "הוספת תוכנה";
            }
        }

        public frmProgram()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            txtTitle = new TextBox { Width = 300 };
            txtMainWindowTitle = new TextBox { Width = 300 };
            txtMainWindowClassName = new TextBox { Width = 300 };
            txtPath = new TextBox { Width = 300 };
            txtArgumants = new TextBox { Width = 300 };
            checkBoxSecured = new CheckBox { Text = "מוגן", AutoSize = true };
            btnOK = new Button { Text = "אישור", DialogResult = DialogResult.OK };
            btnCancel = new Button { Text = "ביטול", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel flow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            flow.Controls.AddRange(new Control[] {
                new Label { Text = "כותרת", AutoSize = true }, txtTitle,
                new Label { Text = "כותרת החלון הראשי", AutoSize = true }, txtMainWindowTitle,
                new Label { Text = "מחלקת החלון הראשי", AutoSize = true }, txtMainWindowClassName,
                new Label { Text = "נתיב", AutoSize = true }, txtPath,
                new Label { Text = "פרמטרים", AutoSize = true }, txtArgumants,
                checkBoxSecured, btnOK, btnCancel });
            Controls.Add(flow);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(340, 420);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Text = "הוספת תוכנה";
        }
    }
}
