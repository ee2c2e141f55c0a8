/*
 * Runs a kiosk print window that lists waiting print jobs and lets a user pick a printer, copies,
 * duplex, pages per sheet or booklet, then charges the logged-in user's credit before sending a
 * job. PrinterWrapper events add, update and remove list rows, each marshalled to the UI thread
 * with Invoke. The window shows itself when the list gains a row and hides when the list empties.
 * The print and delete buttons act on two pieces of shared state: the selected row's JobInfo in
 * selectedJobInfo, and the printer chosen in the combo box in realPrinter. Printing to an allowed
 * or free printer needs only a confirmation; any other printer requires login, a cost from
 * CountTotal and enough credit, which is then debited.
 */
using KioskToraniPrinter;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Printing;
using System.Threading;
using System.Windows.Forms;
using MelreNor;
using System.ServiceModel;
using KioskStartup;
using Logging;
using Licensing.Crypto;

namespace MelreNor.Forms
{
    public class frmKioskToraniPrinter : Form
    {
        /// <summary>
        /// Set whenever a row is selected and again by ButtonPrint_Click. ButtonDeleteJob_Click and
        /// MoveJobToFirst read it, so it stays null until the first selection.
        /// </summary>
        JobInfo selectedJobInfo;
        List<JobInfo> jobInfoList = new List<JobInfo>();
        int lastJobCount = 0;
        bool lastVisible = false;

        /// <summary>
        /// Replaced by ComboBoxPrinter_SelectedIndexChanged when a printer is chosen. If
        /// AppSettings.Printers is empty, this default instance is the one printing uses.
        /// </summary>
        PrinterSettings realPrinter = new PrinterSettings();

        private IContainer components = null;
        private Button buttonDeleteAllJobs;
        private Label labelTotalCost;
        private Button buttonDeleteJob;
        private Button buttonPrint;
        private ListView listBoxJobs;
        private ColumnHeader columnHeaderTitle;
        private ColumnHeader columnHeaderPages;
        private ColumnHeader columnHeaderConverted;
        private Label labelJobs;
        private NumericUpDown numericUpDownCopies;
        private Label labelPrinter;
        private Label labelCopies;
        private ComboBox comboBoxPrinter;
        private CheckBox checkBoxDuplex;
        private Label labelPagesPerSheet;
        private CheckBox checkBoxDeleteAfter;
        private RadioButton radioButtonBooklet;
        private RadioButton radioButtonPage;
        private CheckBox checkBoxColor;
        private ComboBox comboBoxPagesnumber;
        private Button buttonPrinterStatus;

        public frmKioskToraniPrinter()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Prices a job from the current user's profile rates. Booklet mode charges only duplex
        /// rates by groups of four pages, and any remainder adds one more duplex sheet per copy.
        /// For example, 10 pages and 2 copies gives 2 booklet sheets plus 1 for the remainder, so 6
        /// duplex charges. Otherwise pages are rounded up to sheets: 7 pages at 2 per sheet gives 4
        /// sheets. With duplex on, pairs of sheets cost the duplex rate and an odd last sheet costs
        /// the single-page rate, so 5 sheets give 2 duplex charges plus 1 page charge.
        /// pagespersheet must be above zero or the division throws.
        /// </summary>
        private double CountTotal(int totalpages, int copies, int pagespersheet = 1, bool duplex = false, bool iscolor = false, bool booklet = false)
        {
            double total = 0;
            int sheets = 0;
            if (booklet)
            {
                int bookletSheets = totalpages / 4;
                total = ((iscolor) ? CurrentUserClass.CurrentUser.UserProfile.DuplexColorCost : CurrentUserClass.CurrentUser.UserProfile.DuplexBwCost) * bookletSheets * copies;
                if ((totalpages % 4) > 0 && (totalpages % 4) < 3) total += ((iscolor) ? CurrentUserClass.CurrentUser.UserProfile.DuplexColorCost : CurrentUserClass.CurrentUser.UserProfile.DuplexBwCost) * copies;
                else if ((totalpages % 4) == 3) total += ((iscolor) ? CurrentUserClass.CurrentUser.UserProfile.DuplexColorCost : CurrentUserClass.CurrentUser.UserProfile.DuplexBwCost) * copies;
            }
            else
            {
                sheets = totalpages / pagespersheet;
                sheets += ((totalpages % pagespersheet) > 0) ? 1 : 0;
                if (!duplex)
                {
                    total = ((iscolor) ? CurrentUserClass.CurrentUser.UserProfile.PageColorCost : CurrentUserClass.CurrentUser.UserProfile.PageBwCost) * sheets * copies;
                }
                else
                {
                    int duplexSheets = sheets / 2;
                    total = ((iscolor) ? CurrentUserClass.CurrentUser.UserProfile.DuplexColorCost : CurrentUserClass.CurrentUser.UserProfile.DuplexBwCost) * duplexSheets * copies;
                    if ((sheets % 2) > 0)
                    {
                        total += ((iscolor) ? CurrentUserClass.CurrentUser.UserProfile.PageColorCost : CurrentUserClass.CurrentUser.UserProfile.PageBwCost) * copies;
                    }
                }
            }
            return total;
        }

        /// <summary>
        /// Queries the local print server for the named queue. Any failure is logged and reported
        /// as PrintQueueStatus.None, which has no flags set, so callers see no PaperOut.
        /// </summary>
        public PrintQueueStatus GetPrinterStatus(string printerName)
        {
            try
            {
                using PrintServer printServer = new PrintServer();
                using PrintQueue printQueue = new PrintQueue(printServer, printerName);
                return printQueue.QueueStatus;
            }
            catch (Exception ex)
            {
                FileLogger.LogException("0023", ex);
                return PrintQueueStatus.None;
            }
        }

        /// <summary>
        /// Copies the form's settings onto the selected job, then checks conversion, paper and
        /// permission before sending it. Every dialog answer other than Yes ends the method without
        /// printing.
        /// </summary>
        private void ButtonPrint_Click(object sender, EventArgs e)
        {
            if (listBoxJobs.SelectedItems.Count == 0) return;

            // The JobInfo comes from the row's Tag, which PrinterWrapper_JobCreatedOrWaiting
            // stored there.
            selectedJobInfo = (JobInfo)listBoxJobs.SelectedItems[0].Tag;
            selectedJobInfo.Copies = (int)numericUpDownCopies.Value;
            selectedJobInfo.Duplex = checkBoxDuplex.Checked;
            selectedJobInfo.IsColor = false;
            try
            {
                // Load fills this combo with boxed ints 1, 2 and 4, so the unbox succeeds. If it
                // throws, the message is shown and PagesPerSheet keeps its earlier value.
                selectedJobInfo.PagesPerSheet = (int)comboBoxPagesnumber.SelectedItem;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            selectedJobInfo.Booklet = radioButtonBooklet.Checked;
            selectedJobInfo.PrinterName = realPrinter.RealPrinterName;
            selectedJobInfo.DeleteAfterPrinting = checkBoxDeleteAfter.Checked;

            if (selectedJobInfo == null) return;

            //Check if document converted
            if (selectedJobInfo.TotalConvertedPages == 0)
            {
                // A job with no converted pages cannot be printed from here; the user is offered
                // only its deletion.
                if (Messages.HebMessageBox("המסמך" + selectedJobInfo.DocumentTitle + "לא הומר לדפי הדפסה! האם ברצונך למחוק אותו?", "הדפסה", buttons: MessageBoxButtons.YesNoCancel, icon: MessageBoxIcon.Asterisk, defaultbutton: MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    selectedJobInfo.Delete();
                }
            }
            else
            {
                //Document not converted fully yet
                if (selectedJobInfo.TotalConvertedPages < selectedJobInfo.TotalPages)
                {
                    if (Messages.HebMessageBox(selectedJobInfo.DocumentTitle + "טרם הומר לחלוטין, יתכן להדפסה חלקית או שתיתכן הדפסה הפוכה! האם ברצונך להתחיל בהדפסה?",
                        "הדפסה",
                        buttons: MessageBoxButtons.YesNoCancel,
                        icon: MessageBoxIcon.Hand,
                        defaultbutton: MessageBoxDefaultButton.Button1) != DialogResult.Yes)
                        return;
                }

                try
                {
                    // PaperOut is a flag, so HasFlag still detects it when other status bits are
                    // set at the same time.
                    PrintQueueStatus printerStatus = GetPrinterStatus(realPrinter.RealPrinterName);
                    if (printerStatus.HasFlag(PrintQueueStatus.PaperOut))
                    {
                        if (Messages.HebMessageBox(selectedJobInfo.DocumentTitle + "התקבלה תקלה במדפסת, יתכן שאין נייר אצלי! האם ברצונך להתחיל בהדפסה?",
                            "אזהרה",
                            buttons: MessageBoxButtons.YesNoCancel,
                            icon: MessageBoxIcon.Hand,
                            defaultbutton: MessageBoxDefaultButton.Button1) != DialogResult.Yes)
                            return;
                    }
                }
                catch (Exception)
                {
                    //Printer not ready
                    MessageBox.Show("המדפסת אינה אונליין");
                    return;
                }

                //check allowed to print
                //returns true - should print without login
                bool doprint = false;
                // Printers listed in AllowedPrinters or marked free skip login and charging
                // entirely.
                if (KioskApp.AppSettings.AllowedPrinters.Contains(realPrinter.RealPrinterName) || realPrinter.IsFreePrinter)
                {
                    doprint = Messages.HebMessageBox("האם להדפיס במדפסת "
                            + selectedJobInfo.DocumentTitle + "?"
                            , "הדפסה"
                            , MessageBoxButtons.YesNo) == DialogResult.Yes;
                }
                else
                {
                    // The login dialog reopens until a user is logged in. Any result other than OK
                    // abandons the print.
                    while (!CurrentUserClass.IsUserLoggedIn)
                    {
                        //Not logged in - Open login form
                        if (new frmUserLoginForPrint().ShowDialog() != DialogResult.OK) return; //user closed the login window
                    }

                    //Calculate cost
                    if (!doprint)
                    {
                        // The price uses TotalPages, not the converted count, so a partly
                        // converted job is charged in full.
                        decimal sum = (decimal)CountTotal(selectedJobInfo.TotalPages, selectedJobInfo.Copies, selectedJobInfo.PagesPerSheet, selectedJobInfo.Duplex, selectedJobInfo.IsColor, selectedJobInfo.Booklet);
                        decimal creditAfterPrint = CurrentUserClass.CurrentUser.GetCurrentCredit() - sum;
                        FileLogger.LogCategory("Credit: " + CurrentUserClass.CurrentUser.GetCurrentCredit().ToString());
                        FileLogger.LogCategory("Precredit: " + creditAfterPrint.ToString());
                        // Tells how much paid time the credit left after this print would buy; it
                        // is used only for the warning added to the message below.
                        int minLeft = NedarimPlus.GetTimeForCost(creditAfterPrint);
                        // Equal credit is refused as well: with credit 5 and a sum of 5, the job
                        // is blocked.
                        if (CurrentUserClass.CurrentUser.GetCurrentCredit() <= sum)
                        {
                            Messages.HebMessageBox("לא ניתן לבצע הדפסה של המסמך " + selectedJobInfo.DocumentTitle
                                    + " בגלל חריגת תקציב: "
                                    + Environment.NewLine + selectedJobInfo.TotalPages.ToString()
                                    + " עותקים: " + numericUpDownCopies.Value.ToString() + Environment.NewLine
                                    + ": סה``כ לתשלום" + Environment.NewLine
                                    + sum.ToString("#,#.##") + "₪" + Environment.NewLine + ": מגיע לעובד" + Environment.NewLine + CurrentUserClass.CurrentUser.GetCurrentCredit().ToString("#,#.##")
                                    , "הדפסה"
                                    , MessageBoxButtons.OK
                                    , MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                            return;
                        }
                        string message = "האם להדפיס במדפסת "
                                + selectedJobInfo.DocumentTitle + " (" + selectedJobInfo.TotalPages.ToString() + " דפים)"
                                + " עותקים: " + numericUpDownCopies.Value.ToString() + Environment.NewLine
                                + ": סה``כ לתשלום" + Environment.NewLine
                                + sum.ToString("#,#.##") + "₪" + Environment.NewLine + ": מגיע לעובד" + Environment.NewLine + CurrentUserClass.CurrentUser.GetCurrentCredit().ToString("#,#.##") + "₪"
                                + "?";
                        // In paid-usage time, if the current logout time exceeds what the
                        // remaining credit buys, the confirmation also warns that the session will
                        // shrink.
                        if (KioskApp.IsPaidUsageNow())
                            if (KioskApp.TaskBarForm.LogOutTime > minLeft)
                                message = message + Environment.NewLine + "שימו לב!!" + Environment.NewLine + "לאחר הדפסה תישארו עם " + KioskApp.FormatMinutes(minLeft) + " של חשבון שעות פעיל." + Environment.NewLine + "אם ברצונכם להדפיס רק מה שבתקציב שלכם (ואולצא לכם שאריות מהחשבון שעות) נא לעצור את ההדפסה ולשלם סכום הדפסה מופחת.";
                        if (Messages.HebMessageBox(message,
                                    "הדפסה",
                                    MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            //check allowed to print again
                            if (CurrentUserClass.CurrentUser.GetCurrentCredit() <= sum)
                            {
                                Messages.HebMessageBox("לא ניתן לבצע הדפסה של המסמך " + selectedJobInfo.DocumentTitle
                                        + " בגלל חריגת תקציב: "
                                        + Environment.NewLine + selectedJobInfo.TotalPages.ToString()
                                        + Environment.NewLine + ": סה``כ לתשלום" + Environment.NewLine
                                        + sum.ToString("#,#.##") + "₪" + Environment.NewLine + ": מגיע לעובד" + Environment.NewLine + CurrentUserClass.CurrentUser.GetCurrentCredit().ToString("#,#.##")
                                        , "הדפסה"
                                        , MessageBoxButtons.OK
                                        , MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                                return;
                            }
                            CurrentUserClass.CurrentUser.AddDebit(sum);
                            // The printed-page counter grows by TotalPages once, whatever the
                            // number of copies.
                            CurrentUserClass.CurrentUser.PagesPrintedCount += selectedJobInfo.TotalPages;

                            if (KioskApp.IsPaidUsageNow())
                            {
                                // Logout time is lowered, never raised, to what the new credit
                                // buys. Outside paid usage the taskbar only refreshes the budget
                                // display.
                                if (KioskApp.TaskBarForm.LogOutTime > NedarimPlus.GetTimeForCost(CurrentUserClass.CurrentUser.GetCurrentCredit()))
                                {
                                    KioskApp.TaskBarForm.LogOutTime = NedarimPlus.GetTimeForCost(CurrentUserClass.CurrentUser.GetCurrentCredit());
                                }
                            }
                            else
                                KioskApp.TaskBarForm.ViewUserBudget();

                            doprint = true;
                        }
                    }
                }

                if (doprint)
                {
                    try
                    {
                        // EndpointNotFoundException gets its own message, so that a service that
                        // does not answer can be told apart from other print errors.
                        selectedJobInfo.PrintByDevmode("");
                    }
                    catch (EndpointNotFoundException ex)
                    {
                        MessageBox.Show("שירות המחשב אינו מגיב!" + ex.Message);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Shows a flat price: pages times the institution's page cost times copies, with no duplex
        /// or booklet rules.
        /// </summary>
        private void ChangeCost(JobInfo jobInfo)
        {
            labelTotalCost.Text = (jobInfo.TotalPages * NedarimPlus.CurrentMosad.PageCost * numericUpDownCopies.Value).ToString();
        }

        /// <summary>
        /// SelectedIndexChanged also fires when a row is deselected, so the guard skips the case
        /// where nothing is selected.
        /// </summary>
        private void listViewJobs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listBoxJobs.Items.Count > 0 && listBoxJobs.SelectedItems.Count > 0)
            {
                try
                {
                    selectedJobInfo = (JobInfo)listBoxJobs.SelectedItems[0].Tag;
                    // The copies control accepts 1 to 20. A value outside that range throws, is
                    // logged, and leaves the delete-after box unchanged.
                    numericUpDownCopies.Value = selectedJobInfo.Copies;
                    checkBoxDeleteAfter.Checked = true;
                }
                catch (Exception ex)
                {

                    FileLogger.LogException("0067", ex);
                }
            }
        }

        /// <summary>
        /// Docks the window at the left edge directly above the taskbar form. With the taskbar's
        /// Top at 1040, the window's Top becomes 1040 − 536 = 504.
        /// </summary>
        public void SetWindowLocation()
        {
            try
            {
                this.Height = 536;
                this.Width = 500;
                this.Left = 0;
                this.Top = KioskApp.TaskBarForm.Top - this.Height;
            }
            catch (Exception ex)
            {
                FileLogger.LogException("0074", ex);
            }
        }

        /// <summary>
        /// Visibility follows the job list: the window is hidden when the list is empty and shown
        /// otherwise, after being repositioned.
        /// </summary>
        public void SetWindowsState()
        {
            try
            {
                SetWindowLocation();

                if (listBoxJobs.Items.Count == 0)
                {
                    Hide();
                }
                else if (listBoxJobs.Items.Count > 0) Show();
            }
            catch (Exception ex)
            {
                FileLogger.LogException("0089", ex);
            }
        }

        /// <summary>
        /// Setting SelectedIndex to 0 raises ComboBoxPrinter_SelectedIndexChanged, which fills
        /// realPrinter before any job can be printed.
        /// </summary>
        private void FormKioskToraniPrinter_Load(object sender, EventArgs e)
        {
            //Load printers
            foreach (PrinterSettings printerSettings in KioskApp.AppSettings.Printers)
            {
                comboBoxPrinter.Items.Add(printerSettings.PrinterTitle);
            }
            if (comboBoxPrinter.Items.Count > 0)
                comboBoxPrinter.SelectedIndex = 0;

            // The handlers are attached before FirstLoadJob and StartWatcher are called, so any
            // event raised from those calls onward reaches this form.
            PrinterWrapper.JobCreated += PrinterWrapper_JobCreatedOrWaiting;
            PrinterWrapper.JobDeleted += PrinterWrapper_JobDeletedOrPrinted;
            PrinterWrapper.TotalConvertedPagesChanged += PrinterWrapper_TotalConvertedPagesChanged;
            PrinterWrapper.FirstLoadJob();
            PrinterWrapper.StartWatcher();
            // The designer's string items are replaced with ints, because ButtonPrint_Click
            // unboxes SelectedItem as int.
            comboBoxPagesnumber.Items.Clear();
            comboBoxPagesnumber.Items.Add(1);
            comboBoxPagesnumber.Items.Add(2);
            comboBoxPagesnumber.Items.Add(4);
            comboBoxPagesnumber.SelectedIndex = 0;
        }

        /// <summary>
        /// May be raised off the UI thread, so the row update runs through Invoke. The row is
        /// matched by comparing its Tag's string form with the job's SpoolFileName, and column 2
        /// shows converted pages out of total, or a not-converted text when the count is zero.
        /// </summary>
        private void PrinterWrapper_TotalConvertedPagesChanged(JobInfo jobInfo)
        {
            try
            {
                Invoke(new Action(() =>
                {
                    try
                    {
                        for (int i = 0; i < listBoxJobs.Items.Count; i++)
                        {
                            if (listBoxJobs.Items[i].Tag.ToString() == jobInfo.SpoolFileName)
                            {
                                if (jobInfo.TotalConvertedPages > 0) listBoxJobs.Items[i].SubItems[2].Text = jobInfo.TotalConvertedPages.ToString() + " מ" + jobInfo.TotalPages.ToString();
                                else listBoxJobs.Items[i].SubItems[2].Text = "לא מומר";
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        FileLogger.LogException(CryptoHelper.DecryptResourceString(61638), ex);
                    }
                }));
            }
            catch (Exception ex)
            {
                FileLogger.LogException("0147", ex);
            }

        }

        /// <summary>
        /// Adds a row only when no existing row matches the spool file name, so a repeated event
        /// for the same job adds nothing. Selecting the new row raises SelectedIndexChanged, which
        /// loads its copies into the form.
        /// </summary>
        private void PrinterWrapper_JobCreatedOrWaiting(JobInfo jobInfo)
        {
            Invoke(new Action(() =>
            {

                if (listBoxJobs.Items.OfType<ListViewItem>().Count(x => x.Tag.ToString() == jobInfo.SpoolFileName) == 0)
                {
                    ListViewItem item = new ListViewItem(new string[] { jobInfo.DocumentTitle, jobInfo.TotalPages.ToString(), jobInfo.TotalConvertedPages.ToString() });
                    item.Tag = jobInfo;
                    listBoxJobs.Items.Add(item);
                    // Called after the row is added, so the window is shown once the list holds at
                    // least one job.
                    SetWindowsState();
                    listBoxJobs.Items[listBoxJobs.Items.Count - 1].Selected = true;
                }
            }));
        }

        /// <summary>
        /// Removes the matching row on the UI thread, then hides the window if that row was the
        /// last one.
        /// </summary>
        private void PrinterWrapper_JobDeletedOrPrinted(JobInfo jobInfo)
        {
            try
            {
                Invoke(new Action(() =>
                {
                    try
                    {
                        for (int i = 0; i < listBoxJobs.Items.Count; i++)
                        {
                            if (listBoxJobs.Items[i].Tag.ToString() == jobInfo.SpoolFileName)
                            {
                                listBoxJobs.Items.RemoveAt(i);
                                SetWindowsState();
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        FileLogger.LogException(CryptoHelper.DecryptResourceString(61638), ex);
                    }
                }));
            }
            catch (Exception ex)
            {
                FileLogger.LogException("0147", ex);
            }
        }

        private void ButtonDeleteJob_Click(object sender, EventArgs e)
        {
            if (selectedJobInfo == null) return;
            if (Messages.HebMessageBox("האם למחוק את המסמך " + selectedJobInfo.DocumentTitle, "מחיקת עבודה מהיומן", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                // Deletion runs on a background thread so the UI stays responsive, on the job that
                // was confirmed. The row itself disappears only when JobDeleted fires.
                JobInfo job = selectedJobInfo;
                new Thread(() =>
                {
                    try
                    {
                        PrinterWrapper.DeleteJob(job);
                    }
                    catch (System.IO.IOException)
                    {
                        //File was locked, do nothing...
                    }
                    catch (Exception ex)
                    {
                        FileLogger.LogException("0185", ex);
                    }
                }) { IsBackground = true }.Start();
            }
        }

        /// <summary>
        /// Runs without confirmation on a background thread. IOException is ignored, any other
        /// exception is logged, and rows disappear only as JobDeleted events arrive.
        /// </summary>
        private void ButtonDeleteAllJobs_Click(object sender, EventArgs e)
        {
            new Thread(() =>
            {
                try
                {
                    PrinterWrapper.DeleteAllJobs();
                }
                catch (System.IO.IOException)
                {
                    //File was locked, do nothing...
                }
                catch (Exception ex)
                {
                    FileLogger.LogException("0201", ex);
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// A close from the user only hides the window, so the form and its event subscriptions
        /// stay alive. Closes for other reasons, such as application exit, go ahead.
        /// </summary>
        private void FormKioskToraniPrinter_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    Hide();
                    // Records the job count and visibility at the moment of hiding.
                    lastJobCount = listBoxJobs.Items.Count;
                    lastVisible = true;
                }
            }
            catch (Exception ex)
            {
                FileLogger.LogException("0225", ex);
            }
        }

        private void ComboBoxPrinter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // First() throws when no configured printer has the displayed title. If two share a
            // title, the first one wins.
            realPrinter = KioskApp.AppSettings.Printers.Where(printer => printer.PrinterTitle == comboBoxPrinter.Text).First();
            // A printer that cannot duplex disables both duplex and booklet, and page mode is
            // forced so that a previously checked booklet choice cannot remain.
            checkBoxDuplex.Enabled = radioButtonBooklet.Enabled = realPrinter.CanDuplex;
            if (!realPrinter.CanDuplex)
            {
                radioButtonPage.Checked = true;
            }
        }

        /// <summary>
        /// Both radio buttons use this handler. Booklet pricing ignores duplex and pages per sheet,
        /// so those controls are disabled while booklet is checked.
        /// </summary>
        private void RadioButtonBooklet_CheckedChanged(object sender, EventArgs e)
        {
            checkBoxDuplex.Enabled = comboBoxPagesnumber.Enabled = !radioButtonBooklet.Checked;
        }

        /// <summary>
        /// Shows two separate message boxes, the state and then the status that the proxy reports
        /// for the chosen printer. The button is hidden by the designer.
        /// </summary>
        private void ButtonPrinterStatus_Click(object sender, EventArgs e)
        {
            MessageBox.Show(PrinterWrapper.proxy.GetPrinterSate(realPrinter.RealPrinterName).ToString());
            MessageBox.Show(PrinterWrapper.proxy.GetPrinterStatus(realPrinter.RealPrinterName).ToString());
        }

        /// <summary>
        /// Standard designer disposal: the components container is released only on an explicit
        /// Dispose, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The copies control is limited to 1 to 20. The total cost label, the
        /// color box and the status button start hidden, and the pages-per-sheet items added here
        /// are replaced in Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonDeleteAllJobs = new Button();
            this.labelTotalCost = new Label();
            this.buttonDeleteJob = new Button();
            this.buttonPrint = new Button();
            this.listBoxJobs = new ListView();
            this.columnHeaderTitle = new ColumnHeader();
            this.columnHeaderPages = new ColumnHeader();
            this.columnHeaderConverted = new ColumnHeader();
            this.labelJobs = new Label();
            this.numericUpDownCopies = new NumericUpDown();
            this.labelPrinter = new Label();
            this.labelCopies = new Label();
            this.comboBoxPrinter = new ComboBox();
            this.checkBoxDuplex = new CheckBox();
            this.labelPagesPerSheet = new Label();
            this.checkBoxDeleteAfter = new CheckBox();
            this.radioButtonBooklet = new RadioButton();
            this.radioButtonPage = new RadioButton();
            this.checkBoxColor = new CheckBox();
            this.comboBoxPagesnumber = new ComboBox();
            this.buttonPrinterStatus = new Button();
            ((ISupportInitialize)this.numericUpDownCopies).BeginInit();
            this.SuspendLayout();
            // 
            // buttonDeleteAllJobs
            // 
            this.buttonDeleteAllJobs.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonDeleteAllJobs.Location = new Point(182, 410);
            this.buttonDeleteAllJobs.Margin = new Padding(4);
            this.buttonDeleteAllJobs.Name = CryptoHelper.DecryptResourceString(38000);
            this.buttonDeleteAllJobs.Size = new Size(54, 69);
            this.buttonDeleteAllJobs.TabIndex = 10;
            this.buttonDeleteAllJobs.Text = CryptoHelper.DecryptResourceString(38036);
            this.buttonDeleteAllJobs.UseVisualStyleBackColor = true;
            this.buttonDeleteAllJobs.Click += new EventHandler(this.ButtonDeleteAllJobs_Click);
            // 
            // labelTotalCost
            // 
            this.labelTotalCost.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.labelTotalCost.Font = new Font(CryptoHelper.DecryptResourceString(3544), 13f);
            this.labelTotalCost.ForeColor = Color.Red;
            this.labelTotalCost.Location = new Point(244, 434);
            this.labelTotalCost.Margin = new Padding(4, 0, 4, 0);
            this.labelTotalCost.Name = CryptoHelper.DecryptResourceString(38054);
            this.labelTotalCost.Size = new Size(222, 61);
            this.labelTotalCost.TabIndex = 9;
            this.labelTotalCost.Text = CryptoHelper.DecryptResourceString(38082);
            this.labelTotalCost.Visible = false;
            // 
            // buttonDeleteJob
            // 
            this.buttonDeleteJob.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonDeleteJob.BackColor = Color.Transparent;
            this.buttonDeleteJob.BackgroundImage = MelreNor.Properties.Resources.GetBitmap06();
            this.buttonDeleteJob.BackgroundImageLayout = ImageLayout.Zoom;
            this.buttonDeleteJob.FlatAppearance.BorderColor = Color.Red;
            this.buttonDeleteJob.FlatStyle = FlatStyle.Flat;
            this.buttonDeleteJob.Location = new Point(105, 410);
            this.buttonDeleteJob.Margin = new Padding(5);
            this.buttonDeleteJob.Name = CryptoHelper.DecryptResourceString(30990);
            this.buttonDeleteJob.Size = new Size(65, 69);
            this.buttonDeleteJob.TabIndex = 7;
            this.buttonDeleteJob.UseVisualStyleBackColor = false;
            this.buttonDeleteJob.Click += new EventHandler(this.ButtonDeleteJob_Click);
            // 
            // buttonPrint
            // 
            this.buttonPrint.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.buttonPrint.BackColor = Color.Transparent;
            this.buttonPrint.BackgroundImage = MelreNor.Properties.Resources.GetBitmap03();
            this.buttonPrint.BackgroundImageLayout = ImageLayout.Zoom;
            this.buttonPrint.FlatAppearance.BorderColor = Color.FromArgb(0, 192, 0);
            this.buttonPrint.FlatStyle = FlatStyle.Flat;
            this.buttonPrint.ImageAlign = ContentAlignment.MiddleLeft;
            this.buttonPrint.Location = new Point(25, 410);
            this.buttonPrint.Margin = new Padding(5);
            this.buttonPrint.Name = CryptoHelper.DecryptResourceString(38106);
            this.buttonPrint.Size = new Size(66, 69);
            this.buttonPrint.TabIndex = 8;
            this.buttonPrint.TextAlign = ContentAlignment.MiddleRight;
            this.buttonPrint.UseVisualStyleBackColor = false;
            this.buttonPrint.Click += new EventHandler(this.ButtonPrint_Click);
            // 
            // listBoxJobs
            // 
            this.listBoxJobs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listBoxJobs.Columns.AddRange(new ColumnHeader[] { this.columnHeaderTitle, this.columnHeaderPages, this.columnHeaderConverted });
            this.listBoxJobs.Font = new Font(CryptoHelper.DecryptResourceString(3544), 10f, FontStyle.Regular, GraphicsUnit.Point, (byte)177);
            this.listBoxJobs.FullRowSelect = true;
            this.listBoxJobs.GridLines = true;
            this.listBoxJobs.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listBoxJobs.HideSelection = false;
            this.listBoxJobs.Location = new Point(16, 47);
            this.listBoxJobs.Margin = new Padding(5);
            this.listBoxJobs.MultiSelect = false;
            this.listBoxJobs.Name = CryptoHelper.DecryptResourceString(38126);
            this.listBoxJobs.RightToLeft = RightToLeft.Yes;
            this.listBoxJobs.RightToLeftLayout = true;
            this.listBoxJobs.Size = new Size(450, 169);
            this.listBoxJobs.TabIndex = 6;
            this.listBoxJobs.UseCompatibleStateImageBehavior = false;
            this.listBoxJobs.View = View.Details;
            this.listBoxJobs.SelectedIndexChanged += new EventHandler(this.listViewJobs_SelectedIndexChanged);
            // 
            // columnHeaderTitle
            // 
            this.columnHeaderTitle.Text = CryptoHelper.DecryptResourceString(38154);
            this.columnHeaderTitle.Width = 205;
            // 
            // columnHeaderPages
            // 
            this.columnHeaderPages.Text = CryptoHelper.DecryptResourceString(38172);
            this.columnHeaderPages.Width = 88;
            // 
            // columnHeaderConverted
            // 
            this.columnHeaderConverted.Text = CryptoHelper.DecryptResourceString(38188);
            this.columnHeaderConverted.Width = 107;
            // 
            // labelJobs
            // 
            this.labelJobs.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.labelJobs.AutoSize = true;
            this.labelJobs.Location = new Point(239, 20);
            this.labelJobs.Margin = new Padding(4, 0, 4, 0);
            this.labelJobs.Name = CryptoHelper.DecryptResourceString(5880);
            this.labelJobs.Size = new Size(187, 18);
            this.labelJobs.TabIndex = 11;
            this.labelJobs.Text = CryptoHelper.DecryptResourceString(38198);
            // 
            // numericUpDownCopies
            // 
            this.numericUpDownCopies.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.numericUpDownCopies.Location = new Point(36, 300);
            this.numericUpDownCopies.Margin = new Padding(4);
            this.numericUpDownCopies.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            this.numericUpDownCopies.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownCopies.Name = CryptoHelper.DecryptResourceString(38258);
            this.numericUpDownCopies.Size = new Size(59, 25);
            this.numericUpDownCopies.TabIndex = 15;
            this.numericUpDownCopies.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // labelPrinter
            // 
            this.labelPrinter.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.labelPrinter.AutoSize = true;
            this.labelPrinter.Location = new Point(398, 245);
            this.labelPrinter.Margin = new Padding(4, 0, 4, 0);
            this.labelPrinter.Name = CryptoHelper.DecryptResourceString(5916);
            this.labelPrinter.Size = new Size(51, 18);
            this.labelPrinter.TabIndex = 13;
            this.labelPrinter.Text = CryptoHelper.DecryptResourceString(38278);
            // 
            // labelCopies
            // 
            this.labelCopies.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.labelCopies.AutoSize = true;
            this.labelCopies.Location = new Point(103, 303);
            this.labelCopies.Margin = new Padding(4, 0, 4, 0);
            this.labelCopies.Name = CryptoHelper.DecryptResourceString(14704);
            this.labelCopies.Size = new Size(82, 18);
            this.labelCopies.TabIndex = 14;
            this.labelCopies.Text = CryptoHelper.DecryptResourceString(38294);
            // 
            // comboBoxPrinter
            // 
            this.comboBoxPrinter.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxPrinter.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPrinter.FormattingEnabled = true;
            this.comboBoxPrinter.Location = new Point(18, 241);
            this.comboBoxPrinter.Margin = new Padding(4);
            this.comboBoxPrinter.Name = CryptoHelper.DecryptResourceString(38322);
            this.comboBoxPrinter.Size = new Size(371, 25);
            this.comboBoxPrinter.TabIndex = 12;
            this.comboBoxPrinter.SelectedIndexChanged += new EventHandler(this.ComboBoxPrinter_SelectedIndexChanged);
            // 
            // checkBoxDuplex
            // 
            this.checkBoxDuplex.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.checkBoxDuplex.AutoSize = true;
            this.checkBoxDuplex.Location = new Point(353, 363);
            this.checkBoxDuplex.Name = CryptoHelper.DecryptResourceString(38348);
            this.checkBoxDuplex.Size = new Size(67, 22);
            this.checkBoxDuplex.TabIndex = 16;
            this.checkBoxDuplex.Text = CryptoHelper.DecryptResourceString(38370);
            this.checkBoxDuplex.UseVisualStyleBackColor = true;
            // 
            // labelPagesPerSheet
            // 
            this.labelPagesPerSheet.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.labelPagesPerSheet.AutoSize = true;
            this.labelPagesPerSheet.Location = new Point(362, 333);
            this.labelPagesPerSheet.Name = CryptoHelper.DecryptResourceString(14732);
            this.labelPagesPerSheet.Size = new Size(76, 18);
            this.labelPagesPerSheet.TabIndex = 18;
            this.labelPagesPerSheet.Text = CryptoHelper.DecryptResourceString(38388);
            // 
            // checkBoxDeleteAfter
            // 
            this.checkBoxDeleteAfter.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.checkBoxDeleteAfter.AutoSize = true;
            this.checkBoxDeleteAfter.Location = new Point(58, 353);
            this.checkBoxDeleteAfter.Name = CryptoHelper.DecryptResourceString(38418);
            this.checkBoxDeleteAfter.Size = new Size(127, 22);
            this.checkBoxDeleteAfter.TabIndex = 16;
            this.checkBoxDeleteAfter.Text = CryptoHelper.DecryptResourceString(38466);
            this.checkBoxDeleteAfter.UseVisualStyleBackColor = true;
            // 
            // radioButtonBooklet
            // 
            this.radioButtonBooklet.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.radioButtonBooklet.AutoSize = true;
            this.radioButtonBooklet.Location = new Point(392, 398);
            this.radioButtonBooklet.Name = CryptoHelper.DecryptResourceString(38498);
            this.radioButtonBooklet.Size = new Size(59, 22);
            this.radioButtonBooklet.TabIndex = 19;
            this.radioButtonBooklet.Text = CryptoHelper.DecryptResourceString(38520);
            this.radioButtonBooklet.UseVisualStyleBackColor = true;
            this.radioButtonBooklet.CheckedChanged += new EventHandler(this.RadioButtonBooklet_CheckedChanged);
            // 
            // radioButtonPage
            // 
            this.radioButtonPage.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.radioButtonPage.AutoSize = true;
            this.radioButtonPage.Checked = true;
            this.radioButtonPage.Location = new Point(401, 299);
            this.radioButtonPage.Name = CryptoHelper.DecryptResourceString(38534);
            this.radioButtonPage.Size = new Size(48, 22);
            this.radioButtonPage.TabIndex = 19;
            this.radioButtonPage.TabStop = true;
            this.radioButtonPage.Text = CryptoHelper.DecryptResourceString(38554);
            this.radioButtonPage.UseVisualStyleBackColor = true;
            this.radioButtonPage.CheckedChanged += new EventHandler(this.RadioButtonBooklet_CheckedChanged);
            // 
            // checkBoxColor
            // 
            this.checkBoxColor.Anchor = AnchorStyles.Bottom;
            this.checkBoxColor.AutoSize = true;
            this.checkBoxColor.Location = new Point(401, 457);
            this.checkBoxColor.Name = CryptoHelper.DecryptResourceString(38566);
            this.checkBoxColor.Size = new Size(48, 22);
            this.checkBoxColor.TabIndex = 16;
            this.checkBoxColor.Text = CryptoHelper.DecryptResourceString(38586);
            this.checkBoxColor.UseVisualStyleBackColor = true;
            this.checkBoxColor.Visible = false;
            // 
            // comboBoxPagesnumber
            // 
            this.comboBoxPagesnumber.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.comboBoxPagesnumber.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPagesnumber.FormattingEnabled = true;
            this.comboBoxPagesnumber.Items.AddRange(new object[] {
                CryptoHelper.DecryptResourceString(830),
                CryptoHelper.DecryptResourceString(3290),
                CryptoHelper.DecryptResourceString(3302),
                CryptoHelper.DecryptResourceString(3314),
                CryptoHelper.DecryptResourceString(3332),
                CryptoHelper.DecryptResourceString(38596)});
            this.comboBoxPagesnumber.Location = new Point(256, 330);
            this.comboBoxPagesnumber.Name = CryptoHelper.DecryptResourceString(38604);
            this.comboBoxPagesnumber.Size = new Size(100, 25);
            this.comboBoxPagesnumber.TabIndex = 20;
            // 
            // buttonPrinterStatus
            // 
            this.buttonPrinterStatus.Location = new Point(270, 405);
            this.buttonPrinterStatus.Name = CryptoHelper.DecryptResourceString(3894);
            this.buttonPrinterStatus.Size = new Size(41, 29);
            this.buttonPrinterStatus.TabIndex = 21;
            this.buttonPrinterStatus.Text = CryptoHelper.DecryptResourceString(3894);
            this.buttonPrinterStatus.UseVisualStyleBackColor = true;
            this.buttonPrinterStatus.Visible = false;
            this.buttonPrinterStatus.Click += new EventHandler(this.ButtonPrinterStatus_Click);
            // 
            // frmKioskToraniPrinter
            // 
            this.AutoScaleDimensions = new SizeF(7f, 17f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(255, 255, 192);
            this.ClientSize = new Size(482, 494);
            this.Controls.Add(this.buttonPrinterStatus);
            this.Controls.Add(this.comboBoxPagesnumber);
            this.Controls.Add(this.radioButtonPage);
            this.Controls.Add(this.radioButtonBooklet);
            this.Controls.Add(this.labelPagesPerSheet);
            this.Controls.Add(this.checkBoxDeleteAfter);
            this.Controls.Add(this.checkBoxColor);
            this.Controls.Add(this.checkBoxDuplex);
            this.Controls.Add(this.numericUpDownCopies);
            this.Controls.Add(this.labelPrinter);
            this.Controls.Add(this.labelCopies);
            this.Controls.Add(this.comboBoxPrinter);
            this.Controls.Add(this.labelJobs);
            this.Controls.Add(this.buttonDeleteAllJobs);
            this.Controls.Add(this.labelTotalCost);
            this.Controls.Add(this.buttonDeleteJob);
            this.Controls.Add(this.buttonPrint);
            this.Controls.Add(this.listBoxJobs);
            this.Font = new Font(CryptoHelper.DecryptResourceString(3544), 10f, FontStyle.Regular, GraphicsUnit.Point, (byte)177);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.Margin = new Padding(4);
            this.Name = CryptoHelper.DecryptResourceString(38626);
            this.RightToLeft = RightToLeft.Yes;
            this.Text = CryptoHelper.DecryptResourceString(36104);
            this.TopMost = true;
            this.FormClosing += new FormClosingEventHandler(this.FormKioskToraniPrinter_FormClosing);
            this.Load += new EventHandler(this.FormKioskToraniPrinter_Load);
            ((ISupportInitialize)this.numericUpDownCopies).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Requires a selected job, since it calls PrepareToPrint on selectedJobInfo directly.
        /// </summary>
        private void MoveJobToFirst()
        {
            selectedJobInfo.PrepareToPrint();
        }
    }
}
