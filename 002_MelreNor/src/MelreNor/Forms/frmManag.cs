/*
 * A settings editor for the kiosk application that fills its controls from KioskApp.AppSettings
 * when the form loads. The program and printer list views keep each row's settings object in the
 * row's Tag, which links a row to its entry in AppSettings. The add, edit and delete handlers
 * change that settings object and its row together, then set isModified and IsChanged. IsChanged
 * only enables or disables the Save button, so OnFormLoad clears both flags once loading finishes,
 * leaving the loaded state counted as unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using KioskTalrerixIndependent;
using System.Xml.Linq;
using System.Net.Sockets;
using MelreNor;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using KioskStartup;
using Logging;
using App.Stamps;


namespace MelreNor.Forms
{
    public partial class frmManag : Form
    {
        /// <summary>
        /// Set to true by each program add, edit or delete and reset to false at the end of
        /// OnFormLoad. It is kept separate from IsChanged, which only drives the Save button.
        /// </summary>
        bool isModified = false;
        string lastMessage = "";
        /// <summary>
        /// Filled in OnFormLoad from the Windows user name, or from the part of the first
        /// command-line argument before '/', and then appended to userLabel.
        /// </summary>
        string currentUserName = "";

        private IContainer components = null;
        private Button closeButton;
        private Button saveButton;
        private DataGridView gridView;
        private DataGridViewTextBoxColumn gridTextColumn;
        private ToolTip toolTip;
        private TabPage userTab;
        private GroupBox userGroup;
        private Button startButton;
        private Button stopButton;
        private Button systemStyleButton;
        private Button restartButton;
        private Button refreshButton;
        private GroupBox userInfoGroup;
        private Label userLabel;
        private Button logoutButton;
        private Button lockButton;
        private Button unlockButton;
        private Button exitButton;
        private TabPage programsTab;
        private GroupBox programsGroup;
        private Button addProgramButton;
        private Button editProgramButton;
        private Button deleteProgramButton;
        private Button refreshProgramsButton;
        private ListView programsList;
        private ColumnHeader programTitleColumn;
        private ColumnHeader programWindowColumn;
        private ColumnHeader programPathColumn;
        private ColumnHeader programArgsColumn;
        private ColumnHeader programSecuredColumn;
        private TabPage freeUserTab;
        private GroupBox freeUserGroup;
        private CheckBox enableFreeUserCheck;
        private Label freeUserCodeLabel;
        private Label freeUserPasswordLabel;
        private TextBox freeUserPasswordBox;
        private TextBox freeUserCodeBox;
        private GroupBox serverGroup;
        private Button testServerButton;
        private Button connectButton;
        private TextBox serverPortBox;
        private Label serverPortLabel;
        private TextBox serverAddressBox;
        private Label serverAddressLabel;
        private GroupBox mosadGroup;
        private TextBox mosadCodeBox;
        private Label mosadCodeLabel;
        private TabPage shabbatTab;
        private GroupBox shabbatGroup;
        private Button shabbatButton;
        private RadioButton suspendRadio;
        private RadioButton hibernateRadio;
        private RadioButton noActionRadio;
        private RadioButton shutDownScreenRadio;
        private RadioButton shutDownComputerRadio;
        private CheckBox enablePrintCheck;
        private GroupBox printGroup;
        private NumericUpDown pageCostBox;
        private Label pageCostLabel;
        private Label pageCostUnitLabel;
        private NumericUpDown timeOutBox;
        private Label pagesLabel;
        private Label minutesLabel;
        private CheckBox resetOnLockCheck;
        private Button openPrinterButton;
        private CheckBox autoLogoutCheck;
        private Label managerPasswordLabel;
        private TextBox managerPasswordBox;
        private CheckBox alwaysPaidModeCheck;
        private TabControl mainTabs;
        private CheckBox runOskCheck;
        private FlowLayoutPanel ruleFlowPanel;
        private FlowLayoutPanel settingsFlowPanel;
        private Panel leftPanel;
        private Panel rightPanel;
        private Label statusLabel;
        private TabPage printerTab;
        private ComboBox driveComboBox;
        private Button testPrintButton;
        private Button installPrinterButton;
        private Button removePrinterButton;
        private Label printerLabel;
        private GroupBox printersGroup;
        private GroupBox printerListGroup;
        private CheckedListBox allowedPrintersList;
        private GroupBox lprGroup;
        private Button lprButton;
        private TabPage registrationTab;
        private KioskTalrerixIndependent.ProgramRegistControl registrationControl;
        private CheckBox localServerLoginCheck;
        private TabPage coverTab;
        private GroupBox coverGroup;
        private CheckedListBox hiddenPrintersList;
        private FlowLayoutPanel coverTimesPanel;
        private Button addCoverTimeButton;
        private GroupBox printerTypeGroup;
        private RadioButton virtualPrinterRadio;
        private RadioButton postScriptPrinterRadio;
        private RadioButton builtInPrinterRadio;
        private ComboBox defaultPrinterComboBox;
        private Label realPrinterLabel;
        private ComboBox secondaryPrinterComboBox;
        private Label virtualPrinterLabel;
        private RadioButton printerMonitorRadio;
        private CheckBox useLprCheck;
        private GroupBox printerSelectGroup;
        private CheckedListBox printerSelectList;
        private GroupBox printersViewGroup;
        private Button addPrinterButton;
        private Button editPrinterButton;
        private Button printerRemoveButton;
        private ListView printerListView;
        private ColumnHeader printerNameColumn;
        private ColumnHeader printerTitleColumn;
        private ColumnHeader printerDuplexColumn;
        private ColumnHeader printerColorColumn;
        private CheckBox nedarimLoginCheck;
        private CheckBox reservedCheck;
        private GroupBox paidUsageGroup;
        private Button addPaidTimeButton;
        private FlowLayoutPanel closingTimesPanel;
        private NumericUpDown autoLogoutBox;
        private Label autoLogoutLabel;
        private Label paidUsageLabel;
        private Button clearPaidTimeButton;
        private Button editCoverTimeButton;
        private GroupBox imageGroup;
        private Button browseImageButton;
        private TextBox imageForCoverBox;
        private OpenFileDialog imageFileDialog;
        private Button openFileButton;
        private TextBox emailBox;
        private Label emailLabel;
        private TabPage displayTab;
        private GroupBox displayGroup;
        private CheckBox showUserNameCheck;
        private CheckBox showClockCheck;
        private CheckBox blockOtzarCheck;
        private CheckBox newPrintMethodCheck;
        private GroupBox serverUrlGroup;
        private Label serverUrlLabel;
        private Label safetyUrlLabel;
        private TextBox saferServerUrlBox;
        private TabPage toolsTab;
        private Button reloadButton;
        private Button searchWindowsButton;
        private Label ipLabel;
        private Button restartAppButton;
        private Button btnEnableCTRL_ALT_DEL;
        private Button btnDisableCTRL_ALT_DEL;
        private Button btnEnableUserRestrictions;
        private Button btnDisableUserRestrictions;
        private Button btnEnableMachineRestrictions;
        private Button btnDisableMachineRestrictions;
        private Button btnEnableStartUpProgram;
        private Button btnDisableStartUpProgram;
        private RadioButton rdbMyShell;
        private RadioButton rdbOtherShell;
        private string UserKey = "";

            // Define SendMessage function
        		[DllImport("user32", EntryPoint="SendMessage")]
        		public static extern uint SendMessage(IntPtr hWnd, uint msg, uint wParam, uint lParam);
        
        
        		/// <summary>
        		/// Puts the button into system flat style and sends it BCM_SETSHIELD, which asks
        		/// Windows to draw the elevation shield icon on it. Reading button.Handle creates
        		/// the native control if it does not exist yet, so the message always has a window
        		/// to go to.
        		/// </summary>
        		[MethodImpl(MethodImplOptions.NoInlining)]
        		internal static void ApplySystemButtonStyle(Button button)
        		{
        			// This is necessary or you will only get an empty button
        			button.FlatStyle = FlatStyle.System;
        
        			// Define the BCM_SETSHIELD constant
        			uint BCM_SETSHIELD = 0x160C;

            // Send the BCM_SETSHIELD message to the button control
                SendMessage(button.Handle, BCM_SETSHIELD, 0, 0xFFFFFFFF);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
public 
            frmManag()
        {
            // Builds all the designer controls. The control fields stay null until this call has
            // run.
            InitializeComponent();
        }
        /// <summary>
        /// Write-only. Setting it only toggles saveButton.Enabled and does not touch isModified, so
        /// each handler sets both.
        /// </summary>
        public bool IsChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {saveButton.Enabled = value;}
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnFormLoad(object sender, EventArgs e)
        {
            ipLabel.Text = $"כתובת IP של מחשב זה: "+GetIp.GetLocalIPAddress()+" יש להעבירה לתאגיד כדי לאפשר גישה";
            try
            {
                // The IV is assigned before LoadLicense is called. An exception from either step
                // is logged with a Hebrew message, and loading goes on with the remaining
                // settings.
                registrationControl.IV = StampCodec.StampIv;
                registrationControl.LoadLicense();
            }
            catch (Exception exp)
            {
                FileLogger.LogException("שגיאה בטעינת קובץ רישיון",exp);
            }

            try {
                // A failure while styling the button is swallowed so the form still loads.
                ApplySystemButtonStyle(systemStyleButton);
            } catch { }
            // The shield button is shown only when IsRunningAsAdministrator returns false.
            systemStyleButton.Visible = !IsRunningAsAdministrator();
            currentUserName = Environment.UserName;
            // Index 0 of GetCommandLineArgs is the program path, so index 1 is the first real
            // argument. For example, "kiosk1/abc" has '/' at index 6, which yields "kiosk1". An
            // argument with no '/', or with '/' at index 0, keeps the Windows user name.
            if (Environment.GetCommandLineArgs().Length > 1) {
                string param = Environment.GetCommandLineArgs()[1];
                if (param.IndexOf('/') > 0)
                    currentUserName = param.Substring(0, param.IndexOf('/'));
            }
            // The name is appended, so the label's designer text serves as its prefix.
            userLabel.Text += currentUserName;

            // Each row has five cells: title, main window title, path, arguments and a Hebrew
            // secured/not-secured text. The checkbox mirrors Enable, and the Tag holds the
            // ProgramItem so the edit and delete handlers can reach it.
            foreach (ProgramItem prog in KioskApp.AppSettings.ProgramsSettings)
            {
                ListViewItem item = new ListViewItem(new string[] { prog.Title, prog.MainWindowTitle, prog.Path, prog.Args, (prog.Secured ? "מוגן" : "לא מוגן" )});
                item.Tag = prog;
                item.Checked = prog.Enable;
                programsList.Items.Add(item);
            }
            managerPasswordBox.Text = KioskApp.AppSettings.ManagerPassword;
            freeUserCodeBox.Text = KioskApp.AppSettings.FreeUserCode;
            freeUserPasswordBox.Text = KioskApp.AppSettings.FreeUserPassword;
            // A TimeOut of 0 or less leaves timeOutBox at its designer value and unchecks
            // autoLogoutCheck. NumericUpDown.Value throws ArgumentOutOfRangeException for a value
            // outside Minimum and Maximum, and these assignments are not inside a try.
            if (KioskApp.AppSettings.TimeOut > 0)
            {
                timeOutBox.Value = KioskApp.AppSettings.TimeOut;
            }
            else
                autoLogoutCheck.Checked = false;

            // The stored seconds are shown as minutes. For example, 300 seconds shows as 5.
            autoLogoutBox.Value = KioskApp.AppSettings.SecondsToAutoLogout / 60;
            emailBox.Text = KioskApp.AppSettings.EmailAddress;
            imageForCoverBox.Text = KioskApp.AppSettings.ImageForCover;
            alwaysPaidModeCheck.Checked = KioskApp.AppSettings.AlwaysPaidMode;
            resetOnLockCheck.Checked = KioskApp.AppSettings.ResetOnLock;
            enablePrintCheck.Checked = KioskApp.AppSettings.EnablePrint;
            // The print options group starts enabled or disabled to match the loaded EnablePrint
            // flag.
            printGroup.Enabled = enablePrintCheck.Checked;

            // Only these four Shabbat options are set from settings. noActionRadio is not assigned
            // here, so if all four flags are false, no radio is checked by this code.
            shutDownComputerRadio.Checked = KioskApp.AppSettings.ShutDownComputerInShabet;
            shutDownScreenRadio.Checked = KioskApp.AppSettings.ShutDownScreenInShabet;
            hibernateRadio.Checked = KioskApp.AppSettings.HibernateInShabet;
            suspendRadio.Checked = KioskApp.AppSettings.SuspendInShabet;
            runOskCheck.Checked = KioskApp.AppSettings.RunOsk;
            serverAddressBox.Text = KioskApp.AppSettings.LocalServerAddress;
            serverPortBox.Text = KioskApp.AppSettings.LocalServerPort.ToString();
            mosadCodeBox.Text = KioskApp.AppSettings.MosadCode;
            pageCostBox.Value = KioskApp.AppSettings.PageCost;
            saferServerUrlBox.Text = KioskApp.AppSettings.SaferServerUrl;

            // LoadValues runs before the printer type, printer list and time panels are filled.
            LoadValues();
            // One radio is checked for each known PrinterType. A value that matches none leaves
            // all four radios as the designer set them.
            if (KioskApp.AppSettings.CurrentPrinterType == PrinterType.UseBuiltInPrinters)
                builtInPrinterRadio.Checked = true;
            if (KioskApp.AppSettings.CurrentPrinterType == PrinterType.UsePostScriptPrinter)
                postScriptPrinterRadio.Checked = true;
            if (KioskApp.AppSettings.CurrentPrinterType == PrinterType.UseVirtualPrinter)
                virtualPrinterRadio.Checked = true;
            if (KioskApp.AppSettings.CurrentPrinterType == PrinterType.UsePrinterMonitor)
                printerMonitorRadio.Checked = true;

            // Printers are added to the list view in the same order as AppSettings.Printers.
            foreach (PrinterSettings p in KioskApp.AppSettings.Printers)
            {
                AddPrinterItem(p);
            }
            useLprCheck.Checked = KioskApp.AppSettings.UseLPR;
            defaultPrinterComboBox.Text = KioskApp.AppSettings.RealPrinterName;
            secondaryPrinterComboBox.Text = KioskApp.AppSettings.VirtualPrinterName;
            // Cover times go into coverTimesPanel and paid-usage times go into closingTimesPanel,
            // each through AddTime with its from and to values.
            foreach (FromToTime cov in KioskApp.AppSettings.CoverTimes)
                AddTime(coverTimesPanel, cov.From, cov.To);
            foreach (FromToTime use in KioskApp.AppSettings.PaidUsageTimes)
                AddTime(closingTimesPanel, use.From, use.To);
            localServerLoginCheck.Checked = KioskApp.AppSettings.UseLocalServerLoginMethode;
            nedarimLoginCheck.Checked = KioskApp.AppSettings.UseNedarimLoginMethode;
            showClockCheck.Checked = KioskApp.AppSettings.ShowClock;
            showUserNameCheck.Checked = KioskApp.AppSettings.ShowUserName;
            blockOtzarCheck.Checked = KioskApp.AppSettings.BlockOtzar;
            newPrintMethodCheck.Checked = KioskApp.AppSettings.UseNewPrintMethod;
            // Filling the controls above can count as edits, so both flags are cleared last to
            // leave the just-loaded values counted as unchanged.
            isModified = false;
            IsChanged = false;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        void AddPrinterItem(PrinterSettings p)
        {
            // The four cells are the real printer name, the title, and a Hebrew yes/no for duplex
            // and for color. The Tag keeps the PrinterSettings for RemovePrinterItem.
            ListViewItem item = new ListViewItem(new string[] { p.RealPrinterName, p.PrinterTitle, (p.CanDuplex ? "כן" : "לא"), (p.CanColor ? "כן" : "לא") });
            item.Tag = p;
            printerListView.Items.Add(item);

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void RemovePrinterItem(PrinterSettings p)
        {
            // Rows are matched by object reference on the Tag, not by printer name. Only the same
            // instance that was passed to AddPrinterItem is found, and a separate object with
            // equal values removes nothing.
            foreach (ListViewItem item in printerListView.Items)
            {
                if (item.Tag == p)
                {
                    item.Remove();
                    // Stops after the first match, so at most one row is removed per call.
                    break;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnAddProgramClick(object sender, EventArgs e)
        {
            try
            {
                using frmProgram frm = new frmProgram();
                frm.IsEditMode = false ;
                // Only Cancel aborts. Any other dialog result builds a new ProgramItem from the
                // dialog's fields.
                if (frm.ShowDialog(this) == DialogResult.Cancel)
                    return;

                ProgramItem prog = new ProgramItem();
                prog.Title = frm.txtTitle.Text;
                prog.MainWindowTitle = frm.txtMainWindowTitle.Text;
                prog.MainWindowClassName = frm.txtMainWindowClassName.Text;
                prog.Path = frm.txtPath.Text;
                prog.Args = frm.txtArgumants.Text;
                // New programs start enabled, so their row appears checked.
                prog.Enable = true ;
                prog.Secured = frm.checkBoxSecured.Checked;

                ListViewItem item = new ListViewItem(new string[] { prog.Title, prog.MainWindowTitle, prog.Path, prog.Args, (prog.Secured ? "מוגן" : "לא מוגן" )});
                item.Tag = prog;
                item.Checked = prog.Enable;
                programsList.Items.Add(item);

                // The same ProgramItem goes into the row's Tag and into ProgramsSettings, so later
                // edits and deletes through the row reach this settings entry.
                KioskApp.AppSettings.ProgramsSettings.Add(prog);

                isModified = true;
                IsChanged = true;
            }
            catch (Exception exp)
            {
                // Exceptions are logged and not shown to the user. A failure before the flags are
                // set leaves isModified and the Save button unchanged.
                FileLogger.LogException("שגיאה בהוספת תוכנה", exp );
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnEditProgramClick(object sender, EventArgs e)
        {
            // With nothing selected this does nothing. With several rows selected, only the first
            // selected row is edited.
            if (programsList.SelectedItems.Count == 0) return;
            using frmProgram frm = new frmProgram();
            frm.IsEditMode = true;
            ProgramItem prog = (ProgramItem)programsList.SelectedItems[0].Tag;
            frm.txtTitle.Text = prog.Title;
            frm.txtMainWindowTitle.Text = prog.MainWindowTitle;
            frm.txtMainWindowClassName.Text = prog.MainWindowClassName;
            frm.txtPath.Text = prog.Path;
            frm.txtArgumants.Text = prog.Args;
            // Menu items to remove and sub-processes go to the dialog and are read back. They are
            // not shown in any list column.
            frm.MenuItemsToRemove = prog.MenuItemsToRemove ;
            frm.SubProcesses = prog.SubProcesses;
            frm.checkBoxSecured.Checked = prog.Secured;
            // On Cancel the ProgramItem is left untouched, because the dialog values are copied
            // back only after this check.
            if (frm.ShowDialog(this) == DialogResult.Cancel)
                return;
            prog.Title = frm.txtTitle.Text;
            prog.MainWindowTitle = frm.txtMainWindowTitle.Text;
            prog.MainWindowClassName = frm.txtMainWindowClassName.Text;
            prog.Path = frm.txtPath.Text;
            prog.Args = frm.txtArgumants.Text;
            prog.MenuItemsToRemove = frm.MenuItemsToRemove;
            prog.SubProcesses = frm.SubProcesses;
            prog.Secured = frm.checkBoxSecured.Checked;

            // SubItems 1 to 4 follow the cell order used when rows are built: window title, path,
            // arguments and secured text.
            programsList.SelectedItems[0].Text = prog.Title;
            programsList.SelectedItems[0].SubItems[1].Text = prog.MainWindowTitle;
            programsList.SelectedItems[0].SubItems[2].Text = prog.Path;
            programsList.SelectedItems[0].SubItems[3].Text = prog.Args;
            programsList.SelectedItems[0].SubItems[4].Text = (prog.Secured ? "מוגן" : "לא מוגן");

            isModified = true;
            IsChanged = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnDeleteProgramClick(object sender, EventArgs e)
        {
            // Only the first selected row is deleted.
            if (programsList.SelectedItems.Count == 0) return;
            ProgramItem prog = (ProgramItem)programsList.SelectedItems[0].Tag;
            string title = prog.Title;
            // Any answer other than Yes leaves both the settings and the list unchanged.
            if (MessageBox.Show(this, "האם למחוק תוכנה " + title + "?", "", MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;
            // The object from the row's Tag is removed from ProgramsSettings first, and then its
            // row is removed from the list.
            KioskApp.AppSettings.ProgramsSettings.Remove(prog);
            programsList.Items.Remove(programsList.SelectedItems[0]);
            isModified = true;
            IsChanged = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        bool ValidateManagerPassword()
        {
            // Only an empty box is rejected, so a password made of spaces passes. On failure the
            // first tab (index 0) is selected and the box is focused before returning false.
            if (managerPasswordBox.Text.Length == 0)
            {
                MessageBox.Show("יש להקליד סיסמת מנהל");
                mainTabs.SelectTab(0);
                managerPasswordBox.Focus();
                return false;
            }
            else return true;
        }
    }
}
