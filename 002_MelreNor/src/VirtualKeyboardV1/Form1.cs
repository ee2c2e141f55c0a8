/*
 * Implements an always-on-top, on-screen keyboard that types into other applications through
 * SendKeys whenever one of its buttons is clicked. Each key button carries a Tag, and
 * KeyButton_Click uses the Tag and the current Ctrl, Shift and Alt toggles to build the key
 * sequence it sends. Labels on the buttons are rewritten by walking the control tree recursively,
 * either from the KeyEntry layouts built in Form1_Load or from the function-key label table. A
 * timer polls the active input language and switches the layout index and the label set when it
 * changes. Closing by the user only hides the window, so the same instance and its state are
 * reused.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Startup;
using static Licensing.Crypto.CryptoHelper;
namespace VirtualKeyboardV1
{
	public class Form1 : Form
	{
		/// <summary>
		/// Caps lock is kept separately from shift, but the Shift setter clears it whenever shift
		/// goes off, so caps can only stay on while shift is on.
		/// </summary>
		private bool capsLockOn;
		/// <summary>
		/// Filled in Form1_Load; entry 0 is also the reference layout whose shifted string gives
		/// character positions in ApplyLayoutLabels, so it must exist before any labels are
		/// applied.
		/// </summary>
		private List<KeyEntry> keyLayouts;
		private bool ctrlPressed;
		private bool shiftPressed;
		private bool altPressed;
		private bool showKeyCodes;
		private string alternateLayoutChars;
		/// <summary>
		/// Reference string for the mapped-layout path: a one-character Tag is looked up here, and
		/// its position picks the matching character from currentLayoutChars.
		/// </summary>
		private string baseLayoutChars;
		private string extraLayoutChars;
		/// <summary>
		/// Nothing in this class adds entries, so ApplyMappedLayout only works once entries exist;
		/// with an empty map its modulo by zero throws.
		/// </summary>
		private Dictionary<string, string> layoutMap;
		private List<string> layoutNames;
		/// <summary>
		/// Starts at -1 so that the first NextMappedLayout raises it to 0, the first entry.
		/// </summary>
		private int layoutMapIndex;
		private string currentLayoutChars;
		private int layoutCounter;
		private int currentLayoutIndex;
		private string currentInputLanguage;
		/// <summary>
		/// Holds the last non-zero foreground window handle that is not this form's own handle.
		/// </summary>
		private IntPtr lastForegroundWindow;
		private IContainer components;
		private Button row1Key14Button;
		private Button row1Key08Button;
		private Button row1Key09Button;
		private Button row1Key07Button;
		private Button row1Key10Button;
		private TableLayoutPanel row1Panel;
		private Button row1Key01Button;
		private Button row1Key02Button;
		private Button row1Key03Button;
		private Button row1Key04Button;
		private Button row1Key05Button;
		private Button row1Key06Button;
		private Button row1Key00Button;
		private Button row1Key11Button;
		private Button row1Key12Button;
		private Button row1Key13Button;
		private TableLayoutPanel row2Panel;
		private Button row2Key02Button;
		private Button row2Key03Button;
		private Button row2Key04Button;
		private Button row2Key05Button;
		private Button row2Key06Button;
		private Button row2Key07Button;
		private Button row2Key08Button;
		private Button row2Key09Button;
		private Button capsLockButton;
		private Button row2Key10Button;
		private Button row2Key11Button;
		private Button row2Key12Button;
		private TableLayoutPanel row3Panel;
		private Button row3Key01Button;
		private Button row3Key02Button;
		private Button row3Key03Button;
		private Button row3Key04Button;
		private Button row3Key05Button;
		private Button row3Key06Button;
		private Button row3Key07Button;
		private Button row3Key08Button;
		private Button row3Key09Button;
		private Button row3Key10Button;
		private Button row3Key11Button;
		private TableLayoutPanel row4Panel;
		private Button spaceButton;
		private Button row4Key06Button;
		private Button row4Key07Button;
		private Button row4Key08Button;
		private CheckBox leftCtrlCheckBox;
		private CheckBox leftAltCheckBox;
		private CheckBox rightCtrlCheckBox;
		private CheckBox rightAltCheckBox;
		private CheckBox showCodesCheckBox;
		private TableLayoutPanel row0Panel;
		private Button row0Key01Button;
		private Button row0Key02Button;
		private Button row0Key03Button;
		private Button row0Key04Button;
		private Button row0Key05Button;
		private Button row0Key06Button;
		private Button row0Key07Button;
		private Button row0Key08Button;
		private Button row0Key09Button;
		private Button row0Key00Button;
		private Button row0Key10Button;
		private Button row0Key11Button;
		private Button row0Key12Button;
		private Button row0Key13Button;
		private Button row0Key14Button;
		private TableLayoutPanel mainPanel;
		private Button languageButton;
		private System.Windows.Forms.Timer languageTimer;
		private System.Windows.Forms.Timer foregroundTimer;
		private Button shiftButton;
		private System.Windows.Forms.Timer refreshTimer;
		private Button row2Key01Button;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public Form1()
		{
			// StartupGuard.Initialize runs before any field is assigned or any control is built.
			StartupGuard.Initialize();
			this.capsLockOn = false;
			this.keyLayouts = new List<KeyEntry>();
			this.ctrlPressed = false;
			this.shiftPressed = false;
			this.altPressed = false;
			this.showKeyCodes = false;
            this.alternateLayoutChars = DecryptResourceString(2644);
			this.baseLayoutChars = DecryptResourceString(2714);
			this.extraLayoutChars = DecryptResourceString(2784);
			this.layoutMap = new Dictionary<string, string>();
			this.layoutNames = new List<string>();
			this.layoutMapIndex = -1;
			this.currentLayoutChars = "";
			this.layoutCounter = 1;
			this.currentLayoutIndex = 0;
			this.currentInputLanguage = "";
			this.lastForegroundWindow = IntPtr.Zero;
			this.components = null;
			// InitializeComponent runs last, so every field above is already set when the event
			// handlers are wired and the timers start.
			this.InitializeComponent();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool IsCapsLock()
		{
			return this.capsLockOn;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetCapsLock(bool value)
		{
			this.capsLockOn = value;
			// Active state is shown as white-on-black inverted to black-on-white; the shift button
			// uses the same scheme.
			this.capsLockButton.BackColor = (this.capsLockOn ? Color.White : Color.Black);
			this.capsLockButton.ForeColor = (this.capsLockOn ? Color.Black : Color.White);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Form1_Load(object sender, EventArgs e)
		{
            // Both entries share the same shifted string (resource 2946) and differ only in their
            // normal string. Their order matters: the language timer selects index 0 or 1 by input
            // language.
            KeyEntry firstLayout = new KeyEntry();
            firstLayout.Name = DecryptResourceString(2854);
            firstLayout.SetNormalLabel(DecryptResourceString(2872));
            firstLayout.SetShiftedLabel(DecryptResourceString(2946));
			this.keyLayouts.Add(firstLayout);
			KeyEntry secondLayout = new KeyEntry();
            secondLayout.Name = DecryptResourceString(3020);
            secondLayout.SetNormalLabel(DecryptResourceString(3030));
            secondLayout.SetShiftedLabel(DecryptResourceString(2946));
			this.keyLayouts.Add(secondLayout);
		}

		protected override CreateParams CreateParams
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				CreateParams createParams = base.CreateParams;
				// Adds one extended style bit to whatever the base form requests, leaving the
				// other bits intact.
				createParams.ExStyle |= 134217728;
				return createParams;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void WndProc(ref Message m)
		{
			// Message 33 is answered here with result 3 and never reaches the base handler; every
			// other message goes through normally.
			if (m.Msg == 33)
			{
				m.Result = (IntPtr)3;
				return;
			}
			base.WndProc(ref m);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SendKeyA_Click(object sender, EventArgs e)
		{
			SendKeys.Send(DecryptResourceString(3104));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SendKeyPair_Click(object sender, EventArgs e)
		{
			SendKeys.Send(DecryptResourceString(3114));
			SendKeys.Send(DecryptResourceString(3136));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void KeyButton_Click(object sender, EventArgs e)
		{
			// Buttons with no Tag, such as the left key of row 1, are wired to this handler but
			// send nothing.
			if (((Button)sender).Tag != null)
			{
                if (this.ctrlPressed || Shift || this.altPressed)
				{
					string key = ((Button)sender).Tag.ToString();
					// Every tag except the one the space button uses is lowercased and wrapped in
					// resources 3146 and 3152 before the modifier prefixes are added. For example,
					// with Ctrl on, the sent text is the Ctrl prefix, then 3170, the wrapped key
					// and 3176.
					if (key != DecryptResourceString(992))
					{
						key = DecryptResourceString(3146) + key.ToLower() + DecryptResourceString(3152);
					}
					this.Text = key;
					SendKeys.Send((this.ctrlPressed ? DecryptResourceString(3158) : "") + (Shift ? DecryptResourceString(2564) : "") + (this.altPressed ? DecryptResourceString(3164) : "") + DecryptResourceString(3170) + key + DecryptResourceString(3176));
					// Clearing the left check boxes also clears the right ones and the ctrlPressed
					// and altPressed flags through the CheckedChanged handlers, so modifiers apply
					// to a single key press.
					this.leftCtrlCheckBox.Checked = false;
					this.leftAltCheckBox.Checked = false;
					// While caps lock is on, shift stays latched; otherwise it is released, and
					// releasing it also clears caps lock through the setter.
					if (!this.IsCapsLock())
					{
						Shift = false;
						return;
					}
				}
				else
				{
					string tag = ((Button)sender).Tag.ToString();
					// Multi-character tags not starting with resource 3182 are sent wrapped;
					// everything else sends the button's visible Text, so the character typed is
					// whatever label the current layout put on the key.
					if (tag.Length > 1 && !tag.StartsWith(DecryptResourceString(3182)))
					{
						SendKeys.Send(DecryptResourceString(3146) + tag + DecryptResourceString(3152));
						return;
					}
					SendKeys.Send(((Button)sender).Text);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SendKeyB_Click(object sender, EventArgs e)
		{
			SendKeys.Send(DecryptResourceString(3188));
		}

		private bool Shift
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.shiftPressed;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Turning shift off forces caps lock off as well; turning it on leaves caps lock
				// unchanged.
				this.shiftPressed = value;
				if (!this.shiftPressed)
				{
					this.SetCapsLock(false);
				}
				this.shiftButton.BackColor = (this.shiftPressed ? Color.White : Color.Black);
				this.shiftButton.ForeColor = (this.shiftPressed ? Color.Black : Color.White);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RightAltCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// The left and right Alt boxes mirror each other. The echo does not loop, because
			// CheckedChanged fires only when the value actually changes, so the second assignment
			// stops the chain.
			this.altPressed = this.rightAltCheckBox.Checked;
			this.leftAltCheckBox.Checked = this.altPressed;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateFunctionKeyLabels(Control control)
		{
			// Recursion covers the form, the panels and every nested button, so one call from the
			// form relabels the whole keyboard.
			this.UpdateFunctionKeyLabel(control);
			foreach (Control child in control.Controls)
			{
				this.UpdateFunctionKeyLabels(child);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateFunctionKeyLabel(Control control)
		{
			// The exact type test excludes CheckBox and any Button subclass. Only tags that start
			// with resource 3182 and are longer than one character count as function keys.
			if (control.GetType() == typeof(Button) && control.Tag != null)
			{
				string tag = control.Tag.ToString();
                if (tag.StartsWith(DecryptResourceString(3182)) && tag.Length > 1)
				{
					if (this.showKeyCodes)
					{
						control.Text = tag;
						return;
					}
					// A tag absent from the table below gets an empty label, leaving the button
					// blank.
					control.Text = this.GetFunctionKeyLabel(tag);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private string GetFunctionKeyLabel(string tag)
		{
			// Linear lookup from a function-key tag to its display label. The same tag and label
			// pairs are assigned to the row 0 buttons in InitializeComponent, so both places must
			// change together.
			if (tag == DecryptResourceString(3196))
			{
				return DecryptResourceString(830);
			}
			if (tag == DecryptResourceString(3204))
			{
				return DecryptResourceString(3290);
			}
			if (tag == DecryptResourceString(3212))
			{
				return DecryptResourceString(3296);
			}
			if (tag == DecryptResourceString(3220))
			{
				return DecryptResourceString(3302);
			}
			if (tag == DecryptResourceString(3228))
			{
				return DecryptResourceString(3308);
			}
			if (tag == DecryptResourceString(3236))
			{
				return DecryptResourceString(3314);
			}
			if (tag == DecryptResourceString(3244))
			{
				return DecryptResourceString(3320);
			}
			if (tag == DecryptResourceString(1458))
			{
				return DecryptResourceString(3326);
			}
			if (tag == DecryptResourceString(3252))
			{
				return DecryptResourceString(3332);
			}
			if (tag == DecryptResourceString(3260))
			{
				return DecryptResourceString(3338);
			}
			if (tag == DecryptResourceString(3270))
			{
				return DecryptResourceString(384);
			}
			if (tag == DecryptResourceString(3280))
			{
				return DecryptResourceString(3346);
			}
			return "";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShowCodesCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.showKeyCodes = this.showCodesCheckBox.Checked;
			// Relabels immediately from the form down, so the tag or label view matches the check
			// box state at once.
			this.UpdateFunctionKeyLabels(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RightCtrlCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.ctrlPressed = this.rightCtrlCheckBox.Checked;
			this.leftCtrlCheckBox.Checked = this.ctrlPressed;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LeftCtrlCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// Same mirroring rule as the Alt pair: each side copies its state to the other, and
			// the repeated assignment raises no further event.
			this.ctrlPressed = this.leftCtrlCheckBox.Checked;
			this.rightCtrlCheckBox.Checked = this.ctrlPressed;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RefreshLabels_Click(object sender, EventArgs e)
		{
			this.UpdateFunctionKeyLabels(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LeftAltCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.altPressed = this.leftAltCheckBox.Checked;
			this.rightAltCheckBox.Checked = this.altPressed;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyMappedLayout()
		{
			// The title shows the index before it is wrapped. For example, with three map entries
			// and an index of 4, the title reads 4 and the entry used is 4 % 3 = 1.
			this.Text = this.layoutMapIndex.ToString();
			this.layoutMapIndex %= this.layoutMap.Count;
			// ElementAt follows the dictionary's enumeration order, so the index refers to entries
			// in the order they were added.
			this.currentLayoutChars = this.layoutMap.ElementAt(this.layoutMapIndex).Value;
			this.ApplyMappedLayoutLabels(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyMappedLayoutLabels(Control control)
		{
			// Any control with a one-character Tag is assumed to be a Button. Its tag character
			// must occur in baseLayoutChars, because IndexOf returning -1 would make the indexer
			// throw.
			if (control.Tag != null)
			{
				string tag = control.Tag.ToString();
				if (tag.Length == 1)
				{
					((Button)control).Text = this.currentLayoutChars[this.baseLayoutChars.IndexOf(tag[0])].ToString();
				}
			}
			foreach (Control child in control.Controls)
			{
				this.ApplyMappedLayoutLabels(child);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void NextMappedLayout()
		{
			// Index grows without bound here and is wrapped only inside ApplyMappedLayout.
			this.layoutMapIndex++;
			this.ApplyMappedLayout();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void NextLayout()
		{
			// Wraps around the layout list. With two layouts the index goes 0, 1, 0; an empty list
			// would throw on the modulo.
			this.currentLayoutIndex++;
			this.currentLayoutIndex %= this.keyLayouts.Count;
			this.ApplyLayoutLabels(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RefreshLayoutLabels()
		{
			this.ApplyLayoutLabels(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyLayoutLabels(Control control)
		{
			if (control.Tag != null)
			{
				string tag = control.Tag.ToString();
				if (tag.Length == 1)
				{
					char c = tag[0];
					if (Shift)
					{
						((Button)control).Text = this.keyLayouts[this.currentLayoutIndex].GetShiftedLabel()[this.keyLayouts[0].GetShiftedLabel().IndexOf(c)].ToString();
					}
					else
					{
						((Button)control).Text = this.keyLayouts[this.currentLayoutIndex].GetNormalLabel()[this.keyLayouts[0].GetShiftedLabel().IndexOf(c)].ToString();
					}
				}
			}
			foreach (Control child in control.Controls)
			{
				this.ApplyLayoutLabels(child);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LanguageButton_Click(object sender, EventArgs e)
		{
			SendKeys.Send(DecryptResourceString(3352));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LanguageTimer_Tick(object sender, EventArgs e)
		{
			// GetKeyboardLayoutIdAtTime is called before the language name is read on each tick.
			HotKey.CurrentCultureInfo.GetKeyboardLayoutIdAtTime();
			// Work is done only when the name changes, so labels are not rebuilt on every tick.
			if (this.currentInputLanguage != HotKey.CurrentCultureInfo.InputLangThreeLetterWindowsLanguageName)
			{
				this.currentInputLanguage = HotKey.CurrentCultureInfo.InputLangThreeLetterWindowsLanguageName;
				// Only two language names are recognised. Any other name keeps the previous layout
				// index and button text, but labels are still refreshed below.
				if (this.currentInputLanguage == DecryptResourceString(3360))
				{
					this.currentLayoutIndex = 0;
					this.languageButton.Text = DecryptResourceString(3380);
				}
				else if (this.currentInputLanguage == DecryptResourceString(3370))
				{
					this.currentLayoutIndex = 1;
					this.languageButton.Text = DecryptResourceString(3396);
				}
				this.RefreshLayoutLabels();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ForegroundTimer_Tick(object sender, EventArgs e)
		{
			IntPtr foregroundWindow = APIv2.GetForegroundWindow();
			// Zero handles, this form's own handle and the already stored handle are skipped, so
			// the field only moves when another window comes to the front.
			if (foregroundWindow != IntPtr.Zero && foregroundWindow != this.Handle && foregroundWindow != this.lastForegroundWindow)
			{
				this.lastForegroundWindow = foregroundWindow;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void KeyButton_MouseDown(object sender, MouseEventArgs e)
		{
			((Button)sender).BackColor = Color.White;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void KeyButton_MouseHover(object sender, EventArgs e)
		{
			((Button)sender).BackColor = Color.Gray;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void KeyButton_MouseLeave(object sender, EventArgs e)
		{
			((Button)sender).BackColor = Color.Black;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ShiftButton_Click(object sender, EventArgs e)
		{
			this.Shift = !this.Shift;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RefreshTimer_Tick(object sender, EventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void CapsLockButton_Click(object sender, EventArgs e)
		{
			// Caps toggles first, and then shift follows it. Turning caps off sets Shift false,
			// which calls SetCapsLock(false) again; that call is harmless because caps is already
			// false.
			this.SetCapsLock(!this.IsCapsLock());
			this.Shift = this.IsCapsLock();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			// A user close is cancelled and the window hidden, and the refresh timer is stopped
			// until Form1_Shown re-enables it. Other close reasons, such as shutdown, let the form
			// close.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				this.refreshTimer.Enabled = false;
				this.Hide();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Form1_Shown(object sender, EventArgs e)
		{
			this.refreshTimer.Enabled = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// components owns the three timers created in InitializeComponent, so disposing it
				// stops them.
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds five TableLayoutPanel rows stacked at 20% each inside mainPanel. Every key button
		/// stores in Tag what KeyButton_Click sends and the label code relies on, while Text is
		/// only the initial caption. Layout is suspended during construction and resumed at the
		/// end, and only the language and refresh timers are enabled here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.row1Key14Button = new Button();
			this.row1Key08Button = new Button();
			this.row1Key09Button = new Button();
			this.row1Key07Button = new Button();
			this.row1Key10Button = new Button();
			this.row1Panel = new TableLayoutPanel();
			this.row1Key01Button = new Button();
			this.row1Key02Button = new Button();
			this.row1Key03Button = new Button();
			this.row1Key04Button = new Button();
			this.row1Key05Button = new Button();
			this.row1Key06Button = new Button();
			this.row1Key00Button = new Button();
			this.row1Key11Button = new Button();
			this.row1Key12Button = new Button();
			this.row1Key13Button = new Button();
			this.row2Panel = new TableLayoutPanel();
			this.row2Key01Button = new Button();
			this.row2Key02Button = new Button();
			this.row2Key03Button = new Button();
			this.row2Key04Button = new Button();
			this.row2Key05Button = new Button();
			this.row2Key06Button = new Button();
			this.row2Key07Button = new Button();
			this.row2Key08Button = new Button();
			this.row2Key09Button = new Button();
			this.capsLockButton = new Button();
			this.row2Key10Button = new Button();
			this.row2Key11Button = new Button();
			this.row2Key12Button = new Button();
			this.row3Panel = new TableLayoutPanel();
			this.shiftButton = new Button();
			this.row3Key01Button = new Button();
			this.row3Key02Button = new Button();
			this.row3Key03Button = new Button();
			this.row3Key04Button = new Button();
			this.row3Key05Button = new Button();
			this.row3Key06Button = new Button();
			this.row3Key07Button = new Button();
			this.row3Key08Button = new Button();
			this.row3Key09Button = new Button();
			this.row3Key10Button = new Button();
			this.row3Key11Button = new Button();
			this.row4Panel = new TableLayoutPanel();
			this.languageButton = new Button();
			this.spaceButton = new Button();
			this.leftCtrlCheckBox = new CheckBox();
			this.leftAltCheckBox = new CheckBox();
			this.rightAltCheckBox = new CheckBox();
			this.rightCtrlCheckBox = new CheckBox();
			this.row4Key06Button = new Button();
			this.row4Key07Button = new Button();
			this.row4Key08Button = new Button();
			this.showCodesCheckBox = new CheckBox();
			this.row0Panel = new TableLayoutPanel();
			this.row0Key01Button = new Button();
			this.row0Key02Button = new Button();
			this.row0Key03Button = new Button();
			this.row0Key04Button = new Button();
			this.row0Key05Button = new Button();
			this.row0Key06Button = new Button();
			this.row0Key07Button = new Button();
			this.row0Key08Button = new Button();
			this.row0Key09Button = new Button();
			this.row0Key00Button = new Button();
			this.row0Key10Button = new Button();
			this.row0Key11Button = new Button();
			this.row0Key12Button = new Button();
			this.row0Key13Button = new Button();
			this.row0Key14Button = new Button();
			this.mainPanel = new TableLayoutPanel();
			this.languageTimer = new System.Windows.Forms.Timer(this.components);
			this.foregroundTimer = new System.Windows.Forms.Timer(this.components);
			this.refreshTimer = new System.Windows.Forms.Timer(this.components);
			this.row1Panel.SuspendLayout();
			this.row2Panel.SuspendLayout();
			this.row3Panel.SuspendLayout();
			this.row4Panel.SuspendLayout();
			this.row0Panel.SuspendLayout();
			this.mainPanel.SuspendLayout();
			base.SuspendLayout();
			this.row1Key14Button.BackColor = SystemColors.ActiveCaptionText;
			this.row1Key14Button.Dock = DockStyle.Fill;
			this.row1Key14Button.FlatStyle = FlatStyle.Flat;
			this.row1Key14Button.Location = new Point(865, 2);
			this.row1Key14Button.Margin = new Padding(2);
			this.row1Key14Button.Name = DecryptResourceString(3410);
			this.row1Key14Button.Size = new Size(66, 59);
			this.row1Key14Button.TabIndex = 4;
			this.row1Key14Button.Tag = DecryptResourceString(3430);
			this.row1Key14Button.Text = DecryptResourceString(3430);
			this.row1Key14Button.UseVisualStyleBackColor = false;
			this.row1Key14Button.Click += this.KeyButton_Click;
			this.row1Key08Button.BackColor = SystemColors.ActiveCaptionText;
			this.row1Key08Button.Dock = DockStyle.Fill;
			this.row1Key08Button.FlatStyle = FlatStyle.Flat;
			this.row1Key08Button.Location = new Point(505, 2);
			this.row1Key08Button.Margin = new Padding(2);
			this.row1Key08Button.Name = DecryptResourceString(3440);
			this.row1Key08Button.Size = new Size(56, 59);
			this.row1Key08Button.TabIndex = 4;
			this.row1Key08Button.Tag = DecryptResourceString(3460);
			this.row1Key08Button.Text = DecryptResourceString(3460);
			this.row1Key08Button.UseVisualStyleBackColor = false;
			this.row1Key08Button.Click += this.KeyButton_Click;
			this.row1Key09Button.BackColor = SystemColors.ActiveCaptionText;
			this.row1Key09Button.Dock = DockStyle.Fill;
			this.row1Key09Button.FlatStyle = FlatStyle.Flat;
			this.row1Key09Button.Location = new Point(565, 2);
			this.row1Key09Button.Margin = new Padding(2);
			this.row1Key09Button.Name = DecryptResourceString(3466);
			this.row1Key09Button.Size = new Size(56, 59);
			this.row1Key09Button.TabIndex = 4;
			this.row1Key09Button.Tag = DecryptResourceString(3486);
			this.row1Key09Button.Text = DecryptResourceString(3486);
			this.row1Key09Button.UseVisualStyleBackColor = false;
			this.row1Key09Button.Click += this.KeyButton_Click;
			this.row1Key07Button.BackColor = SystemColors.ActiveCaptionText;
			this.row1Key07Button.Dock = DockStyle.Fill;
			this.row1Key07Button.FlatStyle = FlatStyle.Flat;
			this.row1Key07Button.Location = new Point(445, 2);
			this.row1Key07Button.Margin = new Padding(2);
			this.row1Key07Button.Name = DecryptResourceString(3492);
			this.row1Key07Button.Size = new Size(56, 59);
			this.row1Key07Button.TabIndex = 4;
			this.row1Key07Button.Tag = DecryptResourceString(3512);
			this.row1Key07Button.Text = DecryptResourceString(3512);
			this.row1Key07Button.UseVisualStyleBackColor = false;
			this.row1Key07Button.Click += this.KeyButton_Click;
			this.row1Key10Button.BackColor = SystemColors.ActiveCaptionText;
			this.row1Key10Button.Dock = DockStyle.Fill;
			this.row1Key10Button.FlatStyle = FlatStyle.Flat;
			this.row1Key10Button.Location = new Point(625, 2);
			this.row1Key10Button.Margin = new Padding(2);
			this.row1Key10Button.Name = DecryptResourceString(3518);
			this.row1Key10Button.Size = new Size(56, 59);
			this.row1Key10Button.TabIndex = 4;
			this.row1Key10Button.Tag = DecryptResourceString(3538);
			this.row1Key10Button.Text = DecryptResourceString(3538);
			this.row1Key10Button.UseVisualStyleBackColor = false;
			this.row1Key10Button.Click += this.KeyButton_Click;
			this.row1Panel.BackColor = SystemColors.ActiveCaption;
			this.row1Panel.ColumnCount = 15;
			this.row1Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 9f));
			this.row1Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row1Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row1Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row1Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row1Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row1Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row1Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row1Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row1Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row1Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row1Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row1Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row1Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row1Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row1Panel.Controls.Add(this.row1Key01Button, 1, 0);
			this.row1Panel.Controls.Add(this.row1Key02Button, 2, 0);
			this.row1Panel.Controls.Add(this.row1Key03Button, 3, 0);
			this.row1Panel.Controls.Add(this.row1Key04Button, 4, 0);
			this.row1Panel.Controls.Add(this.row1Key05Button, 5, 0);
			this.row1Panel.Controls.Add(this.row1Key06Button, 6, 0);
			this.row1Panel.Controls.Add(this.row1Key07Button, 7, 0);
			this.row1Panel.Controls.Add(this.row1Key08Button, 8, 0);
			this.row1Panel.Controls.Add(this.row1Key09Button, 9, 0);
			this.row1Panel.Controls.Add(this.row1Key00Button, 0, 0);
			this.row1Panel.Controls.Add(this.row1Key10Button, 10, 0);
			this.row1Panel.Controls.Add(this.row1Key11Button, 11, 0);
			this.row1Panel.Controls.Add(this.row1Key12Button, 12, 0);
			this.row1Panel.Controls.Add(this.row1Key13Button, 13, 0);
			this.row1Panel.Controls.Add(this.row1Key14Button, 14, 0);
			this.row1Panel.Dock = DockStyle.Fill;
			this.row1Panel.Font = new Font(DecryptResourceString(3544), 7.8f);
			this.row1Panel.Location = new Point(1, 66);
			this.row1Panel.Margin = new Padding(1);
			this.row1Panel.Name = DecryptResourceString(3560);
			this.row1Panel.RowCount = 1;
			this.row1Panel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
			this.row1Panel.Size = new Size(933, 63);
			this.row1Panel.TabIndex = 8;
			this.row1Key01Button.BackColor = SystemColors.ActiveCaptionText;
			this.row1Key01Button.Dock = DockStyle.Fill;
			this.row1Key01Button.FlatStyle = FlatStyle.Flat;
			this.row1Key01Button.Location = new Point(85, 2);
			this.row1Key01Button.Margin = new Padding(2);
			this.row1Key01Button.Name = DecryptResourceString(3598);
			this.row1Key01Button.Size = new Size(56, 59);
			this.row1Key01Button.TabIndex = 4;
			this.row1Key01Button.Tag = DecryptResourceString(3618);
			this.row1Key01Button.Text = DecryptResourceString(3618);
			this.row1Key01Button.UseVisualStyleBackColor = false;
			this.row1Key01Button.Click += this.KeyButton_Click;
			this.row1Key02Button.BackColor = SystemColors.ActiveCaptionText;
			this.row1Key02Button.Dock = DockStyle.Fill;
			this.row1Key02Button.FlatStyle = FlatStyle.Flat;
			this.row1Key02Button.Location = new Point(145, 2);
			this.row1Key02Button.Margin = new Padding(2);
			this.row1Key02Button.Name = DecryptResourceString(3624);
			this.row1Key02Button.Size = new Size(56, 59);
			this.row1Key02Button.TabIndex = 4;
			this.row1Key02Button.Tag = DecryptResourceString(3644);
			this.row1Key02Button.Text = DecryptResourceString(3644);
			this.row1Key02Button.UseVisualStyleBackColor = false;
			this.row1Key02Button.Click += this.KeyButton_Click;
			this.row1Key03Button.BackColor = SystemColors.ActiveCaptionText;
			this.row1Key03Button.Dock = DockStyle.Fill;
			this.row1Key03Button.FlatStyle = FlatStyle.Flat;
			this.row1Key03Button.Location = new Point(205, 2);
			this.row1Key03Button.Margin = new Padding(2);
			this.row1Key03Button.Name = DecryptResourceString(3650);
			this.row1Key03Button.Size = new Size(56, 59);
			this.row1Key03Button.TabIndex = 4;
			this.row1Key03Button.Tag = DecryptResourceString(3670);
			this.row1Key03Button.Text = DecryptResourceString(3670);
			this.row1Key03Button.UseVisualStyleBackColor = false;
			this.row1Key03Button.Click += this.KeyButton_Click;
			this.row1Key04Button.BackColor = SystemColors.ActiveCaptionText;
			this.row1Key04Button.Dock = DockStyle.Fill;
			this.row1Key04Button.FlatStyle = FlatStyle.Flat;
			this.row1Key04Button.Location = new Point(265, 2);
			this.row1Key04Button.Margin = new Padding(2);
			this.row1Key04Button.Name = DecryptResourceString(3676);
			this.row1Key04Button.Size = new Size(56, 59);
			this.row1Key04Button.TabIndex = 4;
			this.row1Key04Button.Tag = DecryptResourceString(3696);
			this.row1Key04Button.Text = DecryptResourceString(3696);
			this.row1Key04Button.UseVisualStyleBackColor = false;
			this.row1Key04Button.Click += this.KeyButton_Click;
			this.row1Key05Button.BackColor = SystemColors.ActiveCaptionText;
			this.row1Key05Button.Dock = DockStyle.Fill;
			this.row1Key05Button.FlatStyle = FlatStyle.Flat;
			this.row1Key05Button.Location = new Point(325, 2);
			this.row1Key05Button.Margin = new Padding(2);
			this.row1Key05Button.Name = DecryptResourceString(3702);
			this.row1Key05Button.Size = new Size(56, 59);
			this.row1Key05Button.TabIndex = 4;
			this.row1Key05Button.Tag = DecryptResourceString(3722);
			this.row1Key05Button.Text = DecryptResourceString(3722);
			this.row1Key05Button.UseVisualStyleBackColor = false;
			this.row1Key05Button.Click += this.KeyButton_Click;
			this.row1Key06Button.BackColor = SystemColors.ActiveCaptionText;
			this.row1Key06Button.Dock = DockStyle.Fill;
			this.row1Key06Button.FlatStyle = FlatStyle.Flat;
			this.row1Key06Button.Location = new Point(385, 2);
			this.row1Key06Button.Margin = new Padding(2);
			this.row1Key06Button.Name = DecryptResourceString(3728);
			this.row1Key06Button.Size = new Size(56, 59);
			this.row1Key06Button.TabIndex = 4;
			this.row1Key06Button.Tag = DecryptResourceString(3748);
			this.row1Key06Button.Text = DecryptResourceString(3748);
			this.row1Key06Button.UseVisualStyleBackColor = false;
			this.row1Key06Button.Click += this.KeyButton_Click;
			this.row1Key00Button.BackColor = SystemColors.ActiveCaptionText;
			this.row1Key00Button.Dock = DockStyle.Fill;
			this.row1Key00Button.FlatStyle = FlatStyle.Flat;
			this.row1Key00Button.Location = new Point(2, 2);
			this.row1Key00Button.Margin = new Padding(2);
			this.row1Key00Button.Name = DecryptResourceString(3754);
			this.row1Key00Button.Size = new Size(79, 59);
			this.row1Key00Button.TabIndex = 4;
			this.row1Key00Button.Text = DecryptResourceString(3774);
			this.row1Key00Button.UseVisualStyleBackColor = false;
			this.row1Key00Button.Click += this.KeyButton_Click;
			this.row1Key11Button.BackColor = SystemColors.ActiveCaptionText;
			this.row1Key11Button.Dock = DockStyle.Fill;
			this.row1Key11Button.FlatStyle = FlatStyle.Flat;
			this.row1Key11Button.Location = new Point(685, 2);
			this.row1Key11Button.Margin = new Padding(2);
			this.row1Key11Button.Name = DecryptResourceString(3784);
			this.row1Key11Button.Size = new Size(56, 59);
			this.row1Key11Button.TabIndex = 4;
			this.row1Key11Button.Tag = DecryptResourceString(3804);
			this.row1Key11Button.Text = DecryptResourceString(3804);
			this.row1Key11Button.UseVisualStyleBackColor = false;
			this.row1Key11Button.Click += this.KeyButton_Click;
			this.row1Key12Button.BackColor = SystemColors.ActiveCaptionText;
			this.row1Key12Button.Dock = DockStyle.Fill;
			this.row1Key12Button.FlatStyle = FlatStyle.Flat;
			this.row1Key12Button.Location = new Point(745, 2);
			this.row1Key12Button.Margin = new Padding(2);
			this.row1Key12Button.Name = DecryptResourceString(3810);
			this.row1Key12Button.Size = new Size(56, 59);
			this.row1Key12Button.TabIndex = 4;
			this.row1Key12Button.Tag = DecryptResourceString(3830);
			this.row1Key12Button.Text = DecryptResourceString(3830);
			this.row1Key12Button.UseVisualStyleBackColor = false;
			this.row1Key12Button.Click += this.KeyButton_Click;
			this.row1Key13Button.BackColor = SystemColors.ActiveCaptionText;
			this.row1Key13Button.Dock = DockStyle.Fill;
			this.row1Key13Button.FlatStyle = FlatStyle.Flat;
			this.row1Key13Button.Location = new Point(805, 2);
			this.row1Key13Button.Margin = new Padding(2);
			this.row1Key13Button.Name = DecryptResourceString(3836);
			this.row1Key13Button.Size = new Size(56, 59);
			this.row1Key13Button.TabIndex = 4;
			this.row1Key13Button.Tag = DecryptResourceString(2098);
			this.row1Key13Button.Text = DecryptResourceString(2098);
			this.row1Key13Button.UseVisualStyleBackColor = false;
			this.row1Key13Button.Click += this.KeyButton_Click;
			this.row2Panel.BackColor = SystemColors.ActiveCaption;
			this.row2Panel.ColumnCount = 13;
			this.row2Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 13.75f));
			this.row2Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row2Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row2Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row2Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row2Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row2Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row2Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row2Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row2Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row2Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row2Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row2Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 14.75f));
			this.row2Panel.Controls.Add(this.row2Key01Button, 1, 0);
			this.row2Panel.Controls.Add(this.row2Key02Button, 2, 0);
			this.row2Panel.Controls.Add(this.row2Key03Button, 3, 0);
			this.row2Panel.Controls.Add(this.row2Key04Button, 4, 0);
			this.row2Panel.Controls.Add(this.row2Key05Button, 5, 0);
			this.row2Panel.Controls.Add(this.row2Key06Button, 6, 0);
			this.row2Panel.Controls.Add(this.row2Key07Button, 7, 0);
			this.row2Panel.Controls.Add(this.row2Key08Button, 8, 0);
			this.row2Panel.Controls.Add(this.row2Key09Button, 9, 0);
			this.row2Panel.Controls.Add(this.capsLockButton, 0, 0);
			this.row2Panel.Controls.Add(this.row2Key10Button, 10, 0);
			this.row2Panel.Controls.Add(this.row2Key11Button, 11, 0);
			this.row2Panel.Controls.Add(this.row2Key12Button, 12, 0);
			this.row2Panel.Dock = DockStyle.Fill;
			this.row2Panel.Font = new Font(DecryptResourceString(3544), 7.8f);
			this.row2Panel.Location = new Point(1, 131);
			this.row2Panel.Margin = new Padding(1);
			this.row2Panel.Name = DecryptResourceString(3856);
			this.row2Panel.RowCount = 1;
			this.row2Panel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
			this.row2Panel.Size = new Size(933, 63);
			this.row2Panel.TabIndex = 8;
			this.row2Key01Button.BackColor = SystemColors.ActiveCaptionText;
			this.row2Key01Button.Dock = DockStyle.Fill;
			this.row2Key01Button.FlatAppearance.BorderColor = Color.White;
			this.row2Key01Button.FlatStyle = FlatStyle.Flat;
			this.row2Key01Button.Location = new Point(130, 2);
			this.row2Key01Button.Margin = new Padding(2);
			this.row2Key01Button.Name = DecryptResourceString(3894);
			this.row2Key01Button.Size = new Size(56, 59);
			this.row2Key01Button.TabIndex = 5;
			this.row2Key01Button.Tag = DecryptResourceString(3912);
			this.row2Key01Button.Text = DecryptResourceString(3912);
			this.row2Key01Button.UseVisualStyleBackColor = false;
			this.row2Key01Button.Click += this.KeyButton_Click;
			this.row2Key02Button.BackColor = SystemColors.ActiveCaptionText;
			this.row2Key02Button.Dock = DockStyle.Fill;
			this.row2Key02Button.FlatStyle = FlatStyle.Flat;
			this.row2Key02Button.Location = new Point(190, 2);
			this.row2Key02Button.Margin = new Padding(2);
			this.row2Key02Button.Name = DecryptResourceString(3918);
			this.row2Key02Button.Size = new Size(56, 59);
			this.row2Key02Button.TabIndex = 4;
			this.row2Key02Button.Tag = DecryptResourceString(3938);
			this.row2Key02Button.Text = DecryptResourceString(3938);
			this.row2Key02Button.UseVisualStyleBackColor = false;
			this.row2Key02Button.Click += this.KeyButton_Click;
			this.row2Key03Button.BackColor = SystemColors.ActiveCaptionText;
			this.row2Key03Button.Dock = DockStyle.Fill;
			this.row2Key03Button.FlatStyle = FlatStyle.Flat;
			this.row2Key03Button.Location = new Point(250, 2);
			this.row2Key03Button.Margin = new Padding(2);
			this.row2Key03Button.Name = DecryptResourceString(3944);
			this.row2Key03Button.Size = new Size(56, 59);
			this.row2Key03Button.TabIndex = 4;
			this.row2Key03Button.Tag = DecryptResourceString(3964);
			this.row2Key03Button.Text = DecryptResourceString(3964);
			this.row2Key03Button.UseVisualStyleBackColor = false;
			this.row2Key03Button.Click += this.KeyButton_Click;
			this.row2Key04Button.BackColor = SystemColors.ActiveCaptionText;
			this.row2Key04Button.Dock = DockStyle.Fill;
			this.row2Key04Button.FlatAppearance.BorderColor = Color.White;
			this.row2Key04Button.FlatStyle = FlatStyle.Flat;
			this.row2Key04Button.Location = new Point(310, 2);
			this.row2Key04Button.Margin = new Padding(2);
			this.row2Key04Button.Name = DecryptResourceString(3970);
			this.row2Key04Button.Size = new Size(56, 59);
			this.row2Key04Button.TabIndex = 4;
			this.row2Key04Button.Tag = DecryptResourceString(3182);
			this.row2Key04Button.Text = DecryptResourceString(3182);
			this.row2Key04Button.UseVisualStyleBackColor = false;
			this.row2Key04Button.Click += this.KeyButton_Click;
			this.row2Key04Button.MouseDown += this.KeyButton_MouseDown;
			this.row2Key04Button.MouseLeave += this.KeyButton_MouseLeave;
			this.row2Key04Button.MouseHover += this.KeyButton_MouseHover;
			this.row2Key05Button.BackColor = SystemColors.ActiveCaptionText;
			this.row2Key05Button.Dock = DockStyle.Fill;
			this.row2Key05Button.FlatStyle = FlatStyle.Flat;
			this.row2Key05Button.Location = new Point(370, 2);
			this.row2Key05Button.Margin = new Padding(2);
			this.row2Key05Button.Name = DecryptResourceString(3990);
			this.row2Key05Button.Size = new Size(56, 59);
			this.row2Key05Button.TabIndex = 4;
			this.row2Key05Button.Tag = DecryptResourceString(4010);
			this.row2Key05Button.Text = DecryptResourceString(4010);
			this.row2Key05Button.UseVisualStyleBackColor = false;
			this.row2Key05Button.Click += this.KeyButton_Click;
			this.row2Key05Button.MouseHover += this.KeyButton_MouseHover;
			this.row2Key06Button.BackColor = SystemColors.ActiveCaptionText;
			this.row2Key06Button.Dock = DockStyle.Fill;
			this.row2Key06Button.FlatStyle = FlatStyle.Flat;
			this.row2Key06Button.Location = new Point(430, 2);
			this.row2Key06Button.Margin = new Padding(2);
			this.row2Key06Button.Name = DecryptResourceString(4016);
			this.row2Key06Button.Size = new Size(56, 59);
			this.row2Key06Button.TabIndex = 4;
			this.row2Key06Button.Tag = DecryptResourceString(4036);
			this.row2Key06Button.Text = DecryptResourceString(4036);
			this.row2Key06Button.UseVisualStyleBackColor = false;
			this.row2Key06Button.Click += this.KeyButton_Click;
			this.row2Key06Button.MouseHover += this.KeyButton_MouseHover;
			this.row2Key07Button.BackColor = SystemColors.ActiveCaptionText;
			this.row2Key07Button.Dock = DockStyle.Fill;
			this.row2Key07Button.FlatStyle = FlatStyle.Flat;
			this.row2Key07Button.Location = new Point(490, 2);
			this.row2Key07Button.Margin = new Padding(2);
			this.row2Key07Button.Name = DecryptResourceString(4042);
			this.row2Key07Button.Size = new Size(56, 59);
			this.row2Key07Button.TabIndex = 4;
			this.row2Key07Button.Tag = DecryptResourceString(4062);
			this.row2Key07Button.Text = DecryptResourceString(4062);
			this.row2Key07Button.UseVisualStyleBackColor = false;
			this.row2Key07Button.Click += this.KeyButton_Click;
			this.row2Key07Button.MouseHover += this.KeyButton_MouseHover;
			this.row2Key08Button.BackColor = SystemColors.ActiveCaptionText;
			this.row2Key08Button.Dock = DockStyle.Fill;
			this.row2Key08Button.FlatStyle = FlatStyle.Flat;
			this.row2Key08Button.Location = new Point(550, 2);
			this.row2Key08Button.Margin = new Padding(2);
			this.row2Key08Button.Name = DecryptResourceString(4068);
			this.row2Key08Button.Size = new Size(56, 59);
			this.row2Key08Button.TabIndex = 4;
			this.row2Key08Button.Tag = DecryptResourceString(4088);
			this.row2Key08Button.Text = DecryptResourceString(4088);
			this.row2Key08Button.UseVisualStyleBackColor = false;
			this.row2Key08Button.Click += this.KeyButton_Click;
			this.row2Key08Button.MouseHover += this.KeyButton_MouseHover;
			this.row2Key09Button.BackColor = SystemColors.ActiveCaptionText;
			this.row2Key09Button.Dock = DockStyle.Fill;
			this.row2Key09Button.FlatStyle = FlatStyle.Flat;
			this.row2Key09Button.Location = new Point(610, 2);
			this.row2Key09Button.Margin = new Padding(2);
			this.row2Key09Button.Name = DecryptResourceString(4094);
			this.row2Key09Button.Size = new Size(56, 59);
			this.row2Key09Button.TabIndex = 4;
			this.row2Key09Button.Tag = DecryptResourceString(4114);
			this.row2Key09Button.Text = DecryptResourceString(4114);
			this.row2Key09Button.UseVisualStyleBackColor = false;
			this.row2Key09Button.Click += this.KeyButton_Click;
			this.row2Key09Button.MouseHover += this.KeyButton_MouseHover;
			this.capsLockButton.BackColor = SystemColors.ActiveCaptionText;
			this.capsLockButton.Dock = DockStyle.Fill;
			this.capsLockButton.FlatStyle = FlatStyle.Flat;
			this.capsLockButton.Location = new Point(2, 2);
			this.capsLockButton.Margin = new Padding(2);
			this.capsLockButton.Name = DecryptResourceString(4120);
			this.capsLockButton.Size = new Size(124, 59);
			this.capsLockButton.TabIndex = 4;
			this.capsLockButton.Tag = DecryptResourceString(4152);
			this.capsLockButton.Text = DecryptResourceString(4172);
			this.capsLockButton.UseVisualStyleBackColor = false;
			this.capsLockButton.Click += this.CapsLockButton_Click;
			this.row2Key10Button.BackColor = SystemColors.ActiveCaptionText;
			this.row2Key10Button.Dock = DockStyle.Fill;
			this.row2Key10Button.FlatStyle = FlatStyle.Flat;
			this.row2Key10Button.Location = new Point(670, 2);
			this.row2Key10Button.Margin = new Padding(2);
			this.row2Key10Button.Name = DecryptResourceString(4184);
			this.row2Key10Button.Size = new Size(56, 59);
			this.row2Key10Button.TabIndex = 4;
			this.row2Key10Button.Tag = DecryptResourceString(4204);
			this.row2Key10Button.Text = DecryptResourceString(4204);
			this.row2Key10Button.UseVisualStyleBackColor = false;
			this.row2Key10Button.Click += this.KeyButton_Click;
			this.row2Key10Button.MouseHover += this.KeyButton_MouseHover;
			this.row2Key11Button.BackColor = SystemColors.ActiveCaptionText;
			this.row2Key11Button.Dock = DockStyle.Fill;
			this.row2Key11Button.FlatStyle = FlatStyle.Flat;
			this.row2Key11Button.Location = new Point(730, 2);
			this.row2Key11Button.Margin = new Padding(2);
			this.row2Key11Button.Name = DecryptResourceString(4210);
			this.row2Key11Button.Size = new Size(56, 59);
			this.row2Key11Button.TabIndex = 4;
			this.row2Key11Button.Tag = DecryptResourceString(4230);
			this.row2Key11Button.Text = DecryptResourceString(4230);
			this.row2Key11Button.UseVisualStyleBackColor = false;
			this.row2Key11Button.Click += this.KeyButton_Click;
			this.row2Key12Button.BackColor = SystemColors.ActiveCaptionText;
			this.row2Key12Button.Dock = DockStyle.Fill;
			this.row2Key12Button.FlatStyle = FlatStyle.Flat;
			this.row2Key12Button.Location = new Point(790, 2);
			this.row2Key12Button.Margin = new Padding(2);
			this.row2Key12Button.Name = DecryptResourceString(4236);
			this.row2Key12Button.Size = new Size(141, 59);
			this.row2Key12Button.TabIndex = 4;
			this.row2Key12Button.Tag = DecryptResourceString(4256);
			this.row2Key12Button.Text = DecryptResourceString(4256);
			this.row2Key12Button.UseVisualStyleBackColor = false;
			this.row2Key12Button.Click += this.KeyButton_Click;
			this.row3Panel.BackColor = SystemColors.ActiveCaption;
			this.row3Panel.ColumnCount = 13;
			this.row3Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 15.59406f));
			this.row3Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.435644f));
			this.row3Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.435644f));
			this.row3Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.435644f));
			this.row3Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.435644f));
			this.row3Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.435644f));
			this.row3Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.435644f));
			this.row3Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.435644f));
			this.row3Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.435644f));
			this.row3Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.435644f));
			this.row3Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.435644f));
			this.row3Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.435644f));
			this.row3Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 13.61386f));
			this.row3Panel.Controls.Add(this.shiftButton, 0, 0);
			this.row3Panel.Controls.Add(this.row3Key01Button, 1, 0);
			this.row3Panel.Controls.Add(this.row3Key02Button, 2, 0);
			this.row3Panel.Controls.Add(this.row3Key03Button, 3, 0);
			this.row3Panel.Controls.Add(this.row3Key04Button, 4, 0);
			this.row3Panel.Controls.Add(this.row3Key05Button, 5, 0);
			this.row3Panel.Controls.Add(this.row3Key06Button, 6, 0);
			this.row3Panel.Controls.Add(this.row3Key07Button, 7, 0);
			this.row3Panel.Controls.Add(this.row3Key08Button, 8, 0);
			this.row3Panel.Controls.Add(this.row3Key09Button, 9, 0);
			this.row3Panel.Controls.Add(this.row3Key10Button, 10, 0);
			this.row3Panel.Controls.Add(this.row3Key11Button, 11, 0);
			this.row3Panel.Dock = DockStyle.Fill;
			this.row3Panel.Font = new Font(DecryptResourceString(3544), 7.8f);
			this.row3Panel.Location = new Point(1, 196);
			this.row3Panel.Margin = new Padding(1);
			this.row3Panel.Name = DecryptResourceString(4270);
			this.row3Panel.RowCount = 1;
			this.row3Panel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
			this.row3Panel.Size = new Size(933, 63);
			this.row3Panel.TabIndex = 8;
			this.shiftButton.BackColor = SystemColors.ActiveCaptionText;
			this.shiftButton.Dock = DockStyle.Fill;
			this.shiftButton.FlatStyle = FlatStyle.Flat;
			this.shiftButton.Location = new Point(2, 2);
			this.shiftButton.Margin = new Padding(2);
			this.shiftButton.Name = DecryptResourceString(4308);
			this.shiftButton.Size = new Size(141, 59);
			this.shiftButton.TabIndex = 5;
			this.shiftButton.Tag = "";
			this.shiftButton.Text = DecryptResourceString(4330);
			this.shiftButton.UseVisualStyleBackColor = false;
			this.shiftButton.Click += this.ShiftButton_Click;
			this.row3Key01Button.BackColor = SystemColors.ActiveCaptionText;
			this.row3Key01Button.Dock = DockStyle.Fill;
			this.row3Key01Button.FlatStyle = FlatStyle.Flat;
			this.row3Key01Button.Location = new Point(147, 2);
			this.row3Key01Button.Margin = new Padding(2);
			this.row3Key01Button.Name = DecryptResourceString(4344);
			this.row3Key01Button.Size = new Size(56, 59);
			this.row3Key01Button.TabIndex = 4;
			this.row3Key01Button.Tag = DecryptResourceString(4362);
			this.row3Key01Button.Text = DecryptResourceString(4362);
			this.row3Key01Button.UseVisualStyleBackColor = false;
			this.row3Key01Button.Click += this.KeyButton_Click;
			this.row3Key02Button.BackColor = SystemColors.ActiveCaptionText;
			this.row3Key02Button.Dock = DockStyle.Fill;
			this.row3Key02Button.FlatStyle = FlatStyle.Flat;
			this.row3Key02Button.Location = new Point(207, 2);
			this.row3Key02Button.Margin = new Padding(2);
			this.row3Key02Button.Name = DecryptResourceString(4368);
			this.row3Key02Button.Size = new Size(56, 59);
			this.row3Key02Button.TabIndex = 4;
			this.row3Key02Button.Tag = DecryptResourceString(4386);
			this.row3Key02Button.Text = DecryptResourceString(4386);
			this.row3Key02Button.UseVisualStyleBackColor = false;
			this.row3Key02Button.Click += this.KeyButton_Click;
			this.row3Key03Button.BackColor = SystemColors.ActiveCaptionText;
			this.row3Key03Button.Dock = DockStyle.Fill;
			this.row3Key03Button.FlatStyle = FlatStyle.Flat;
			this.row3Key03Button.Location = new Point(267, 2);
			this.row3Key03Button.Margin = new Padding(2);
			this.row3Key03Button.Name = DecryptResourceString(4392);
			this.row3Key03Button.Size = new Size(56, 59);
			this.row3Key03Button.TabIndex = 4;
			this.row3Key03Button.Tag = DecryptResourceString(4410);
			this.row3Key03Button.Text = DecryptResourceString(4410);
			this.row3Key03Button.UseVisualStyleBackColor = false;
			this.row3Key03Button.Click += this.KeyButton_Click;
			this.row3Key04Button.BackColor = SystemColors.ActiveCaptionText;
			this.row3Key04Button.Dock = DockStyle.Fill;
			this.row3Key04Button.FlatStyle = FlatStyle.Flat;
			this.row3Key04Button.Location = new Point(327, 2);
			this.row3Key04Button.Margin = new Padding(2);
			this.row3Key04Button.Name = DecryptResourceString(4416);
			this.row3Key04Button.Size = new Size(56, 59);
			this.row3Key04Button.TabIndex = 4;
			this.row3Key04Button.Tag = DecryptResourceString(4436);
			this.row3Key04Button.Text = DecryptResourceString(4436);
			this.row3Key04Button.UseVisualStyleBackColor = false;
			this.row3Key04Button.Click += this.KeyButton_Click;
			this.row3Key05Button.BackColor = SystemColors.ActiveCaptionText;
			this.row3Key05Button.Dock = DockStyle.Fill;
			this.row3Key05Button.FlatStyle = FlatStyle.Flat;
			this.row3Key05Button.Location = new Point(387, 2);
			this.row3Key05Button.Margin = new Padding(2);
			this.row3Key05Button.Name = DecryptResourceString(4442);
			this.row3Key05Button.Size = new Size(56, 59);
			this.row3Key05Button.TabIndex = 4;
			this.row3Key05Button.Tag = DecryptResourceString(4462);
			this.row3Key05Button.Text = DecryptResourceString(4462);
			this.row3Key05Button.UseVisualStyleBackColor = false;
			this.row3Key05Button.Click += this.KeyButton_Click;
			this.row3Key06Button.BackColor = SystemColors.ActiveCaptionText;
			this.row3Key06Button.Dock = DockStyle.Fill;
			this.row3Key06Button.FlatStyle = FlatStyle.Flat;
			this.row3Key06Button.Location = new Point(447, 2);
			this.row3Key06Button.Margin = new Padding(2);
			this.row3Key06Button.Name = DecryptResourceString(4468);
			this.row3Key06Button.Size = new Size(56, 59);
			this.row3Key06Button.TabIndex = 4;
			this.row3Key06Button.Tag = DecryptResourceString(4488);
			this.row3Key06Button.Text = DecryptResourceString(4488);
			this.row3Key06Button.UseVisualStyleBackColor = false;
			this.row3Key06Button.Click += this.KeyButton_Click;
			this.row3Key07Button.BackColor = SystemColors.ActiveCaptionText;
			this.row3Key07Button.Dock = DockStyle.Fill;
			this.row3Key07Button.FlatStyle = FlatStyle.Flat;
			this.row3Key07Button.Location = new Point(507, 2);
			this.row3Key07Button.Margin = new Padding(2);
			this.row3Key07Button.Name = DecryptResourceString(4494);
			this.row3Key07Button.Size = new Size(56, 59);
			this.row3Key07Button.TabIndex = 4;
			this.row3Key07Button.Tag = DecryptResourceString(4514);
			this.row3Key07Button.Text = DecryptResourceString(4514);
			this.row3Key07Button.UseVisualStyleBackColor = false;
			this.row3Key07Button.Click += this.KeyButton_Click;
			this.row3Key08Button.BackColor = SystemColors.ActiveCaptionText;
			this.row3Key08Button.Dock = DockStyle.Fill;
			this.row3Key08Button.FlatStyle = FlatStyle.Flat;
			this.row3Key08Button.Location = new Point(567, 2);
			this.row3Key08Button.Margin = new Padding(2);
			this.row3Key08Button.Name = DecryptResourceString(4520);
			this.row3Key08Button.Size = new Size(56, 59);
			this.row3Key08Button.TabIndex = 4;
			this.row3Key08Button.Tag = DecryptResourceString(4540);
			this.row3Key08Button.Text = DecryptResourceString(4540);
			this.row3Key08Button.UseVisualStyleBackColor = false;
			this.row3Key08Button.Click += this.KeyButton_Click;
			this.row3Key09Button.BackColor = SystemColors.ActiveCaptionText;
			this.row3Key09Button.Dock = DockStyle.Fill;
			this.row3Key09Button.FlatStyle = FlatStyle.Flat;
			this.row3Key09Button.Location = new Point(627, 2);
			this.row3Key09Button.Margin = new Padding(2);
			this.row3Key09Button.Name = DecryptResourceString(4546);
			this.row3Key09Button.Size = new Size(56, 59);
			this.row3Key09Button.TabIndex = 4;
			this.row3Key09Button.Tag = DecryptResourceString(4566);
			this.row3Key09Button.Text = DecryptResourceString(4566);
			this.row3Key09Button.UseVisualStyleBackColor = false;
			this.row3Key09Button.Click += this.KeyButton_Click;
			this.row3Key10Button.BackColor = SystemColors.ActiveCaptionText;
			this.row3Key10Button.Dock = DockStyle.Fill;
			this.row3Key10Button.FlatStyle = FlatStyle.Flat;
			this.row3Key10Button.Location = new Point(687, 2);
			this.row3Key10Button.Margin = new Padding(2);
			this.row3Key10Button.Name = DecryptResourceString(4572);
			this.row3Key10Button.Size = new Size(56, 59);
			this.row3Key10Button.TabIndex = 4;
			this.row3Key10Button.Tag = DecryptResourceString(4592);
			this.row3Key10Button.Text = DecryptResourceString(4592);
			this.row3Key10Button.UseVisualStyleBackColor = false;
			this.row3Key10Button.Click += this.KeyButton_Click;
			this.row3Key11Button.BackColor = SystemColors.ActiveCaptionText;
			this.row3Key11Button.Dock = DockStyle.Fill;
			this.row3Key11Button.FlatStyle = FlatStyle.Flat;
			this.row3Key11Button.Font = new Font(DecryptResourceString(3544), 23f);
			this.row3Key11Button.Location = new Point(747, 2);
			this.row3Key11Button.Margin = new Padding(2);
			this.row3Key11Button.Name = DecryptResourceString(4598);
			this.row3Key11Button.Size = new Size(56, 59);
			this.row3Key11Button.TabIndex = 4;
			this.row3Key11Button.Tag = DecryptResourceString(4618);
			this.row3Key11Button.Text = DecryptResourceString(4626);
			this.row3Key11Button.UseVisualStyleBackColor = false;
			this.row3Key11Button.Click += this.KeyButton_Click;
			this.row4Panel.BackColor = SystemColors.ActiveCaption;
			this.row4Panel.ColumnCount = 10;
			this.row4Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 8.02139f));
			this.row4Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 8.02139f));
			this.row4Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.951872f));
			this.row4Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 35.29412f));
			this.row4Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.951872f));
			this.row4Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.951872f));
			this.row4Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.951872f));
			this.row4Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.951872f));
			this.row4Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.951872f));
			this.row4Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.951872f));
			this.row4Panel.Controls.Add(this.languageButton, 1, 0);
			this.row4Panel.Controls.Add(this.spaceButton, 3, 0);
			this.row4Panel.Controls.Add(this.leftCtrlCheckBox, 0, 0);
			this.row4Panel.Controls.Add(this.leftAltCheckBox, 2, 0);
			this.row4Panel.Controls.Add(this.rightAltCheckBox, 4, 0);
			this.row4Panel.Controls.Add(this.rightCtrlCheckBox, 5, 0);
			this.row4Panel.Controls.Add(this.row4Key06Button, 6, 0);
			this.row4Panel.Controls.Add(this.row4Key07Button, 7, 0);
			this.row4Panel.Controls.Add(this.row4Key08Button, 8, 0);
			this.row4Panel.Controls.Add(this.showCodesCheckBox, 9, 0);
			this.row4Panel.Dock = DockStyle.Fill;
			this.row4Panel.Font = new Font(DecryptResourceString(3544), 7.8f);
			this.row4Panel.Location = new Point(1, 261);
			this.row4Panel.Margin = new Padding(1);
			this.row4Panel.Name = DecryptResourceString(4632);
			this.row4Panel.RowCount = 1;
			this.row4Panel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
			this.row4Panel.Size = new Size(933, 67);
			this.row4Panel.TabIndex = 8;
			this.languageButton.BackColor = SystemColors.Highlight;
			this.languageButton.Dock = DockStyle.Fill;
			this.languageButton.FlatStyle = FlatStyle.Flat;
			this.languageButton.Location = new Point(76, 2);
			this.languageButton.Margin = new Padding(2);
			this.languageButton.Name = DecryptResourceString(4670);
			this.languageButton.Size = new Size(70, 63);
			this.languageButton.TabIndex = 4;
			this.languageButton.Text = DecryptResourceString(4706);
			this.languageButton.UseVisualStyleBackColor = false;
			this.languageButton.Click += this.LanguageButton_Click;
			this.spaceButton.BackColor = SystemColors.ActiveCaptionText;
			this.spaceButton.Dock = DockStyle.Fill;
			this.spaceButton.FlatStyle = FlatStyle.Flat;
			this.spaceButton.Location = new Point(214, 2);
			this.spaceButton.Margin = new Padding(2);
			this.spaceButton.Name = DecryptResourceString(4726);
			this.spaceButton.Size = new Size(325, 63);
			this.spaceButton.TabIndex = 4;
			this.spaceButton.Tag = DecryptResourceString(992);
			this.spaceButton.Text = DecryptResourceString(992);
			this.spaceButton.UseVisualStyleBackColor = false;
			this.spaceButton.Click += this.KeyButton_Click;
			this.leftCtrlCheckBox.Appearance = Appearance.Button;
			this.leftCtrlCheckBox.BackColor = SystemColors.ActiveCaptionText;
			this.leftCtrlCheckBox.Dock = DockStyle.Fill;
			this.leftCtrlCheckBox.FlatAppearance.CheckedBackColor = Color.FromArgb(192, 255, 192);
			this.leftCtrlCheckBox.FlatStyle = FlatStyle.Flat;
			this.leftCtrlCheckBox.Location = new Point(2, 2);
			this.leftCtrlCheckBox.Margin = new Padding(2);
			this.leftCtrlCheckBox.Name = DecryptResourceString(4746);
			this.leftCtrlCheckBox.Size = new Size(70, 63);
			this.leftCtrlCheckBox.TabIndex = 3;
			this.leftCtrlCheckBox.Text = DecryptResourceString(4776);
			this.leftCtrlCheckBox.UseVisualStyleBackColor = false;
            this.leftCtrlCheckBox.CheckedChanged += this.LeftCtrlCheckBox_CheckedChanged;
			this.leftAltCheckBox.Appearance = Appearance.Button;
			this.leftAltCheckBox.BackColor = SystemColors.ActiveCaptionText;
			this.leftAltCheckBox.Dock = DockStyle.Fill;
			this.leftAltCheckBox.FlatStyle = FlatStyle.Flat;
			this.leftAltCheckBox.Location = new Point(150, 2);
			this.leftAltCheckBox.Margin = new Padding(2);
			this.leftAltCheckBox.Name = DecryptResourceString(4788);
			this.leftAltCheckBox.Size = new Size(60, 63);
			this.leftAltCheckBox.TabIndex = 3;
			this.leftAltCheckBox.Text = DecryptResourceString(4816);
			this.leftAltCheckBox.UseVisualStyleBackColor = false;
			this.leftAltCheckBox.CheckedChanged += this.LeftAltCheckBox_CheckedChanged;
			this.rightAltCheckBox.Appearance = Appearance.Button;
			this.rightAltCheckBox.BackColor = SystemColors.ActiveCaptionText;
			this.rightAltCheckBox.Dock = DockStyle.Fill;
			this.rightAltCheckBox.FlatStyle = FlatStyle.Flat;
			this.rightAltCheckBox.Location = new Point(543, 2);
			this.rightAltCheckBox.Margin = new Padding(2);
			this.rightAltCheckBox.Name = DecryptResourceString(4826);
			this.rightAltCheckBox.Size = new Size(60, 63);
			this.rightAltCheckBox.TabIndex = 3;
			this.rightAltCheckBox.Text = DecryptResourceString(4816);
			this.rightAltCheckBox.UseVisualStyleBackColor = false;
			this.rightAltCheckBox.CheckedChanged += this.RightAltCheckBox_CheckedChanged;
			this.rightCtrlCheckBox.Appearance = Appearance.Button;
			this.rightCtrlCheckBox.BackColor = SystemColors.ActiveCaptionText;
			this.rightCtrlCheckBox.Dock = DockStyle.Fill;
			this.rightCtrlCheckBox.FlatAppearance.CheckedBackColor = Color.FromArgb(192, 255, 192);
			this.rightCtrlCheckBox.FlatStyle = FlatStyle.Flat;
			this.rightCtrlCheckBox.Location = new Point(607, 2);
			this.rightCtrlCheckBox.Margin = new Padding(2);
			this.rightCtrlCheckBox.Name = DecryptResourceString(4854);
			this.rightCtrlCheckBox.Size = new Size(60, 63);
			this.rightCtrlCheckBox.TabIndex = 3;
			this.rightCtrlCheckBox.Text = DecryptResourceString(4776);
			this.rightCtrlCheckBox.UseVisualStyleBackColor = false;
            this.rightCtrlCheckBox.CheckedChanged += this.RightCtrlCheckBox_CheckedChanged;
			this.row4Key06Button.BackColor = SystemColors.ActiveCaptionText;
			this.row4Key06Button.Dock = DockStyle.Fill;
			this.row4Key06Button.FlatStyle = FlatStyle.Flat;
			this.row4Key06Button.Location = new Point(671, 2);
			this.row4Key06Button.Margin = new Padding(2);
			this.row4Key06Button.Name = DecryptResourceString(4884);
			this.row4Key06Button.Size = new Size(60, 63);
			this.row4Key06Button.TabIndex = 4;
			this.row4Key06Button.Tag = DecryptResourceString(4904);
			this.row4Key06Button.Text = DecryptResourceString(4916);
			this.row4Key06Button.UseVisualStyleBackColor = false;
			this.row4Key06Button.Click += this.KeyButton_Click;
			this.row4Key07Button.BackColor = SystemColors.ActiveCaptionText;
			this.row4Key07Button.Dock = DockStyle.Fill;
			this.row4Key07Button.FlatStyle = FlatStyle.Flat;
			this.row4Key07Button.Font = new Font(DecryptResourceString(3544), 23f);
			this.row4Key07Button.Location = new Point(735, 2);
			this.row4Key07Button.Margin = new Padding(2);
			this.row4Key07Button.Name = DecryptResourceString(4922);
			this.row4Key07Button.Size = new Size(60, 63);
			this.row4Key07Button.TabIndex = 4;
			this.row4Key07Button.Tag = DecryptResourceString(4942);
			this.row4Key07Button.Text = DecryptResourceString(4954);
			this.row4Key07Button.UseVisualStyleBackColor = false;
			this.row4Key07Button.Click += this.KeyButton_Click;
			this.row4Key08Button.BackColor = SystemColors.ActiveCaptionText;
			this.row4Key08Button.Dock = DockStyle.Fill;
			this.row4Key08Button.FlatStyle = FlatStyle.Flat;
			this.row4Key08Button.Location = new Point(799, 2);
			this.row4Key08Button.Margin = new Padding(2);
			this.row4Key08Button.Name = DecryptResourceString(4960);
			this.row4Key08Button.Size = new Size(60, 63);
			this.row4Key08Button.TabIndex = 4;
			this.row4Key08Button.Tag = DecryptResourceString(4980);
			this.row4Key08Button.Text = DecryptResourceString(4994);
			this.row4Key08Button.UseVisualStyleBackColor = false;
			this.row4Key08Button.Click += this.KeyButton_Click;
			this.showCodesCheckBox.Appearance = Appearance.Button;
			this.showCodesCheckBox.BackColor = SystemColors.Highlight;
			this.showCodesCheckBox.Dock = DockStyle.Fill;
			this.showCodesCheckBox.FlatStyle = FlatStyle.Flat;
			this.showCodesCheckBox.Location = new Point(863, 2);
			this.showCodesCheckBox.Margin = new Padding(2);
			this.showCodesCheckBox.Name = DecryptResourceString(5000);
			this.showCodesCheckBox.Size = new Size(68, 63);
			this.showCodesCheckBox.TabIndex = 9;
			this.showCodesCheckBox.Text = DecryptResourceString(5024);
			this.showCodesCheckBox.UseVisualStyleBackColor = false;
			this.showCodesCheckBox.CheckedChanged += this.ShowCodesCheckBox_CheckedChanged;
			this.row0Panel.BackColor = SystemColors.ActiveCaption;
			this.row0Panel.ColumnCount = 15;
			this.row0Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row0Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row0Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row0Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row0Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row0Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row0Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row0Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row0Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row0Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row0Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row0Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row0Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row0Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 6.5f));
			this.row0Panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 9f));
			this.row0Panel.Controls.Add(this.row0Key01Button, 1, 0);
			this.row0Panel.Controls.Add(this.row0Key02Button, 2, 0);
			this.row0Panel.Controls.Add(this.row0Key03Button, 3, 0);
			this.row0Panel.Controls.Add(this.row0Key04Button, 4, 0);
			this.row0Panel.Controls.Add(this.row0Key05Button, 5, 0);
			this.row0Panel.Controls.Add(this.row0Key06Button, 6, 0);
			this.row0Panel.Controls.Add(this.row0Key07Button, 7, 0);
			this.row0Panel.Controls.Add(this.row0Key08Button, 8, 0);
			this.row0Panel.Controls.Add(this.row0Key09Button, 9, 0);
			this.row0Panel.Controls.Add(this.row0Key00Button, 0, 0);
			this.row0Panel.Controls.Add(this.row0Key10Button, 10, 0);
			this.row0Panel.Controls.Add(this.row0Key11Button, 11, 0);
			this.row0Panel.Controls.Add(this.row0Key12Button, 12, 0);
			this.row0Panel.Controls.Add(this.row0Key13Button, 13, 0);
			this.row0Panel.Controls.Add(this.row0Key14Button, 14, 0);
			this.row0Panel.Dock = DockStyle.Fill;
			this.row0Panel.Font = new Font(DecryptResourceString(3544), 7.8f);
			this.row0Panel.Location = new Point(1, 1);
			this.row0Panel.Margin = new Padding(1);
			this.row0Panel.Name = DecryptResourceString(5032);
			this.row0Panel.RowCount = 1;
			this.row0Panel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
			this.row0Panel.Size = new Size(933, 63);
			this.row0Panel.TabIndex = 8;
			this.row0Key01Button.BackColor = SystemColors.ActiveCaptionText;
			this.row0Key01Button.Dock = DockStyle.Fill;
			this.row0Key01Button.FlatStyle = FlatStyle.Flat;
			this.row0Key01Button.Location = new Point(62, 2);
			this.row0Key01Button.Margin = new Padding(2);
			this.row0Key01Button.Name = DecryptResourceString(5070);
			this.row0Key01Button.Size = new Size(56, 59);
			this.row0Key01Button.TabIndex = 4;
			this.row0Key01Button.Text = DecryptResourceString(5088);
			this.row0Key01Button.UseVisualStyleBackColor = false;
			this.row0Key01Button.Click += this.KeyButton_Click;
			this.row0Key02Button.BackColor = SystemColors.ActiveCaptionText;
			this.row0Key02Button.Dock = DockStyle.Fill;
			this.row0Key02Button.FlatStyle = FlatStyle.Flat;
			this.row0Key02Button.Location = new Point(122, 2);
			this.row0Key02Button.Margin = new Padding(2);
			this.row0Key02Button.Name = DecryptResourceString(5094);
			this.row0Key02Button.Size = new Size(56, 59);
			this.row0Key02Button.TabIndex = 4;
			this.row0Key02Button.Tag = DecryptResourceString(3196);
			this.row0Key02Button.Text = DecryptResourceString(830);
			this.row0Key02Button.UseVisualStyleBackColor = false;
			this.row0Key02Button.Click += this.KeyButton_Click;
			this.row0Key03Button.BackColor = SystemColors.ActiveCaptionText;
			this.row0Key03Button.Dock = DockStyle.Fill;
			this.row0Key03Button.FlatStyle = FlatStyle.Flat;
			this.row0Key03Button.Location = new Point(182, 2);
			this.row0Key03Button.Margin = new Padding(2);
			this.row0Key03Button.Name = DecryptResourceString(5112);
			this.row0Key03Button.Size = new Size(56, 59);
			this.row0Key03Button.TabIndex = 4;
			this.row0Key03Button.Tag = DecryptResourceString(3204);
			this.row0Key03Button.Text = DecryptResourceString(3290);
			this.row0Key03Button.UseVisualStyleBackColor = false;
			this.row0Key03Button.Click += this.KeyButton_Click;
			this.row0Key04Button.BackColor = SystemColors.ActiveCaptionText;
			this.row0Key04Button.Dock = DockStyle.Fill;
			this.row0Key04Button.FlatStyle = FlatStyle.Flat;
			this.row0Key04Button.Location = new Point(242, 2);
			this.row0Key04Button.Margin = new Padding(2);
			this.row0Key04Button.Name = DecryptResourceString(5130);
			this.row0Key04Button.Size = new Size(56, 59);
			this.row0Key04Button.TabIndex = 4;
			this.row0Key04Button.Tag = DecryptResourceString(3212);
			this.row0Key04Button.Text = DecryptResourceString(3296);
			this.row0Key04Button.UseVisualStyleBackColor = false;
			this.row0Key04Button.Click += this.KeyButton_Click;
			this.row0Key05Button.BackColor = SystemColors.ActiveCaptionText;
			this.row0Key05Button.Dock = DockStyle.Fill;
			this.row0Key05Button.FlatStyle = FlatStyle.Flat;
			this.row0Key05Button.Location = new Point(302, 2);
			this.row0Key05Button.Margin = new Padding(2);
			this.row0Key05Button.Name = DecryptResourceString(5148);
			this.row0Key05Button.Size = new Size(56, 59);
			this.row0Key05Button.TabIndex = 4;
			this.row0Key05Button.Tag = DecryptResourceString(3220);
			this.row0Key05Button.Text = DecryptResourceString(3302);
			this.row0Key05Button.UseVisualStyleBackColor = false;
			this.row0Key05Button.Click += this.KeyButton_Click;
			this.row0Key06Button.BackColor = SystemColors.ActiveCaptionText;
			this.row0Key06Button.Dock = DockStyle.Fill;
			this.row0Key06Button.FlatStyle = FlatStyle.Flat;
			this.row0Key06Button.Location = new Point(362, 2);
			this.row0Key06Button.Margin = new Padding(2);
			this.row0Key06Button.Name = DecryptResourceString(5166);
			this.row0Key06Button.Size = new Size(56, 59);
			this.row0Key06Button.TabIndex = 4;
			this.row0Key06Button.Tag = DecryptResourceString(3228);
			this.row0Key06Button.Text = DecryptResourceString(3308);
			this.row0Key06Button.UseVisualStyleBackColor = false;
			this.row0Key06Button.Click += this.KeyButton_Click;
			this.row0Key07Button.BackColor = SystemColors.ActiveCaptionText;
			this.row0Key07Button.Dock = DockStyle.Fill;
			this.row0Key07Button.FlatStyle = FlatStyle.Flat;
			this.row0Key07Button.Location = new Point(422, 2);
			this.row0Key07Button.Margin = new Padding(2);
			this.row0Key07Button.Name = DecryptResourceString(5184);
			this.row0Key07Button.Size = new Size(56, 59);
			this.row0Key07Button.TabIndex = 4;
			this.row0Key07Button.Tag = DecryptResourceString(3236);
			this.row0Key07Button.Text = DecryptResourceString(3314);
			this.row0Key07Button.UseVisualStyleBackColor = false;
			this.row0Key07Button.Click += this.KeyButton_Click;
			this.row0Key08Button.BackColor = SystemColors.ActiveCaptionText;
			this.row0Key08Button.Dock = DockStyle.Fill;
			this.row0Key08Button.FlatStyle = FlatStyle.Flat;
			this.row0Key08Button.Location = new Point(482, 2);
			this.row0Key08Button.Margin = new Padding(2);
			this.row0Key08Button.Name = DecryptResourceString(5202);
			this.row0Key08Button.Size = new Size(56, 59);
			this.row0Key08Button.TabIndex = 4;
			this.row0Key08Button.Tag = DecryptResourceString(3244);
			this.row0Key08Button.Text = DecryptResourceString(3320);
			this.row0Key08Button.UseVisualStyleBackColor = false;
			this.row0Key08Button.Click += this.KeyButton_Click;
			this.row0Key09Button.BackColor = SystemColors.ActiveCaptionText;
			this.row0Key09Button.Dock = DockStyle.Fill;
			this.row0Key09Button.FlatStyle = FlatStyle.Flat;
			this.row0Key09Button.Location = new Point(542, 2);
			this.row0Key09Button.Margin = new Padding(2);
			this.row0Key09Button.Name = DecryptResourceString(5220);
			this.row0Key09Button.Size = new Size(56, 59);
			this.row0Key09Button.TabIndex = 4;
			this.row0Key09Button.Tag = DecryptResourceString(1458);
			this.row0Key09Button.Text = DecryptResourceString(3326);
			this.row0Key09Button.UseVisualStyleBackColor = false;
			this.row0Key09Button.Click += this.KeyButton_Click;
			this.row0Key00Button.BackColor = SystemColors.ActiveCaptionText;
			this.row0Key00Button.Dock = DockStyle.Fill;
			this.row0Key00Button.FlatStyle = FlatStyle.Flat;
			this.row0Key00Button.Location = new Point(2, 2);
			this.row0Key00Button.Margin = new Padding(2);
			this.row0Key00Button.Name = DecryptResourceString(5240);
			this.row0Key00Button.Size = new Size(56, 59);
			this.row0Key00Button.TabIndex = 4;
			this.row0Key00Button.Text = DecryptResourceString(5260);
			this.row0Key00Button.UseVisualStyleBackColor = false;
			this.row0Key00Button.Click += this.KeyButton_Click;
			this.row0Key10Button.BackColor = SystemColors.ActiveCaptionText;
			this.row0Key10Button.Dock = DockStyle.Fill;
			this.row0Key10Button.FlatStyle = FlatStyle.Flat;
			this.row0Key10Button.Location = new Point(602, 2);
			this.row0Key10Button.Margin = new Padding(2);
			this.row0Key10Button.Name = DecryptResourceString(5270);
			this.row0Key10Button.Size = new Size(56, 59);
			this.row0Key10Button.TabIndex = 4;
			this.row0Key10Button.Tag = DecryptResourceString(3252);
			this.row0Key10Button.Text = DecryptResourceString(3332);
			this.row0Key10Button.UseVisualStyleBackColor = false;
			this.row0Key10Button.Click += this.KeyButton_Click;
			this.row0Key11Button.BackColor = SystemColors.ActiveCaptionText;
			this.row0Key11Button.Dock = DockStyle.Fill;
			this.row0Key11Button.FlatStyle = FlatStyle.Flat;
			this.row0Key11Button.Location = new Point(662, 2);
			this.row0Key11Button.Margin = new Padding(2);
			this.row0Key11Button.Name = DecryptResourceString(5290);
			this.row0Key11Button.Size = new Size(56, 59);
			this.row0Key11Button.TabIndex = 4;
			this.row0Key11Button.Tag = DecryptResourceString(3260);
			this.row0Key11Button.Text = DecryptResourceString(986);
			this.row0Key11Button.UseVisualStyleBackColor = false;
			this.row0Key11Button.Click += this.KeyButton_Click;
			this.row0Key12Button.BackColor = SystemColors.ActiveCaptionText;
			this.row0Key12Button.Dock = DockStyle.Fill;
			this.row0Key12Button.FlatStyle = FlatStyle.Flat;
			this.row0Key12Button.Location = new Point(722, 2);
			this.row0Key12Button.Margin = new Padding(2);
			this.row0Key12Button.Name = DecryptResourceString(5310);
			this.row0Key12Button.Size = new Size(56, 59);
			this.row0Key12Button.TabIndex = 4;
			this.row0Key12Button.Tag = DecryptResourceString(3270);
			this.row0Key12Button.Text = DecryptResourceString(384);
			this.row0Key12Button.UseVisualStyleBackColor = false;
			this.row0Key12Button.Click += this.KeyButton_Click;
			this.row0Key13Button.BackColor = SystemColors.ActiveCaptionText;
			this.row0Key13Button.Dock = DockStyle.Fill;
			this.row0Key13Button.FlatStyle = FlatStyle.Flat;
			this.row0Key13Button.Location = new Point(782, 2);
			this.row0Key13Button.Margin = new Padding(2);
			this.row0Key13Button.Name = DecryptResourceString(5330);
			this.row0Key13Button.Size = new Size(56, 59);
			this.row0Key13Button.TabIndex = 4;
			this.row0Key13Button.Tag = DecryptResourceString(3280);
			this.row0Key13Button.Text = DecryptResourceString(3346);
			this.row0Key13Button.UseVisualStyleBackColor = false;
			this.row0Key13Button.Click += this.KeyButton_Click;
			this.row0Key14Button.BackColor = SystemColors.ActiveCaptionText;
			this.row0Key14Button.Dock = DockStyle.Fill;
			this.row0Key14Button.FlatStyle = FlatStyle.Flat;
			this.row0Key14Button.Font = new Font(DecryptResourceString(3544), 8f);
			this.row0Key14Button.Location = new Point(842, 2);
			this.row0Key14Button.Margin = new Padding(2);
			this.row0Key14Button.Name = DecryptResourceString(5350);
			this.row0Key14Button.Size = new Size(89, 59);
			this.row0Key14Button.TabIndex = 4;
			this.row0Key14Button.Tag = DecryptResourceString(5370);
			this.row0Key14Button.Text = DecryptResourceString(5378);
			this.row0Key14Button.UseVisualStyleBackColor = false;
			this.row0Key14Button.Click += this.KeyButton_Click;
			this.mainPanel.ColumnCount = 1;
			this.mainPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
			this.mainPanel.Controls.Add(this.row4Panel, 0, 4);
			this.mainPanel.Controls.Add(this.row0Panel, 0, 0);
			this.mainPanel.Controls.Add(this.row3Panel, 0, 3);
			this.mainPanel.Controls.Add(this.row1Panel, 0, 1);
			this.mainPanel.Controls.Add(this.row2Panel, 0, 2);
			this.mainPanel.Dock = DockStyle.Fill;
			this.mainPanel.Location = new Point(0, 0);
			this.mainPanel.Margin = new Padding(0);
			this.mainPanel.Name = DecryptResourceString(5388);
			this.mainPanel.RowCount = 5;
            this.mainPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 20f));
            this.mainPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 20f));
            this.mainPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 20f));
            this.mainPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 20f));
            this.mainPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 20f));
			this.mainPanel.Size = new Size(935, 329);
			this.mainPanel.TabIndex = 9;
			this.languageTimer.Enabled = true;
            this.languageTimer.Tick += this.LanguageTimer_Tick;
            this.foregroundTimer.Tick += this.ForegroundTimer_Tick;
			this.refreshTimer.Enabled = true;
			this.refreshTimer.Interval = 1000;
            this.refreshTimer.Tick += this.RefreshTimer_Tick;
			base.AutoScaleDimensions = new SizeF(9f, 21f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.ActiveCaption;
			base.ClientSize = new Size(935, 329);
			base.Controls.Add(this.mainPanel);
			this.Font = new Font(DecryptResourceString(3544), 10f);
			this.ForeColor = SystemColors.Control;
			this.Margin = new Padding(4);
			this.MaximizeBox = false;
			base.Name = DecryptResourceString(5426);
			this.Text = DecryptResourceString(5440);
			base.TopMost = true;
            base.FormClosing += this.Form1_FormClosing;
            base.Load += this.Form1_Load;
            base.Shown += this.Form1_Shown;
			this.row1Panel.ResumeLayout(false);
			this.row2Panel.ResumeLayout(false);
			this.row3Panel.ResumeLayout(false);
			this.row4Panel.ResumeLayout(false);
			this.row0Panel.ResumeLayout(false);
			this.mainPanel.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Plain holder for one keyboard layout: a name plus two strings whose characters line up
		/// position by position with the reference string in entry 0 of keyLayouts.
		/// </summary>
		private class KeyEntry
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			public string GetNormalLabel()
			{
				return this.normalLabel;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetNormalLabel(string value)
			{
				this.normalLabel = value;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public string GetShiftedLabel()
			{
				return this.shiftedLabel;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public void SetShiftedLabel(string value)
			{
				this.shiftedLabel = value;
			}

			public string Name
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return this.name;
				}
				[MethodImpl(MethodImplOptions.NoInlining)]
				set
				{
					this.name = value;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public KeyEntry()
			{
				// Each new layout entry calls StartupGuard.Initialize, just as the form
				// constructor does.
				StartupGuard.Initialize();
			}

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private string normalLabel;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private string shiftedLabel;

			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			private string name;
		}
	}
}
