using System;
using System.Drawing;
using System.Windows.Forms;

namespace MelreNor.Forms
{
    /// <summary>
    /// The designer part of the manager screen: the controls that the other parts use, one tab per
    /// area, each laid out top to bottom.
    /// </summary>
    public partial class frmManag : Form
    {
        private void InitializeComponent()
        {
            this.mainTabs = new TabControl();
            this.userTab = new TabPage("כללי");
            this.programsTab = new TabPage("תוכנות");
            this.freeUserTab = new TabPage("משתמשים ושרת");
            this.shabbatTab = new TabPage("שבת");
            this.printerTab = new TabPage("הדפסה");
            this.coverTab = new TabPage("זמנים");
            this.displayTab = new TabPage("תצוגה");
            this.registrationTab = new TabPage("רישום");
            this.toolsTab = new TabPage("כלים");
            this.saveButton = new Button();
            this.closeButton = new Button();

            // General: the manager password must stay on the first tab, ValidateManagerPassword
            // selects tab 0 before it focuses the box.
            this.userLabel = new Label { Text = "משתמש: " };
            this.managerPasswordLabel = new Label { Text = "סיסמת מנהל (לחיצה מציגה)" };
            this.managerPasswordBox = new TextBox { UseSystemPasswordChar = true };
            this.systemStyleButton = new Button { Text = "הפעל כמנהל" };
            this.autoLogoutCheck = new CheckBox { Text = "הגבלת זמן לשימוש", Checked = true };
            this.timeOutBox = new NumericUpDown { Minimum = 1, Maximum = 10000, Value = 60 };
            this.minutesLabel = new Label { Text = "דקות" };
            this.autoLogoutLabel = new Label { Text = "יציאה אוטומטית אחרי (דקות)" };
            this.autoLogoutBox = new NumericUpDown { Maximum = 10000 };
            this.alwaysPaidModeCheck = new CheckBox { Text = "תמיד בתשלום" };
            this.resetOnLockCheck = new CheckBox { Text = "איפוס בנעילה" };
            this.runOskCheck = new CheckBox { Text = "מקלדת על המסך" };
            this.emailLabel = new Label { Text = "דואר אלקטרוני" };
            this.emailBox = new TextBox();
            this.localServerLoginCheck = new CheckBox { Text = "כניסה דרך השרת המקומי" };
            this.nedarimLoginCheck = new CheckBox { Text = "כניסה דרך נדרים פלוס" };
            AddFlow(this.userTab, this.userLabel, this.managerPasswordLabel, this.managerPasswordBox, this.systemStyleButton,
                this.autoLogoutCheck, this.timeOutBox, this.minutesLabel, this.autoLogoutLabel, this.autoLogoutBox,
                this.alwaysPaidModeCheck, this.resetOnLockCheck, this.runOskCheck, this.emailLabel, this.emailBox,
                this.localServerLoginCheck, this.nedarimLoginCheck);

            // Programs of the task bar
            this.programsList = new ListView { View = View.Details, CheckBoxes = true, FullRowSelect = true, MultiSelect = false, Size = new Size(780, 420) };
            this.programTitleColumn = new ColumnHeader { Text = "כותרת", Width = 140 };
            this.programWindowColumn = new ColumnHeader { Text = "כותרת החלון", Width = 140 };
            this.programPathColumn = new ColumnHeader { Text = "נתיב", Width = 260 };
            this.programArgsColumn = new ColumnHeader { Text = "פרמטרים", Width = 140 };
            this.programSecuredColumn = new ColumnHeader { Text = "מוגן", Width = 80 };
            this.programsList.Columns.AddRange(new ColumnHeader[] { this.programTitleColumn, this.programWindowColumn, this.programPathColumn, this.programArgsColumn, this.programSecuredColumn });
            this.addProgramButton = new Button { Text = "הוסף" };
            this.editProgramButton = new Button { Text = "ערוך" };
            this.deleteProgramButton = new Button { Text = "מחק" };
            AddFlow(this.programsTab, this.programsList, this.addProgramButton, this.editProgramButton, this.deleteProgramButton);

            // Free user and servers
            this.enableFreeUserCheck = new CheckBox { Text = "הצג סיסמה" };
            this.freeUserCodeLabel = new Label { Text = "קוד משתמש חופשי" };
            this.freeUserCodeBox = new TextBox();
            this.freeUserPasswordLabel = new Label { Text = "סיסמת משתמש חופשי" };
            this.freeUserPasswordBox = new TextBox { UseSystemPasswordChar = true };
            this.serverAddressLabel = new Label { Text = "כתובת השרת המקומי" };
            this.serverAddressBox = new TextBox();
            this.serverPortLabel = new Label { Text = "פורט" };
            this.serverPortBox = new TextBox();
            this.connectButton = new Button { Text = "פתח פורט בחומת האש" };
            this.mosadCodeLabel = new Label { Text = "קוד מוסד" };
            this.mosadCodeBox = new TextBox();
            this.serverUrlLabel = new Label { Text = "כתובת השרת" };
            this.saferServerUrlBox = new TextBox();
            this.testServerButton = new Button { Text = "בדוק חיבור" };
            AddFlow(this.freeUserTab, this.freeUserCodeLabel, this.freeUserCodeBox, this.freeUserPasswordLabel, this.freeUserPasswordBox,
                this.enableFreeUserCheck, this.serverAddressLabel, this.serverAddressBox, this.serverPortLabel, this.serverPortBox,
                this.connectButton, this.mosadCodeLabel, this.mosadCodeBox, this.serverUrlLabel, this.saferServerUrlBox, this.testServerButton);

            // Shabbat
            this.noActionRadio = new RadioButton { Text = "ללא פעולה", Checked = true };
            this.suspendRadio = new RadioButton { Text = "השהיה" };
            this.hibernateRadio = new RadioButton { Text = "מצב שינה" };
            this.shutDownScreenRadio = new RadioButton { Text = "כיבוי מסך" };
            this.shutDownComputerRadio = new RadioButton { Text = "כיבוי מחשב" };
            this.shabbatButton = new Button { Text = "נסה עכשיו" };
            AddFlow(this.shabbatTab, this.noActionRadio, this.suspendRadio, this.hibernateRadio, this.shutDownScreenRadio,
                this.shutDownComputerRadio, this.shabbatButton);

            // Printing: the printer type radios sit in their own group so they exclude only each
            // other.
            this.enablePrintCheck = new CheckBox { Text = "אפשר הדפסה" };
            this.printGroup = new GroupBox { Text = "הדפסה", Size = new Size(790, 480) };
            this.pageCostLabel = new Label { Text = "מחיר לדף" };
            this.pageCostBox = new NumericUpDown { Maximum = 10000 };
            this.printerTypeGroup = new GroupBox { Text = "סוג מדפסת", Size = new Size(250, 140) };
            this.builtInPrinterRadio = new RadioButton { Text = "מדפסות רגילות" };
            this.postScriptPrinterRadio = new RadioButton { Text = "מדפסת PostScript" };
            this.virtualPrinterRadio = new RadioButton { Text = "מדפסת וירטואלית" };
            this.printerMonitorRadio = new RadioButton { Text = "מעקב תור הדפסה" };
            AddFlow(this.printerTypeGroup, this.builtInPrinterRadio, this.postScriptPrinterRadio, this.virtualPrinterRadio, this.printerMonitorRadio);
            this.realPrinterLabel = new Label { Text = "מדפסת אמיתית" };
            this.defaultPrinterComboBox = new ComboBox();
            this.virtualPrinterLabel = new Label { Text = "מדפסת וירטואלית" };
            this.secondaryPrinterComboBox = new ComboBox();
            this.useLprCheck = new CheckBox { Text = "LPR" };
            this.newPrintMethodCheck = new CheckBox { Text = "שיטת הדפסה חדשה" };
            this.printerListGroup = new GroupBox { Text = "מדפסות מותרות", Size = new Size(250, 120) };
            this.allowedPrintersList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            this.printerListGroup.Controls.Add(this.allowedPrintersList);
            this.printerSelectGroup = new GroupBox { Text = "מדפסות אמיתיות", Size = new Size(250, 120) };
            this.printerSelectList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            this.printerSelectGroup.Controls.Add(this.printerSelectList);
            this.printersGroup = new GroupBox { Text = "מדפסות מוסתרות", Size = new Size(250, 120) };
            this.hiddenPrintersList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            this.printersGroup.Controls.Add(this.hiddenPrintersList);
            this.reloadButton = new Button { Text = "רענן מדפסות" };
            this.printerListView = new ListView { View = View.Details, FullRowSelect = true, MultiSelect = false, Size = new Size(480, 120) };
            this.printerNameColumn = new ColumnHeader { Text = "מדפסת", Width = 150 };
            this.printerTitleColumn = new ColumnHeader { Text = "כותרת", Width = 150 };
            this.printerDuplexColumn = new ColumnHeader { Text = "דו צדדי", Width = 80 };
            this.printerColorColumn = new ColumnHeader { Text = "צבע", Width = 80 };
            this.printerListView.Columns.AddRange(new ColumnHeader[] { this.printerNameColumn, this.printerTitleColumn, this.printerDuplexColumn, this.printerColorColumn });
            this.addPrinterButton = new Button { Text = "הוסף מדפסת" };
            this.editPrinterButton = new Button { Text = "ערוך מדפסת" };
            this.printerRemoveButton = new Button { Text = "הסר מדפסת" };
            AddFlow(this.printGroup, this.pageCostLabel, this.pageCostBox, this.printerTypeGroup, this.realPrinterLabel,
                this.defaultPrinterComboBox, this.virtualPrinterLabel, this.secondaryPrinterComboBox, this.useLprCheck,
                this.newPrintMethodCheck, this.printerListGroup, this.printerSelectGroup, this.printersGroup, this.reloadButton,
                this.printerListView, this.addPrinterButton, this.editPrinterButton, this.printerRemoveButton);
            AddFlow(this.printerTab, this.enablePrintCheck, this.printGroup).FlowDirection = FlowDirection.LeftToRight;

            // Cover and paid-usage time windows, and the cover image
            this.coverGroup = new GroupBox { Text = "זמני כיסוי", Size = new Size(260, 420) };
            this.coverTimesPanel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true, Size = new Size(250, 340) };
            this.addCoverTimeButton = new Button { Text = "הוסף זמן" };
            AddFlow(this.coverGroup, this.coverTimesPanel, this.addCoverTimeButton);
            this.paidUsageGroup = new GroupBox { Text = "זמני שימוש בתשלום", Size = new Size(260, 420) };
            this.closingTimesPanel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true, Size = new Size(250, 340) };
            this.addPaidTimeButton = new Button { Text = "הוסף זמן" };
            AddFlow(this.paidUsageGroup, this.closingTimesPanel, this.addPaidTimeButton);
            this.imageGroup = new GroupBox { Text = "תמונה לכיסוי", Size = new Size(260, 120) };
            this.imageForCoverBox = new TextBox();
            this.browseImageButton = new Button { Text = "עיון" };
            this.imageFileDialog = new OpenFileDialog();
            AddFlow(this.imageGroup, this.imageForCoverBox, this.browseImageButton);
            AddFlow(this.coverTab, this.coverGroup, this.paidUsageGroup, this.imageGroup).FlowDirection = FlowDirection.LeftToRight;

            // Display
            this.showUserNameCheck = new CheckBox { Text = "הצג שם משתמש" };
            this.showClockCheck = new CheckBox { Text = "הצג שעון" };
            this.blockOtzarCheck = new CheckBox { Text = "חסום את אוצר החכמה" };
            AddFlow(this.displayTab, this.showUserNameCheck, this.showClockCheck, this.blockOtzarCheck);

            // Registration
            this.registrationControl = new KioskTalrerixIndependent.ProgramRegistControl { Dock = DockStyle.Fill };
            this.registrationTab.Controls.Add(this.registrationControl);

            // Tools: registration file on a drive, this machine's address, window search and the
            // four lockdown sections with the shell choice.
            this.driveComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            this.installPrinterButton = new Button { Text = "כתוב קובץ רישום בכונן" };
            this.removePrinterButton = new Button { Text = "מחק קובץ רישום מהכונן" };
            this.ipLabel = new Label();
            this.searchWindowsButton = new Button { Text = "חיפוש רכיבי חלון" };
            this.btnEnableCTRL_ALT_DEL = new Button { Text = "חסום Ctrl+Alt+Del" };
            this.btnDisableCTRL_ALT_DEL = new Button { Text = "בטל חסימת Ctrl+Alt+Del" };
            this.btnEnableUserRestrictions = new Button { Text = "הגבלות משתמש" };
            this.btnDisableUserRestrictions = new Button { Text = "בטל הגבלות משתמש" };
            this.btnEnableMachineRestrictions = new Button { Text = "הגבלות מחשב" };
            this.btnDisableMachineRestrictions = new Button { Text = "בטל הגבלות מחשב" };
            this.btnEnableStartUpProgram = new Button { Text = "הפעלה עם הכניסה" };
            this.btnDisableStartUpProgram = new Button { Text = "בטל הפעלה עם הכניסה" };
            this.rdbMyShell = new RadioButton { Text = "מעטפת: תוכנה זו" };
            this.rdbOtherShell = new RadioButton { Text = "מעטפת: Explorer" };
            AddFlow(this.toolsTab, this.driveComboBox, this.installPrinterButton, this.removePrinterButton, this.ipLabel, this.searchWindowsButton,
                this.btnEnableCTRL_ALT_DEL, this.btnDisableCTRL_ALT_DEL, this.btnEnableUserRestrictions, this.btnDisableUserRestrictions,
                this.btnEnableMachineRestrictions, this.btnDisableMachineRestrictions, this.btnEnableStartUpProgram,
                this.btnDisableStartUpProgram, this.rdbMyShell, this.rdbOtherShell);

            this.mainTabs.Dock = DockStyle.Fill;
            this.mainTabs.TabPages.AddRange(new TabPage[] { this.userTab, this.programsTab, this.freeUserTab, this.shabbatTab,
                this.printerTab, this.coverTab, this.displayTab, this.registrationTab, this.toolsTab });
            this.saveButton.Text = "שמור";
            this.closeButton.Text = "ביטול";
            FlowLayoutPanel buttonsPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40 };
            buttonsPanel.Controls.AddRange(new Control[] { this.saveButton, this.closeButton });

            // Handlers
            this.Load += this.OnFormLoad;
            this.saveButton.Click += this.SaveButtonClick;
            this.closeButton.Click += this.CancelButtonClick;
            this.managerPasswordLabel.MouseDown += this.ShowPasswordMouseDown;
            this.managerPasswordLabel.MouseUp += this.HidePasswordMouseUp;
            this.managerPasswordBox.TextChanged += this.MarkChangedOnSecretEdit;
            this.systemStyleButton.Click += this.RestartAsAdministrator;
            this.autoLogoutCheck.CheckedChanged += this.ToggleAutoLogoutControls;
            this.timeOutBox.ValueChanged += this.MarkChangedOnTimeEdit;
            this.autoLogoutBox.ValueChanged += this.MarkChangedOnLimitSetting;
            this.alwaysPaidModeCheck.CheckedChanged += this.MarkChangedOnOptionToggle;
            this.resetOnLockCheck.CheckedChanged += this.MarkChangedOnOptionToggle;
            this.runOskCheck.CheckedChanged += this.SettingChangedHandler;
            this.emailBox.TextChanged += this.MarkChangedOnEmailEdit;
            this.emailBox.Validating += this.ValidateEmailField;
            this.localServerLoginCheck.CheckedChanged += this.SettingChangedHandler;
            this.nedarimLoginCheck.CheckedChanged += this.SettingChangedHandler;
            this.programsList.ItemChecked += this.ProgramItemChecked;
            this.programsList.DoubleClick += this.OnEditProgramClick;
            this.addProgramButton.Click += this.OnAddProgramClick;
            this.editProgramButton.Click += this.OnEditProgramClick;
            this.deleteProgramButton.Click += this.OnDeleteProgramClick;
            this.enableFreeUserCheck.CheckedChanged += this.TogglePasswordMask;
            this.freeUserCodeBox.TextChanged += this.MarkChangedOnTextEdit;
            this.freeUserPasswordBox.TextChanged += this.MarkChangedOnTextEdit;
            this.serverAddressBox.TextChanged += this.MarkChangedOnServerEdit;
            this.serverPortBox.TextChanged += this.MarkChangedOnServerEdit;
            this.connectButton.Click += this.OpenFirewallPort;
            this.mosadCodeBox.TextChanged += this.MarkChangedOnSettingEdit;
            this.saferServerUrlBox.TextChanged += this.MarkChangedOnServerEdit;
            this.testServerButton.Click += this.TestSaferServerConnection;
            this.suspendRadio.CheckedChanged += this.SettingChangedHandler;
            this.hibernateRadio.CheckedChanged += this.SettingChangedHandler;
            this.shutDownScreenRadio.CheckedChanged += this.SettingChangedHandler;
            this.shutDownComputerRadio.CheckedChanged += this.SettingChangedHandler;
            this.noActionRadio.CheckedChanged += this.SettingChangedHandler;
            this.shabbatButton.Click += this.ConfirmPowerActions;
            this.enablePrintCheck.CheckedChanged += this.TogglePrintControls;
            this.pageCostBox.ValueChanged += this.MarkDirtyAfterInput;
            this.builtInPrinterRadio.CheckedChanged += this.MarkChangedOnPrinterTab;
            this.postScriptPrinterRadio.CheckedChanged += this.MarkChangedOnPrinterTab;
            this.virtualPrinterRadio.CheckedChanged += this.MarkChangedOnPrinterTab;
            this.printerMonitorRadio.CheckedChanged += this.MarkChangedOnPrinterTab;
            this.defaultPrinterComboBox.TextChanged += this.MarkChangedOnPrinterChoice;
            this.secondaryPrinterComboBox.TextChanged += this.MarkChangedOnPrinterChoice;
            this.useLprCheck.CheckedChanged += this.MarkDirtyAfterToggle;
            this.newPrintMethodCheck.CheckedChanged += this.MarkDirtyAfterToggle;
            this.allowedPrintersList.ItemCheck += this.MarkChangedOnAllowedList;
            this.printerSelectList.ItemCheck += this.MarkChangedOnPrinterCheck;
            this.hiddenPrintersList.ItemCheck += this.MarkChangedOnHiddenList;
            this.reloadButton.Click += this.ReloadPrinterLists;
            this.addPrinterButton.Click += this.AddPrinterSetting;
            this.editPrinterButton.Click += this.EditSelectedPrinter;
            this.printerListView.DoubleClick += this.EditSelectedPrinter;
            this.printerRemoveButton.Click += this.RemoveSelectedPrinter;
            this.addCoverTimeButton.Click += this.AddTimeRangeFromButton;
            this.addPaidTimeButton.Click += this.AddPaidTimeRangeFromButton;
            this.imageForCoverBox.TextChanged += this.MarkChangedOnPathEdit;
            this.browseImageButton.Click += this.BrowseForFile;
            this.showUserNameCheck.CheckedChanged += this.MarkDirtyAfterCheck;
            this.showClockCheck.CheckedChanged += this.MarkDirtyAfterCheck;
            this.blockOtzarCheck.CheckedChanged += this.MarkDirtyAfterCheck;
            this.driveComboBox.DropDown += this.LoadDriveList;
            this.installPrinterButton.Click += this.CreateLockFileOnDrive;
            this.removePrinterButton.Click += this.DeleteLockFileOnDrive;
            this.ipLabel.Click += this.ShowLocalIpAddress;
            this.searchWindowsButton.Click += this.ShowSearchDialogInBackground;
            this.btnEnableCTRL_ALT_DEL.Click += this.EnableLocalPolicyClick;
            this.btnDisableCTRL_ALT_DEL.Click += this.DisableLocalPolicyClick;
            this.btnEnableUserRestrictions.Click += this.EnableUserRestrictionsClick;
            this.btnDisableUserRestrictions.Click += this.DisableUserRestrictionsClick;
            this.btnEnableMachineRestrictions.Click += this.EnableMachineRestrictionsClick;
            this.btnDisableMachineRestrictions.Click += this.DisableMachineRestrictionsClick;
            this.btnEnableStartUpProgram.Click += this.EnableStartupEntryClick;
            this.btnDisableStartUpProgram.Click += this.DisableStartupEntryClick;
            this.rdbMyShell.Click += this.EnableMyShellClick;
            this.rdbOtherShell.Click += this.DisableMyShellClick;

            this.ClientSize = new Size(820, 600);
            this.Controls.Add(this.mainTabs);
            this.Controls.Add(buttonsPanel);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "הגדרות מנהל";
        }

        /// <summary>
        /// Fills the container with a top-to-bottom flow of the given controls.
        /// </summary>
        private static FlowLayoutPanel AddFlow(Control parent, params Control[] controls)
        {
            FlowLayoutPanel flow = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoScroll = true };
            foreach (Control c in controls)
            {
                if (c is Label || c is ButtonBase)
                    c.AutoSize = true;
                else if (c is TextBoxBase || c is ComboBox || c is NumericUpDown)
                    c.Width = 240;
            }
            flow.Controls.AddRange(controls);
            parent.Controls.Add(flow);
            return flow;
        }
    }
}
