using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace MelreNor.Forms
{
    public class frmSearchElements : Form
    {
        /// <summary>
        /// This is the window that the tree, element list, removal and minimize act on. It is zero
        /// until a window is picked or a search succeeds.
        /// </summary>
        private IntPtr selectedWindow;
        private IContainer components = null;
        private ListView LVprocesses;
        private ColumnHeader colProcessName;
        private ColumnHeader colProcessId;
        private ListView LVwindows;
        private ColumnHeader colWindowTitle;
        private ColumnHeader colWindowHandle;
        private TableLayoutPanel tableMain;
        private Label labelElements;
        private Label labelWindows;
        private Panel panelProcessButtons;
        private Label labelProcesses;
        private ColumnHeader colWindowClass;
        private Panel panelElements;
        private SplitContainer splitElements;
        private ListView LVelements;
        private ColumnHeader colElementTitle;
        private ColumnHeader colElementHandle;
        private ColumnHeader colElementClass;
        private TableLayoutPanel tableElements;
        private Panel panelElementButtons;
        private Button btMAX;
        private Button btMIN;
        private CheckBox CBmin;
        private Button BTkill;
        private Button BTrefresh;
        private Panel panelSearch;
        private Button BTsearch;
        private TextBox TBtitle;
        private Button BTremoveelement;
        private TextBox TBClass;
        private Label labelTitle;
        private Label labelClass;
        private TableLayoutPanel tableTree;
        private TreeView TreeViewprocess;
        private Label labelTree;
        private ColumnHeader colProcessExtra;
        private Button BTactivate;
        private Button BTminimize;

        public frmSearchElements()
        {
            InitializeComponent();
     
            
        }
        private Process currentProcess;
        /// <summary>
        /// Each item's Tag holds its Process, and the list sorts ascending by name. This runs on
        /// form Load, on refresh and after a kill. A process that ends while the list is built is
        /// left out.
        /// </summary>
        private void LoadProcesses()
        {
             
            LVprocesses.Items.Clear();
            foreach (Process p in Process.GetProcesses())
            {
                try
                {
                    LVprocesses.Items.Add(new ListViewItem(new[] { p.ProcessName, p.Id.ToString() }) { Tag = p });
                }
                catch (InvalidOperationException)
                {
                }
            }
        }

        private void BTrefresh_Click(object sender, EventArgs e)
        {

            LoadProcesses();
            System.Media.SystemSounds.Beep.Play();

        }

        private void LVprocesses_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void LVprocesses_ItemSelectionChanged(object sender,
            ListViewItemSelectionChangedEventArgs e)
        {
            // Clears all three views so nothing from the previous process remains.
            LVwindows.Items.Clear();
            TreeViewprocess.Nodes.Clear();
            LVelements.Items.Clear();
            // This also fires on deselection, so currentProcess follows the last item whose
            // selection changed, not only a selected one.
            currentProcess = e.Item.Tag as Process;
            foreach (IntPtr ptr in WindowEnumerator.NativeMethods.WindowEnumerator.GetWindows(currentProcess))
            {


                LVwindows.Items.Add(new ListViewItem(new[]
                {
                            WindowEnumerator.NativeMethods.WindowText.GetWindowText(ptr),
                            ptr.ToString(),
                            WindowEnumerator.NativeMethods.GetWindowClass((int)ptr)
                        })
                { Tag = ptr });
            }
            System.Media.SystemSounds.Beep.Play();
        }

        private TreeNode PopulateTree(IntPtr element, int index)
        {


            IntPtr child = WindowEnumerator.NativeMethods.WindowTreeWalker.GetChild(element, index);

            for (int i = WindowEnumerator.NativeMethods.WindowTreeWalker.GetChildCount(child) - 1; i >= 0; i--)
            {

                PopulateTree(child, i);

            }
            return new TreeNode(WindowEnumerator.NativeMethods.WindowTreeWalker.GetName(element, (uint)index) + " {" +
                                    WindowEnumerator.NativeMethods.WindowTreeWalker.NormalizeName(WindowEnumerator.NativeMethods.WindowTreeWalker.GetName(element, (uint)index) + " ")
            )
            {
                Tag = index
            };

        }



        private void LVwindows_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            TBtitle.Text = e.Item.SubItems[0].Text;
            // Subitem indexes follow the column order: title, handle, class.
            TBClass.Text = e.Item.SubItems[2].Text;
            selectedWindow = (IntPtr)e.Item.Tag;
            UpdateTreeView();
        }

        /// <summary>
        /// Builds only two levels: the main element's children and their children, each walked from
        /// the last index to the first. Node text and Tag both hold the normalized name that
        /// removal later matches on.
        /// </summary>
        private void UpdateTreeView()
        {
            TreeViewprocess.Nodes.Clear();
            LVelements.Items.Clear();

            // Kept in a field because BTremoveelement_Click walks the same element.
            mainElement = WindowEnumerator.NativeMethods.WindowTreeWalker.GetMainElement(selectedWindow);

            for (int i = WindowEnumerator.NativeMethods.WindowTreeWalker.GetChildCount(mainElement) - 1; i >= 0; i--)
            {
                var node = new TreeNode(WindowEnumerator.NativeMethods.WindowTreeWalker.NormalizeName(WindowEnumerator.NativeMethods.WindowTreeWalker.GetName(mainElement, (uint)i))) { Tag = WindowEnumerator.NativeMethods.WindowTreeWalker.NormalizeName(WindowEnumerator.NativeMethods.WindowTreeWalker.GetName(mainElement, (uint)i)) };
                IntPtr child = WindowEnumerator.NativeMethods.WindowTreeWalker.GetChild(mainElement, i);

                for (int j = WindowEnumerator.NativeMethods.WindowTreeWalker.GetChildCount(child) - 1; j >= 0; j--)
                {
                    node.Nodes.Add(new TreeNode(WindowEnumerator.NativeMethods.WindowTreeWalker.NormalizeName(WindowEnumerator.NativeMethods.WindowTreeWalker.GetName(child, (uint)j))) { Tag = WindowEnumerator.NativeMethods.WindowTreeWalker.NormalizeName(WindowEnumerator.NativeMethods.WindowTreeWalker.GetName(child, (uint)j)) });
                }

                TreeViewprocess.Nodes.Add(node);
            }


            foreach (IntPtr element in WindowEnumerator.NativeMethods.GetAllElements(selectedWindow))
                LVelements.Items.Add(new ListViewItem(new[]
                {
                            WindowEnumerator.NativeMethods.WindowText.GetWindowText(element),
                            element.ToString(),
                            WindowEnumerator.NativeMethods.GetWindowClass((int)element)
                        })
                { Tag = element });
        }

        private void frmSearchElements_Load(object sender, EventArgs e)
        {
            LoadProcesses();
        }
        /// <summary>
        /// Zero until UpdateTreeView runs.
        /// </summary>
        IntPtr mainElement = IntPtr.Zero;
        private void BTremoveelement_Click(object sender, EventArgs e)
        {
            // Nothing to hide until a window is chosen and a tree node is selected.
            if (selectedWindow == IntPtr.Zero || mainElement == IntPtr.Zero || TreeViewprocess.SelectedNode == null)
                return;
            string selectedName = TreeViewprocess.SelectedNode.Text;
            for (int i = WindowEnumerator.NativeMethods.WindowTreeWalker.GetChildCount(mainElement) - 1; i >= 0; i--)
            {
                // Matching is by normalized name and ignores case, so with duplicate names the
                // first match from the highest index wins. A match at this level ends the whole
                // search.
                if (WindowEnumerator.NativeMethods.WindowTreeWalker.NormalizeName(WindowEnumerator.NativeMethods.WindowTreeWalker.GetName(mainElement, (uint)i)).ToLower() == selectedName.ToLower())
                {
                    WindowEnumerator.NativeMethods.WindowTreeWalker.SetState(mainElement, (uint)i, WindowEnumerator.NativeMethods.WindowTreeWalker.StateInvisible | WindowEnumerator.NativeMethods.WindowTreeWalker.StateOffscreen);
                    break;
                }


                var child = WindowEnumerator.NativeMethods.WindowTreeWalker.GetChild(mainElement, i);
                for (int j = WindowEnumerator.NativeMethods.WindowTreeWalker.GetChildCount(child) - 1; j >= 0; j--)
                {
                    if (WindowEnumerator.NativeMethods.WindowTreeWalker.NormalizeName(WindowEnumerator.NativeMethods.WindowTreeWalker.GetName(child, (uint)j)).ToLower() == selectedName.ToLower())
                    {
                        WindowEnumerator.NativeMethods.WindowTreeWalker.SetState(child, (uint)j, WindowEnumerator.NativeMethods.WindowTreeWalker.StateInvisible | WindowEnumerator.NativeMethods.WindowTreeWalker.StateOffscreen);
                        // This break only ends the scan of this child's children, so later
                        // top-level children are still compared.
                        break;
                    }

                }
            }
            // Reset and the removal below run whether or not any name matched.
            WindowEnumerator.NativeMethods.WindowTreeWalker.Reset(selectedWindow);
            TreeViewprocess.SelectedNode.Remove();
        }

        private void LVelements_SelectedIndexChanged(object sender, EventArgs e)
        {
        }



        private void LVelements_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Deselection is ignored, so selectedElement keeps the last picked element.
            if (!e.IsSelected)
                return;

            selectedElement = (IntPtr)e.Item.Tag;
            // Exactly one of btMIN and btMAX is enabled, depending on whether the element is
            // minimized.
            btMIN.Enabled = !WindowEnumerator.NativeMethods.IsMinimized(selectedElement);
            btMAX.Enabled = WindowEnumerator.NativeMethods.IsMinimized(selectedElement);
            // Keeps the checkbox from acting when the selected element is the checkbox itself.
            CBmin.Enabled = selectedElement != CBmin.Handle;
            // The checkbox only shows the element's state here, so its handler, which changes the
            // window state, is detached while Checked is set.
            CBmin.CheckedChanged -= CBmin_CheckedChanged;
            CBmin.Checked = WindowEnumerator.NativeMethods.IsMinimized(selectedElement);
            CBmin.CheckedChanged += CBmin_CheckedChanged;
            Text = APIv2.GetText.GetWindowText(selectedElement);
        }

        /// <summary>
        /// Zero until an element is picked. The element handlers return early on zero.
        /// </summary>
        private IntPtr selectedElement;
        private void BTmaximize_Click(object sender, EventArgs e)
        {
            if (selectedElement == IntPtr.Zero)
                return;
            // Maximizes the window, from minimized too.
            WindowEnumerator.NativeMethods.ShowWindow((int)selectedElement, (int)APIv2.ShowWindowState.ShowMaximized);

        }

        private void BTShow_Click(object sender, EventArgs e)
        {
            if (selectedElement == IntPtr.Zero)
                return;
            WindowEnumerator.NativeMethods.ShowWindow((int)selectedElement, (int)APIv2.ShowWindowState.ShowMinimized);
        }



        /// <summary>
        /// Checked minimizes the window as btMIN does, and unchecked restores it.
        /// </summary>
        private void CBmin_CheckedChanged(object sender, EventArgs e)
        {
            if (selectedElement == IntPtr.Zero)
                return;
            if (CBmin.Checked)
                WindowEnumerator.NativeMethods.ShowWindow((int)selectedElement, (int)APIv2.ShowWindowState.ShowMinimized);
            else WindowEnumerator.NativeMethods.ShowWindow((int)selectedElement, (int)APIv2.ShowWindowState.Restore);
        }

        private void BTkill_Click(object sender, EventArgs e)
        {
            KilProcess();
        }

        private void LVprocesses_KeyPress(object sender, KeyPressEventArgs e)
        {



        }

        private void LVprocesses_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                KilProcess();
        }

        private void KilProcess()
        {
            // A beep tells the operator that no process has been chosen yet.
            if (currentProcess == null)
            {
                System.Media.SystemSounds.Beep.Play();
                return;
            }

            // RightAlign and RtlReading match the form's right-to-left layout. Button1, Yes, is
            // the default.
            if (MessageBox.Show(this, "Are you sure you want to kill  " + currentProcess.ProcessName + "?", "Alert", MessageBoxButtons.YesNo,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading) == DialogResult.Yes)
            {
                // A protected or already ended process cannot be killed; the reason is shown.
                try
                {
                    currentProcess.Kill();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message);
                }
                LoadProcesses();
            }
        }

        private void BTsearch_Click(object sender, EventArgs e)
        {
            // With both boxes empty there is nothing to search for.
            if (TBClass.Text == "" && TBtitle.Text == "")
                return;
            int handle = 0;
            // An empty box is passed as null rather than an empty string.
            if (TBClass.Text == "")
                handle = WindowEnumerator.NativeMethods.GetHandle(null, TBtitle.Text);
            else
            {
                if (TBtitle.Text == "")
                    handle = WindowEnumerator.NativeMethods.GetHandle(TBClass.Text, null);
                else
                    handle = WindowEnumerator.NativeMethods.GetHandle(TBClass.Text, TBtitle.Text);
            }

            // Zero means no match, and the current window and tree stay as they were.
            if (handle != 0)
            {
                selectedWindow = (IntPtr)handle;
                UpdateTreeView();
            }
        }

        private void TreeViewprocess_ItemDrag(object sender, ItemDragEventArgs e)
        {
        }





        private void BTactivate_Click(object sender, EventArgs e)
        {
            if (selectedElement == IntPtr.Zero)
                return;

            APIv2.EnableWindow(selectedElement, true);
        }

        private void BTInspect_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Acts on the window from LVwindows or the search, not on selectedElement.
        /// </summary>
        private void BTminimize_Click(object sender, EventArgs e)
        {
            APIv2.ShowWindow(selectedWindow, APIv2.ShowWindowState.Minimize);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            LVprocesses = new ListView();
            colProcessName = new ColumnHeader();
            colProcessId = new ColumnHeader();
            colProcessExtra = new ColumnHeader();
            LVwindows = new ListView();
            colWindowTitle = new ColumnHeader();
            colWindowHandle = new ColumnHeader();
            colWindowClass = new ColumnHeader();
            tableMain = new TableLayoutPanel();
            panelElements = new Panel();
            splitElements = new SplitContainer();
            tableElements = new TableLayoutPanel();
            LVelements = new ListView();
            colElementTitle = new ColumnHeader();
            colElementHandle = new ColumnHeader();
            colElementClass = new ColumnHeader();
            panelElementButtons = new Panel();
            BTactivate = new Button();
            CBmin = new CheckBox();
            btMAX = new Button();
            btMIN = new Button();
            tableTree = new TableLayoutPanel();
            TreeViewprocess = new TreeView();
            labelTree = new Label();
            labelElements = new Label();
            labelWindows = new Label();
            panelProcessButtons = new Panel();
            BTkill = new Button();
            BTrefresh = new Button();
            labelProcesses = new Label();
            panelSearch = new Panel();
            labelTitle = new Label();
            labelClass = new Label();
            BTsearch = new Button();
            TBClass = new TextBox();
            TBtitle = new TextBox();
            BTremoveelement = new Button();
            BTminimize = new Button();
            tableMain.SuspendLayout();
            panelElements.SuspendLayout();
            ((ISupportInitialize)splitElements).BeginInit();
            splitElements.Panel1.SuspendLayout();
            splitElements.Panel2.SuspendLayout();
            splitElements.SuspendLayout();
            tableElements.SuspendLayout();
            panelElementButtons.SuspendLayout();
            tableTree.SuspendLayout();
            panelProcessButtons.SuspendLayout();
            panelSearch.SuspendLayout();
            SuspendLayout();

            LVprocesses.Columns.AddRange(new[] { colProcessName, colProcessId, colProcessExtra });
            LVprocesses.Dock = DockStyle.Fill;
            LVprocesses.FullRowSelect = true;
            LVprocesses.HideSelection = false;
            LVprocesses.Location = new Point(557, 34);
            LVprocesses.Margin = new Padding(4);
            LVprocesses.MultiSelect = false;
            LVprocesses.Name = "LVprocesses";
            LVprocesses.RightToLeftLayout = true;
            LVprocesses.Size = new Size(267, 498);
            LVprocesses.Sorting = SortOrder.Ascending;
            LVprocesses.TabIndex = 3;
            LVprocesses.UseCompatibleStateImageBehavior = false;
            LVprocesses.View = View.Details;
            LVprocesses.ItemSelectionChanged += LVprocesses_ItemSelectionChanged;
            LVprocesses.SelectedIndexChanged += LVprocesses_SelectedIndexChanged;
            LVprocesses.KeyDown += LVprocesses_KeyDown;
            LVprocesses.KeyPress += LVprocesses_KeyPress;

            colProcessName.Text = "";
            colProcessName.Width = 89;
            colProcessId.Text = "";
            colProcessId.Width = 49;
            colProcessExtra.Text = "";
            colProcessExtra.Width = 122;

            LVwindows.Columns.AddRange(new[] { colWindowTitle, colWindowHandle, colWindowClass });
            LVwindows.Dock = DockStyle.Fill;
            LVwindows.FullRowSelect = true;
            LVwindows.HideSelection = false;
            LVwindows.Location = new Point(281, 34);
            LVwindows.Margin = new Padding(4);
            LVwindows.MultiSelect = false;
            LVwindows.Name = "LVwindows";
            LVwindows.RightToLeftLayout = true;
            LVwindows.Size = new Size(268, 498);
            LVwindows.Sorting = SortOrder.Ascending;
            LVwindows.TabIndex = 4;
            LVwindows.UseCompatibleStateImageBehavior = false;
            LVwindows.View = View.Details;
            LVwindows.ItemSelectionChanged += LVwindows_ItemSelectionChanged;

            colWindowTitle.Text = "";
            colWindowTitle.Width = 124;
            colWindowHandle.Text = "";
            colWindowClass.Text = "";

            tableMain.ColumnCount = 3;
            tableMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333f));
            tableMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33334f));
            tableMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33334f));
            tableMain.Controls.Add(panelElements, 2, 1);
            tableMain.Controls.Add(labelElements, 2, 0);
            tableMain.Controls.Add(labelWindows, 1, 0);
            tableMain.Controls.Add(LVprocesses, 0, 1);
            tableMain.Controls.Add(LVwindows, 1, 1);
            tableMain.Controls.Add(panelProcessButtons, 0, 2);
            tableMain.Controls.Add(labelProcesses, 0, 0);
            tableMain.Controls.Add(panelSearch, 1, 2);
            tableMain.Controls.Add(BTremoveelement, 2, 2);
            tableMain.Dock = DockStyle.Fill;
            tableMain.Location = new Point(0, 0);
            tableMain.Margin = new Padding(4);
            tableMain.Name = "tableMain";
            tableMain.RowCount = 3;
            tableMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 30f));
            tableMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            tableMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 92f));
            tableMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            tableMain.Size = new Size(828, 628);
            tableMain.TabIndex = 6;

            panelElements.Controls.Add(splitElements);
            panelElements.Dock = DockStyle.Fill;
            panelElements.Location = new Point(3, 33);
            panelElements.Name = "panelElements";
            panelElements.Size = new Size(271, 500);
            panelElements.TabIndex = 15;

            splitElements.Dock = DockStyle.Fill;
            splitElements.Location = new Point(0, 0);
            splitElements.Name = "splitElements";
            splitElements.Orientation = Orientation.Horizontal;
            splitElements.Panel1.Controls.Add(tableElements);
            splitElements.Panel1.RightToLeft = RightToLeft.Yes;
            splitElements.Panel2.Controls.Add(tableTree);
            splitElements.Panel2.RightToLeft = RightToLeft.Yes;
            splitElements.Size = new Size(271, 500);
            splitElements.SplitterDistance = 278;
            splitElements.TabIndex = 0;

            tableElements.ColumnCount = 1;
            tableElements.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            tableElements.Controls.Add(LVelements, 0, 0);
            tableElements.Controls.Add(panelElementButtons, 0, 1);
            tableElements.Dock = DockStyle.Fill;
            tableElements.Location = new Point(0, 0);
            tableElements.Name = "tableElements";
            tableElements.RowCount = 2;
            tableElements.RowStyles.Add(new RowStyle(SizeType.Percent, 84.19355f));
            tableElements.RowStyles.Add(new RowStyle(SizeType.Percent, 15.80645f));
            tableElements.Size = new Size(271, 278);
            tableElements.TabIndex = 18;

            LVelements.Columns.AddRange(new[] { colElementTitle, colElementHandle, colElementClass });
            LVelements.Dock = DockStyle.Fill;
            LVelements.FullRowSelect = true;
            LVelements.HideSelection = false;
            LVelements.Location = new Point(3, 3);
            LVelements.MultiSelect = false;
            LVelements.Name = "LVelements";
            LVelements.RightToLeftLayout = true;
            LVelements.Size = new Size(265, 228);
            LVelements.TabIndex = 17;
            LVelements.UseCompatibleStateImageBehavior = false;
            LVelements.View = View.Details;
            LVelements.ItemSelectionChanged += LVelements_ItemSelectionChanged;
            LVelements.SelectedIndexChanged += LVelements_SelectedIndexChanged;

            colElementTitle.Text = "";
            colElementTitle.Width = 97;
            colElementHandle.Text = "";
            colElementHandle.TextAlign = HorizontalAlignment.Right;
            colElementClass.Text = "";
            colElementClass.TextAlign = HorizontalAlignment.Right;
            colElementClass.Width = 103;

            panelElementButtons.Controls.Add(BTactivate);
            panelElementButtons.Controls.Add(CBmin);
            panelElementButtons.Controls.Add(btMAX);
            panelElementButtons.Controls.Add(btMIN);
            panelElementButtons.Dock = DockStyle.Fill;
            panelElementButtons.Location = new Point(3, 237);
            panelElementButtons.Name = "panelElementButtons";
            panelElementButtons.Size = new Size(265, 38);
            panelElementButtons.TabIndex = 18;

            BTactivate.Location = new Point(81, 5);
            BTactivate.Name = "BTactivate";
            BTactivate.Size = new Size(56, 28);
            BTactivate.TabIndex = 2;
            BTactivate.Text = "";
            BTactivate.UseVisualStyleBackColor = true;
            BTactivate.Click += BTactivate_Click;

            CBmin.Appearance = Appearance.Button;
            CBmin.AutoSize = true;
            CBmin.Location = new Point(11, 8);
            CBmin.Name = "CBmin";
            CBmin.Size = new Size(52, 27);
            CBmin.TabIndex = 1;
            CBmin.Text = "";
            CBmin.UseVisualStyleBackColor = true;
            CBmin.CheckedChanged += CBmin_CheckedChanged;

            btMAX.Location = new Point(205, 5);
            btMAX.Name = "btMAX";
            btMAX.Size = new Size(57, 28);
            btMAX.TabIndex = 0;
            btMAX.Text = "";
            btMAX.UseVisualStyleBackColor = true;
            btMAX.Click += BTmaximize_Click;

            btMIN.Location = new Point(143, 5);
            btMIN.Name = "btMIN";
            btMIN.Size = new Size(56, 28);
            btMIN.TabIndex = 0;
            btMIN.Text = "";
            btMIN.UseVisualStyleBackColor = true;
            btMIN.Click += BTShow_Click;

            tableTree.ColumnCount = 1;
            tableTree.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            tableTree.Controls.Add(TreeViewprocess, 0, 1);
            tableTree.Controls.Add(labelTree, 0, 0);
            tableTree.Dock = DockStyle.Fill;
            tableTree.Location = new Point(0, 0);
            tableTree.Name = "tableTree";
            tableTree.RowCount = 2;
            tableTree.RowStyles.Add(new RowStyle(SizeType.Percent, 12.38532f));
            tableTree.RowStyles.Add(new RowStyle(SizeType.Percent, 87.61468f));
            tableTree.RowStyles.Add(new RowStyle(SizeType.Absolute, 20f));
            tableTree.Size = new Size(271, 218);
            tableTree.TabIndex = 0;

            TreeViewprocess.Dock = DockStyle.Fill;
            TreeViewprocess.Location = new Point(3, 29);
            TreeViewprocess.Name = "TreeViewprocess";
            TreeViewprocess.Size = new Size(265, 186);
            TreeViewprocess.TabIndex = 1;
            TreeViewprocess.ItemDrag += TreeViewprocess_ItemDrag;

            labelTree.AutoSize = true;
            labelTree.Dock = DockStyle.Fill;
            labelTree.Location = new Point(3, 0);
            labelTree.Name = "labelTree";
            labelTree.Size = new Size(265, 26);
            labelTree.TabIndex = 2;
            labelTree.Text = "";
            labelTree.TextAlign = ContentAlignment.MiddleCenter;

            labelElements.AutoSize = true;
            labelElements.Dock = DockStyle.Fill;
            labelElements.Location = new Point(4, 0);
            labelElements.Margin = new Padding(4, 0, 4, 0);
            labelElements.Name = "labelElements";
            labelElements.Size = new Size(269, 30);
            labelElements.TabIndex = 9;
            labelElements.Text = "";
            labelElements.TextAlign = ContentAlignment.MiddleCenter;

            labelWindows.AutoSize = true;
            labelWindows.Dock = DockStyle.Fill;
            labelWindows.Location = new Point(281, 0);
            labelWindows.Margin = new Padding(4, 0, 4, 0);
            labelWindows.Name = "labelWindows";
            labelWindows.Size = new Size(268, 30);
            labelWindows.TabIndex = 8;
            labelWindows.Text = "";
            labelWindows.TextAlign = ContentAlignment.MiddleCenter;

            panelProcessButtons.Controls.Add(BTkill);
            panelProcessButtons.Controls.Add(BTrefresh);
            panelProcessButtons.Dock = DockStyle.Fill;
            panelProcessButtons.Location = new Point(556, 539);
            panelProcessButtons.Name = "panelProcessButtons";
            panelProcessButtons.RightToLeft = RightToLeft.Yes;
            panelProcessButtons.Size = new Size(269, 86);
            panelProcessButtons.TabIndex = 6;

            BTkill.Location = new Point(2, 2);
            BTkill.Margin = new Padding(4);
            BTkill.Name = "BTkill";
            BTkill.Size = new Size(91, 31);
            BTkill.TabIndex = 4;
            BTkill.Text = "";
            BTkill.UseVisualStyleBackColor = true;
            BTkill.Click += BTkill_Click;

            BTrefresh.Location = new Point(174, 2);
            BTrefresh.Margin = new Padding(4);
            BTrefresh.Name = "BTrefresh";
            BTrefresh.Size = new Size(91, 31);
            BTrefresh.TabIndex = 4;
            BTrefresh.Text = "";
            BTrefresh.UseVisualStyleBackColor = true;
            BTrefresh.Click += BTrefresh_Click;

            labelProcesses.AutoSize = true;
            labelProcesses.Dock = DockStyle.Fill;
            labelProcesses.Location = new Point(557, 0);
            labelProcesses.Margin = new Padding(4, 0, 4, 0);
            labelProcesses.Name = "labelProcesses";
            labelProcesses.Size = new Size(267, 30);
            labelProcesses.TabIndex = 7;
            labelProcesses.Text = "";
            labelProcesses.TextAlign = ContentAlignment.MiddleCenter;

            panelSearch.Controls.Add(BTminimize);
            panelSearch.Controls.Add(labelTitle);
            panelSearch.Controls.Add(labelClass);
            panelSearch.Controls.Add(BTsearch);
            panelSearch.Controls.Add(TBClass);
            panelSearch.Controls.Add(TBtitle);
            panelSearch.Dock = DockStyle.Fill;
            panelSearch.Location = new Point(280, 539);
            panelSearch.Name = "panelSearch";
            panelSearch.Size = new Size(270, 86);
            panelSearch.TabIndex = 16;

            labelTitle.AutoSize = true;
            labelTitle.Location = new Point(180, 9);
            labelTitle.Name = "labelTitle";
            labelTitle.Size = new Size(87, 17);
            labelTitle.TabIndex = 20;
            labelTitle.Text = "";

            labelClass.AutoSize = true;
            labelClass.Location = new Point(180, 31);
            labelClass.Name = "labelClass";
            labelClass.Size = new Size(86, 17);
            labelClass.TabIndex = 19;
            labelClass.Text = "";

            BTsearch.Location = new Point(179, 55);
            BTsearch.Name = "BTsearch";
            BTsearch.Size = new Size(87, 27);
            BTsearch.TabIndex = 18;
            BTsearch.Text = "";
            BTsearch.UseVisualStyleBackColor = true;
            BTsearch.Click += BTsearch_Click;

            TBClass.Location = new Point(7, 28);
            TBClass.Name = "TBClass";
            TBClass.Size = new Size(166, 24);
            TBClass.TabIndex = 17;

            TBtitle.Location = new Point(7, 6);
            TBtitle.Name = "TBtitle";
            TBtitle.Size = new Size(166, 24);
            TBtitle.TabIndex = 17;

            BTremoveelement.Location = new Point(202, 539);
            BTremoveelement.Name = "BTremoveelement";
            BTremoveelement.Size = new Size(72, 48);
            BTremoveelement.TabIndex = 17;
            BTremoveelement.Text = "";
            BTremoveelement.UseVisualStyleBackColor = true;
            BTremoveelement.Click += BTremoveelement_Click;

            BTminimize.Location = new Point(16, 60);
            BTminimize.Name = "BTminimize";
            BTminimize.Size = new Size(127, 23);
            BTminimize.TabIndex = 21;
            BTminimize.Text = "";
            BTminimize.UseVisualStyleBackColor = true;
            BTminimize.Click += BTminimize_Click;

            AutoScaleDimensions = new SizeF(7f, 16f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(828, 628);
            Controls.Add(tableMain);
            Font = new Font("", 10f, FontStyle.Regular, GraphicsUnit.Point, (byte)177);
            Margin = new Padding(4);
            Name = "frmSearchElements";
            RightToLeft = RightToLeft.Yes;
            RightToLeftLayout = true;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "";
            TopMost = true;
            Load += frmSearchElements_Load;

            tableMain.ResumeLayout(false);
            tableMain.PerformLayout();
            panelElements.ResumeLayout(false);
            splitElements.Panel1.ResumeLayout(false);
            splitElements.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitElements).EndInit();
            splitElements.ResumeLayout(false);
            tableElements.ResumeLayout(false);
            panelElementButtons.ResumeLayout(false);
            panelElementButtons.PerformLayout();
            tableTree.ResumeLayout(false);
            tableTree.PerformLayout();
            panelProcessButtons.ResumeLayout(false);
            panelSearch.ResumeLayout(false);
            panelSearch.PerformLayout();
            ResumeLayout(false);
        }
    }
}
