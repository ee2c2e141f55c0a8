using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelreNor.Forms
{
    /// <summary>
    /// Edits the costs of one printer. The boxes are filled from CurrentPrinterSettings when the
    /// dialog opens and written back into that same object on OK; Cancel leaves it unchanged.
    /// </summary>
    public class frmPrinterSettings : Form
    {
        private TextBox txtPrinterTitle;
        private TextBox txtRealPrinterName;
        private CheckBox chkCanDuplex;
        private CheckBox chkCanColor;
        private CheckBox chkIsFreePrinter;
        private NumericUpDown numBlackPageCost;
        private NumericUpDown numColorPageCost;
        private NumericUpDown numBlackDuplexPageCost;
        private NumericUpDown numColorDuplexPageCost;
        private Button btnOK;
        private Button btnCancel;

        public PrinterSettings CurrentPrinterSettings { get; set; }

        public frmPrinterSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// CurrentPrinterSettings must be set before the dialog is shown, or this throws on load.
        /// Each cost must lie within 0 to 10000, the boxes' range. A stored cost of 12000 makes the
        /// Value assignment throw ArgumentOutOfRangeException.
        /// </summary>
        private void FormLoad(object sender, EventArgs e)
        {
            txtPrinterTitle.Text = CurrentPrinterSettings.PrinterTitle;
            txtRealPrinterName.Text = CurrentPrinterSettings.RealPrinterName;
            chkCanDuplex.Checked = CurrentPrinterSettings.CanDuplex;
            chkCanColor.Checked = CurrentPrinterSettings.CanColor;
            chkIsFreePrinter.Checked = CurrentPrinterSettings.IsFreePrinter;
            numBlackPageCost.Value = CurrentPrinterSettings.BlackPageCost;
            numColorPageCost.Value = CurrentPrinterSettings.ColorPageCost;
            numBlackDuplexPageCost.Value = CurrentPrinterSettings.BlackDuplexPageCost;
            numColorDuplexPageCost.Value = CurrentPrinterSettings.ColorDuplexPageCost;
        }

        /// <summary>
        /// Enter also runs this, because btnOK is the AcceptButton. Cancel or Escape closes without
        /// it, so the object keeps its loaded values.
        /// </summary>
        private void OKClick(object sender, EventArgs e)
        {
            CurrentPrinterSettings.PrinterTitle = txtPrinterTitle.Text;
            CurrentPrinterSettings.RealPrinterName = txtRealPrinterName.Text;
            CurrentPrinterSettings.CanDuplex = chkCanDuplex.Checked;
            CurrentPrinterSettings.CanColor = chkCanColor.Checked;
            CurrentPrinterSettings.IsFreePrinter = chkIsFreePrinter.Checked;
            // The boxes have no decimal places, so the cast to int drops nothing. A box showing
            // 250 stores 250.
            CurrentPrinterSettings.BlackPageCost = (int)numBlackPageCost.Value;
            CurrentPrinterSettings.ColorPageCost = (int)numColorPageCost.Value;
            CurrentPrinterSettings.BlackDuplexPageCost = (int)numBlackDuplexPageCost.Value;
            CurrentPrinterSettings.ColorDuplexPageCost = (int)numColorDuplexPageCost.Value;
        }

        /// <summary>
        /// The cost boxes range from the default minimum of 0 up to 10000, so a negative cost
        /// cannot be entered.
        /// </summary>
        private void InitializeComponent()
        {
            txtPrinterTitle = new TextBox { Width = 240 };
            txtRealPrinterName = new TextBox { Width = 240 };
            chkCanDuplex = new CheckBox { Text = "דו צדדי", AutoSize = true };
            chkCanColor = new CheckBox { Text = "צבע", AutoSize = true };
            chkIsFreePrinter = new CheckBox { Text = "הדפסה חינם", AutoSize = true };
            numBlackPageCost = new NumericUpDown { Maximum = 10000 };
            numColorPageCost = new NumericUpDown { Maximum = 10000 };
            numBlackDuplexPageCost = new NumericUpDown { Maximum = 10000 };
            numColorDuplexPageCost = new NumericUpDown { Maximum = 10000 };
            btnOK = new Button { Text = "אישור", DialogResult = DialogResult.OK };
            btnCancel = new Button { Text = "ביטול", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel flow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            flow.Controls.AddRange(new Control[] {
                new Label { Text = "כותרת", AutoSize = true }, txtPrinterTitle,
                new Label { Text = "שם המדפסת", AutoSize = true }, txtRealPrinterName,
                chkCanDuplex, chkCanColor, chkIsFreePrinter,
                new Label { Text = "מחיר דף שחור", AutoSize = true }, numBlackPageCost,
                new Label { Text = "מחיר דף צבע", AutoSize = true }, numColorPageCost,
                new Label { Text = "מחיר דף שחור דו צדדי", AutoSize = true }, numBlackDuplexPageCost,
                new Label { Text = "מחיר דף צבע דו צדדי", AutoSize = true }, numColorDuplexPageCost,
                btnOK, btnCancel });
            Controls.Add(flow);
            btnOK.Click += OKClick;
            Load += FormLoad;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(280, 520);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Text = "הגדרות מדפסת";
        }
    }
}
