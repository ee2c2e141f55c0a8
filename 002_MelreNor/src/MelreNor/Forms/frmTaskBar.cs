/*
 * Runs a top-most bar pinned to the bottom of the primary screen that launches configured
 * programs, tracks which one is in front and shows time, cost, credit, clock and user name. Load
 * builds a button for each enabled program whose Secured flag equals IsSecure, then starts
 * monitorWorker. That worker loops until KioskApp.IsLoggingOut, refreshing each program's process
 * and window and passing the foreground window to HandleForegroundWindow. UI-thread timers count
 * down LogOutTime, list extra windows of one process name, watch save and print dialogs and show a
 * cover form. ProgramItem entries are written from both threads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using KioskSafer.print;
using KioskStartup;
using MelreNor.Helpers;
using MelreNor.Properties;
using Licensing.Crypto;
using Logging;
using Microsoft.Win32;
using ProcessIcons;
using ScreenLayout;
using UiColors;
using WindowCleaner;
using WindowEnumerator;
using WindowsFinder;

namespace MelreNor.Forms
{
	/// <summary>
	/// One instance serves one mode: IsSecure decides which programs get buttons, whether the
	/// countdown, dialog watcher, print and keyboard buttons run, and which named desktop programs
	/// are launched on.
	/// </summary>
	public class frmTaskBar : Form
	{
		/// <summary>
		/// Seconds left before the session ends or programs are reset. ResetTimeOut sets it to the
		/// smaller of TimeOut*60 and the user's TimeLeft, so TimeOut 30 with TimeLeft 900 gives
		/// min(1800, 900) = 900. timerCountdown_Tick lowers it by one per counted second.
		/// </summary>
		public int LogOutTime = 0;

		public int PegesPrintedCount = 0;

		private IContainer components = null;

		/// <summary>
		/// Only reassigned inside the Invoke in monitorWorker_DoWork, so it is read and written on
		/// the UI thread.
		/// </summary>
		private Button lastActiveButton = new Button();

		public List<nint> ViewWindowsList = new List<nint>();

		/// <summary>
		/// Backing field for IsSecure. The parameterless constructor leaves it false, so that bar
		/// manages only programs whose Secured flag is false.
		/// </summary>
		private bool isSecureMode;

		private frmLogin loginForm;

		private frmKioskToraniPrinter printerForm;

		private string statusText = "";

		/// <summary>
		/// Ids of processes already shown in menuOtherWindows. timerOtherWindows_Tick adds new ids
		/// and removes ids whose process is gone or has no main window any more.
		/// </summary>
		private List<int> knownProcessIds = new List<int>();

		/// <summary>
		/// Created lazily by timerCover_Tick and created again if it has been disposed.
		/// </summary>
		private frmCover coverForm;

		private FlowLayoutPanel flowControls;

		private Button btnExit;

		private Label labelTimeLeft;

		private ToolTip toolTip;

		private FlowLayoutPanel flowPrograms;

		private Button btnSwitchDesktop;

		private BackgroundWorker monitorWorker;

		private System.Windows.Forms.Timer timerCountdown;

		private Button btnPrint;

		private Button btnKeyboard;

		public Button btnLock;

		private Button btnOtherWindows;

		private ContextMenuStrip menuOtherWindows;

		public Label labelCost;

		public Label labelCredit;

		private System.Windows.Forms.Timer timerOtherWindows;

		private System.Windows.Forms.Timer timerDialogs;

		private Button btnTest;

		private System.Windows.Forms.Timer timerCover;

		private Button btnResetPrograms;

		private Button btnShutdownOff;

		private Button btnShutdownOn;

		/// <summary>
		/// The form opened by LastKeyboardMouseEventBefore_X_Time. A null or disposed value allows
		/// a new one to open.
		/// </summary>
		private frmAutoLogout autoLogoutForm;

		/// <summary>
		/// While true, LastKeyboardMouseEventBefore_X_Time opens no further auto-logout form. It is
		/// public, so other forms can clear it.
		/// </summary>
		public bool isAutoLogoutOpened;

		public Label lblClock;

		public Label lblUserName;

		public bool IsSecure
		{
			get
			{
				return isSecureMode;
			}
			set
			{
				isSecureMode = value;
			}
		}

		public frmLogin LoginForm
		{
			get
			{
				return loginForm;
			}
			set
			{
				loginForm = value;
			}
		}

		/// <summary>
		/// Moves to the next running program after KioskApp.SelectedProgram, wrapping around to the
		/// start. With four programs, index 1 selected, and 0 and 3 running, the first loop checks
		/// 2 and 3 and picks 3. If only 0 is running, the first loop finds nothing and the second
		/// loop picks 0. The second loop also covers the selected index, so a lone running selected
		/// program is clicked again. The debounce in ProgramButton_Click still applies to these
		/// clicks.
		/// </summary>
		public void ReplaceProgram()
		{
			if (KioskApp.SelectedProgram == null)
			{
				return;
			}
			// If SelectedProgram is not in the list, IndexOf returns -1 and the first loop starts
			// at 0, scanning the whole list.
			int selectedIndex = KioskApp.AppSettings.ProgramsSettings.IndexOf(KioskApp.SelectedProgram);
			for (int i = selectedIndex + 1; i < KioskApp.AppSettings.ProgramsSettings.Count; i++)
			{
				if (KioskApp.AppSettings.ProgramsSettings[i].IsRunning)
				{
					ProgramButton_Click(KioskApp.AppSettings.ProgramsSettings[i].Button, new EventArgs());
					return;
				}
			}
			for (int j = 0; j < selectedIndex + 1; j++)
			{
				if (KioskApp.AppSettings.ProgramsSettings[j].IsRunning)
				{
					ProgramButton_Click(KioskApp.AppSettings.ProgramsSettings[j].Button, new EventArgs());
					break;
				}
			}
		}

		/// <summary>
		/// Closes in two stages. First each live program is asked to close its main window. If any
		/// such request went through, a thread waits two seconds and kills whatever is still
		/// running. Processes of one fixed name are killed at once, whether or not they belong to a
		/// program.
		/// </summary>
		public void ResetPrograms()
		{
			try
			{
				if (KioskApp.AppSettings.ProgramsSettings == null)
				{
					return;
				}
				bool closeRequested = false;
				foreach (ProgramItem programSetting in KioskApp.AppSettings.ProgramsSettings)
				{
					// Entries never launched (null Proc) or already exited are skipped. They need
					// no close request.
					if (programSetting.Proc == null || programSetting.Proc.HasExited)
					{
						continue;
					}
					try
					{
						programSetting.Proc.CloseMainWindow();
						// Only set when CloseMainWindow did not throw. If every request failed, no
						// delayed kill thread starts and those programs keep running.
						closeRequested = true;
					}
					catch (Exception ex)
					{
						FileLogger.LogException(CryptoHelper.DecryptResourceString(55400) + programSetting.Title, ex);
					}
				}
				if (closeRequested)
				{
					// The two-second pause gives programs time to close on their own. The kill
					// pass then re-reads the shared list and checks HasExited again, so programs
					// that did close are not touched.
					new Thread((ThreadStart)delegate
					{
						Thread.Sleep(2000);
						foreach (ProgramItem programSetting2 in KioskApp.AppSettings.ProgramsSettings)
						{
							if (programSetting2.Proc != null && !programSetting2.Proc.HasExited)
							{
								try
								{
									FileLogger.LogTimestamped(CryptoHelper.DecryptResourceString(61716));
									programSetting2.Proc.Kill();
								}
								catch (Exception ex2)
								{
									FileLogger.LogException(CryptoHelper.DecryptResourceString(61762) + programSetting2.Title, ex2);
								}
							}
						}
					}).Start();
				}
				// These are the same process name that timerOtherWindows_Tick lists in
				// menuOtherWindows and that monitorWorker_DoWork passes to HandleForegroundWindow
				// when it is unmatched. Failures here are ignored one by one, so one kill error
				// does not stop the rest.
				Process[] processesByName = Process.GetProcessesByName(CryptoHelper.DecryptResourceString(55430));
				foreach (Process process in processesByName)
				{
					try
					{
						FileLogger.LogTimestamped(CryptoHelper.DecryptResourceString(55442));
						process.Kill();
					}
					catch
					{
					}
				}
			}
			catch (Exception ex3)
			{
				FileLogger.LogException(CryptoHelper.DecryptResourceString(55464), ex3);
			}
		}

		public frmTaskBar()
		{
			InitializeComponent();
		}

		/// <summary>
		/// IsSecure is assigned before InitializeComponent. Nothing in InitializeComponent reads
		/// it, but frmTaskBar_Load does.
		/// </summary>
		public frmTaskBar(bool isSecure)
		{
			IsSecure = isSecure;
			InitializeComponent();
		}

		private void btnExit_Click(object sender, EventArgs e)
		{
			KioskApp.LogoutAndExit();
		}

		public void ResetTimeOut()
		{
			// When TimeOut*60 equals TimeLeft, the ternary takes TimeLeft, which gives the same
			// value.
			LogOutTime = ((KioskApp.AppSettings.TimeOut * 60 < CurrentUserClass.CurrentUser.TimeLeft) ? (KioskApp.AppSettings.TimeOut * 60) : CurrentUserClass.CurrentUser.TimeLeft);
			labelCost.Text = CryptoHelper.DecryptResourceString(55494);
			labelCredit.Text = CurrentUserClass.CurrentUser.Credit.ToString(CryptoHelper.DecryptResourceString(55512));
			// Shows whole minutes and leftover seconds, each formatted with the same format string
			// and joined by a separator. For LogOutTime 900 that is 15 and 0.
			labelTimeLeft.Text = (LogOutTime / 60).ToString(CryptoHelper.DecryptResourceString(26086)) + CryptoHelper.DecryptResourceString(8260) + (LogOutTime % 60).ToString(CryptoHelper.DecryptResourceString(26086));
			// Starts the countdown only on the secure bar. SetPaidModeControls can stop it but
			// never starts it, so this is the place that turns it on.
			timerCountdown.Enabled = IsSecure;
			try
			{
				lblClock.Text = DateTime.Now.ToShortTimeString();
				// The exact runtime type is compared, so a subclass of LocalSaferUserDetails shows
				// UserFirstName rather than UserName.
				if (typeof(LocalSaferUserDetails) == CurrentUserClass.CurrentUser.GetType())
				{
					lblUserName.Text = CurrentUserClass.CurrentUser.UserName;
				}
				else
				{
					lblUserName.Text = CurrentUserClass.CurrentUser.UserFirstName;
				}
			}
			catch (Exception ex)
			{
				FileLogger.LogException(CryptoHelper.DecryptResourceString(55534), ex);
			}
		}

		public void SetPaidModeControls(bool lockMode)
		{
			// The time, lock, cost and credit controls are shown only when both IsSecure and
			// lockMode are true. On a non-secure bar they stay hidden even in paid mode.
			labelTimeLeft.Visible = btnLock.Visible = labelCost.Visible = labelCredit.Visible = IsSecure & lockMode;
			if (!lockMode)
			{
				timerCountdown.Enabled = false;
			}
		}

		private void SystemEvents_DisplaySettingsChanged(object sender, EventArgs e)
		{
			FileLogger.LogConsole(CryptoHelper.DecryptResourceString(55584) + Screen.PrimaryScreen.Bounds.Width.ToString());
		}

		/// <summary>
		/// Aligns the bottom edge with the full screen bounds but takes its width from the working
		/// area. frmTaskBar_LocationChanged and frmTaskBar_Click restore these same two values.
		/// </summary>
		private void PositionOnScreen()
		{
			base.Top = Screen.PrimaryScreen.Bounds.Height - base.Height;
			base.Width = Screen.PrimaryScreen.WorkingArea.Width;
		}

		private void frmTaskBar_Load(object sender, EventArgs e)
		{
			lblUserName.Visible = KioskApp.AppSettings.ShowUserName;
			lblClock.Visible = KioskApp.AppSettings.ShowClock;
			// Subscribed on every Load, and the handler only logs the new primary screen width.
			SystemEvents.DisplaySettingsChanged += SystemEvents_DisplaySettingsChanged;
			MenuHelper.LoadMenuItemsLists();
			try
			{
				// Both calls share one try block, so if positioning throws, the paid-mode controls
				// keep their designer visibility.
				PositionOnScreen();
				SetPaidModeControls(KioskApp.IsPaidUsageNow());
			}
			catch (Exception ex)
			{
				FileLogger.LogException(CryptoHelper.DecryptResourceString(55640), ex);
			}
			btnKeyboard.Visible = KioskApp.AppSettings.RunOsk && IsSecure;
			if (IsSecure)
			{
				try
				{
					// Passes ScreenLayoutInstance the area above the bar: the full screen width
					// and the height minus the bar height.
					ScreenLayoutInstance.UpdateAppBar(new ScreenLayoutInstance.ScreenRect
					{
						Left = 0,
						Top = 0,
						Right = Screen.PrimaryScreen.Bounds.Width,
						Bottom = Screen.PrimaryScreen.Bounds.Height - base.Height
					});
				}
				catch (Exception ex2)
				{
					FileLogger.LogException(CryptoHelper.DecryptResourceString(55686), ex2);
				}
			}
			try
			{
				// The designer enables this timer, so on a non-secure bar it is turned off here.
				timerDialogs.Enabled = IsSecure;
				btnPrint.Visible = IsSecure && KioskApp.AppSettings.EnablePrint;
			}
			catch (Exception ex3)
			{
				FileLogger.LogException(CryptoHelper.DecryptResourceString(55716), ex3);
			}
			try
			{
				// Shown whenever at least one enabled program is not Secured, on both the secure
				// and the non-secure bar.
				btnSwitchDesktop.Visible = KioskApp.AppSettings.ProgramsSettings.Where((ProgramItem item) => item.Enable && !item.Secured).Count() > 0;
				btnSwitchDesktop.BackgroundImage = IsSecure ? Resources.GetBitmap09() : Resources.GetBitmap12();
			}
			catch (Exception ex4)
			{
				FileLogger.LogException(CryptoHelper.DecryptResourceString(55742), ex4);
			}
			// Only enabled programs whose Secured flag matches this bar get a button.
			// monitorWorker_DoWork uses the same filter, so it never touches other programs'
			// Button.
			foreach (ProgramItem programSetting in KioskApp.AppSettings.ProgramsSettings)
			{
				if (!programSetting.Enable || programSetting.Secured != IsSecure)
				{
					continue;
				}
				try
				{
					// When the program file and a companion file beside it both exist, Version is
					// set to a fixed value. monitorWorker_DoWork compares Version against that
					// same value to choose how it finds the program's window. Any failure leaves
					// Version unchanged.
					if (File.Exists(programSetting.Path) && File.Exists(Path.GetDirectoryName(programSetting.Path) + CryptoHelper.DecryptResourceString(55774)))
					{
						programSetting.Version = new Version(CryptoHelper.DecryptResourceString(55794));
					}
				}
				catch
				{
				}
				Button button = new Button
				{
					Text = CryptoHelper.DecryptResourceString(55806) + programSetting.Title,
					Font = new Font(CryptoHelper.DecryptResourceString(3544), 20f),
					Height = KioskApp.TaskBarHeight - 6,
					Margin = new Padding(2),
					Tag = programSetting,
					AutoSize = true,
					FlatStyle = FlatStyle.Flat
				};
				button.FlatAppearance.BorderSize = 0;
				toolTip.SetToolTip(button, programSetting.Title);
				button.Click += ProgramButton_Click;
				programSetting.Button = button;
				// Backdating by one second means LastClick+1000 equals the load time.
				// ProgramButton_Click then accepts the very first click instead of treating it as
				// a repeat.
				programSetting.LastClick = DateTime.Now.AddMilliseconds(-1000.0);
				flowPrograms.Controls.Add(button);
				try
				{
					// If icon extraction fails, the error is logged and the button keeps only its
					// text.
					Icon icon = Icon.ExtractAssociatedIcon(programSetting.Path);
					button.Image = icon.ToBitmap();
				}
				catch (Exception ex5)
				{
					FileLogger.LogException(CryptoHelper.DecryptResourceString(55816), ex5);
				}
				button.ImageAlign = ContentAlignment.MiddleLeft;
				button.TextAlign = ContentAlignment.MiddleRight;
			}
			try
			{
				// Clearing the width lets the auto-sized panel size itself again. Left is then set
				// from the resulting width, so the panel sits against the form's right edge.
				flowPrograms.Width = 0;
				flowPrograms.Left = base.Width - flowPrograms.Width;
			}
			catch (Exception ex6)
			{
				FileLogger.LogException(CryptoHelper.DecryptResourceString(55838), ex6);
			}
			flowControls.Width = 0;
			try
			{
				// RunWorkerAsync throws if the worker is already busy. That case is only logged,
				// so a second Load does not start a second loop.
				monitorWorker.RunWorkerAsync();
			}
			catch (Exception ex7)
			{
				FileLogger.LogException(CryptoHelper.DecryptResourceString(55908), ex7);
			}
			try
			{
				if (IsSecure)
				{
					if (KioskApp.AppSettings.UseNewPrintMethod)
					{
						// With the newer print method the form is created once, shown so its
						// window exists, then hidden at once. btnPrint_Click later shows it again.
						if (KioskApp.PrintForm == null)
						{
							KioskApp.PrintForm = new frmPrintWithoutPause();
							KioskApp.PrintForm.ShowWindow();
							KioskApp.PrintForm.Hide();
						}
					}
					else if (printerForm == null && KioskApp.AppSettings.CurrentPrinterType == PrinterType.UsePostScriptPrinter)
					{
						printerForm = new frmKioskToraniPrinter();
						printerForm.Show();
						printerForm.SetWindowsState();
					}
				}
			}
			catch (Exception ex8)
			{
				FileLogger.LogException(CryptoHelper.DecryptResourceString(55970), ex8);
			}
		}

		/// <summary>
		/// Both branches end by logging the user out and clearing IsUserLoggedIn. In paid mode the
		/// thanks text, which shows time used, pages, debit and remaining credit, goes on
		/// LoginForm. If LoginForm is null, the exception is caught and logged, and LogoutUser is
		/// not reached.
		/// </summary>
		public void LogOut()
		{
			try
			{
				timerCountdown.Enabled = false;
				if (KioskApp.IsPaidUsageNow())
				{
					LoginForm.labelThanks.Text = CryptoHelper.DecryptResourceString(56014) + KioskApp.FormatMinutes(CurrentUserClass.CurrentUser.TimeCount) + CryptoHelper.DecryptResourceString(56076) + CurrentUserClass.CurrentUser.PagesPrintedCount.ToString() + CryptoHelper.DecryptResourceString(56100) + CurrentUserClass.CurrentUser.Debit.ToString(CryptoHelper.DecryptResourceString(55512)) + CryptoHelper.DecryptResourceString(56120) + CurrentUserClass.CurrentUser.GetCurrentCredit().ToString(CryptoHelper.DecryptResourceString(55512));
					LoginForm.labelThanks.Visible = true;
					LoginForm.timerHideThanks.Enabled = true;
					Hide();
					LoginForm.Show();
					// Kills every process whose name matches each program's recorded ProcessName.
					// ProcessName is only set when a program is launched through its button, so
					// the kill covers any same-named process, launched here or not. A failure on
					// one program is logged with its name, and the loop moves to the next one.
					if (KioskApp.AppSettings.ResetOnLock)
					{
						foreach (ProgramItem programItem in KioskApp.AppSettings.ProgramsSettings)
						{
							try
							{
								Process[] processesByName = Process.GetProcessesByName(programItem.ProcessName);
								foreach (Process process in processesByName)
								{
									FileLogger.LogTimestamped(CryptoHelper.DecryptResourceString(56142));
									process.Kill();
								}
							}
							catch (Exception ex)
							{
								FileLogger.LogException(CryptoHelper.DecryptResourceString(56178), ex);
								FileLogger.LogConsole(programItem.ProcessName);
							}
						}
					}
				}
				else
				{
					// Outside paid mode the bar stays visible. Only credit, lock and cost are
					// hidden, and a separate frmTansks window reports pages printed and debit.
					labelCredit.Visible = btnLock.Visible = labelCost.Visible = false;
					new frmTansks
					{
						labelMasseage = 
						{
							Text = CryptoHelper.DecryptResourceString(56230) + CurrentUserClass.CurrentUser.PagesPrintedCount.ToString() + CryptoHelper.DecryptResourceString(56278) + CurrentUserClass.CurrentUser.Debit.ToString(CryptoHelper.DecryptResourceString(55512))
						}
					}.Show();
				}
				CurrentUserClass.CurrentUser.LogoutUser();
				CurrentUserClass.IsUserLoggedIn = false;
			}
			catch (Exception ex2)
			{
				FileLogger.LogException(CryptoHelper.DecryptResourceString(56312), ex2);
			}
		}

		public void ViewUserBudget()
		{
			try
			{
				// The cost label is a fixed prefix plus Debit. The credit label uses
				// GetCurrentCredit rather than the Credit property that ResetTimeOut shows.
				labelCost.Text = CryptoHelper.DecryptResourceString(384) + CurrentUserClass.CurrentUser.Debit.ToString(CryptoHelper.DecryptResourceString(55512));
				labelCredit.Text = CurrentUserClass.CurrentUser.GetCurrentCredit().ToString(CryptoHelper.DecryptResourceString(55512));
			}
			catch (Exception ex)
			{
				FileLogger.LogException(CryptoHelper.DecryptResourceString(56328), ex);
			}
		}

		/// <summary>
		/// Fires every 1000 ms. A second counts, lowering LogOutTime and raising TimeCount, only
		/// when KioskApp reports recent mouse or keyboard input. Idle seconds leave the remaining
		/// time unchanged. The clock label updates on every tick either way.
		/// </summary>
		private void timerCountdown_Tick(object sender, EventArgs e)
		{
			try
			{
				if (KioskApp.CheckIfMouseOrKeyWasPressedWithinLastMilliSeconds())
				{
					LogOutTime--;
					CurrentUserClass.CurrentUser.TimeCount++;
					ViewUserBudget();
					labelTimeLeft.Text = (LogOutTime / 60).ToString(CryptoHelper.DecryptResourceString(26086)) + CryptoHelper.DecryptResourceString(8260) + (LogOutTime % 60).ToString(CryptoHelper.DecryptResourceString(26086));
					// At zero, a paid session logs out. Otherwise programs are reset if
					// ResetOnLock is set. In both cases LogOutTime restarts at TimeOut*60, not
					// capped by TimeLeft. For example, LogOutTime 1 reaches 0, the action runs,
					// and TimeOut 30 restarts it at 1800.
					if (LogOutTime <= 0)
					{
						if (KioskApp.IsPaidUsageNow())
						{
							LogOut();
						}
						else if (KioskApp.AppSettings.ResetOnLock)
						{
							ResetPrograms();
						}
						LogOutTime = KioskApp.AppSettings.TimeOut * 60;
					}
				}
				lblClock.Text = DateTime.Now.ToShortTimeString();
			}
			catch (Exception ex)
			{
				FileLogger.LogException(CryptoHelper.DecryptResourceString(56360), ex);
			}
		}

		private void btnLock_Click(object sender, EventArgs e)
		{
			LogOut();
		}

		/// <summary>
		/// The secure bar shows the desktop named by TitleText and the other bar shows
		/// SubTitleText. ProgramButton_Click opens the opposite names for launching, so each bar
		/// launches programs on one desktop and this button switches to the other.
		/// </summary>
		private void btnSwitchDesktop_Click(object sender, EventArgs e)
		{
			try
			{
				Desktop.Show(IsSecure ? KioskApp.TitleText : KioskApp.SubTitleText);
				KioskApp.SetLocked(!IsSecure);
			}
			catch (Exception ex)
			{
				FileLogger.LogException(CryptoHelper.DecryptResourceString(56386), ex);
			}
		}

		/// <summary>
		/// Either launches the program or brings its running window forward. Clicks less than one
		/// second after the last accepted one are ignored. Clicks at t and t+400 ms give
		/// LastClick+1000 greater than now, so the second one returns early.
		/// </summary>
		private void ProgramButton_Click(object sender, EventArgs e)
		{
			try
			{
				ProgramItem programItem = (ProgramItem)(sender as Button).Tag;
				if (programItem.LastClick.AddMilliseconds(1000.0) > DateTime.Now)
				{
					return;
				}
				programItem.LastClick = DateTime.Now;
				if (programItem.Proc == null || programItem.Proc.HasExited)
				{
					// If the file does not exist, Proc stays this new, unstarted Process and
					// nothing is launched.
					programItem.Proc = new Process();
					if (File.Exists(programItem.Path))
					{
						programItem.Proc.StartInfo.FileName = programItem.Path;
						programItem.Proc.StartInfo.Arguments = programItem.Args;
						programItem.Proc.StartInfo.WorkingDirectory = Path.GetDirectoryName(programItem.Path);
						programItem.Proc.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
						Desktop desktop = Desktop.OpenDesktop(IsSecure ? KioskApp.SubTitleText : KioskApp.TitleText);
						// The process returned by Desktop.CreateProcess replaces Proc. When
						// KioskApp.IsReady is false it starts on the desktop opened by name; when
						// it is true it starts on Desktop.Default.
						programItem.Proc = ((!KioskApp.IsReady) ? desktop.CreateProcess(programItem.Path, programItem.Args, Path.GetDirectoryName(programItem.Path), Desktop.ShowWindowState.ShowMaximized) : Desktop.Default.CreateProcess(programItem.Path, programItem.Args, Path.GetDirectoryName(programItem.Path), Desktop.ShowWindowState.ShowMaximized));
						// Other processes with the new program's name are killed, so only the one
						// just started remains. Processes of one fixed name are exempt, and the
						// kill errors are ignored.
						Process[] processesByName = Process.GetProcessesByName(programItem.Proc.ProcessName);
						foreach (Process process in processesByName)
						{
							if (process.Id == programItem.Proc.Id || !(process.ProcessName != CryptoHelper.DecryptResourceString(56422)))
							{
								continue;
							}
							FileLogger.LogConsole(CryptoHelper.DecryptResourceString(56436) + programItem.Proc.ProcessName);
							try
							{
								process.Kill();
							}
							catch
							{
							}
						}
						programItem.ProcessName = programItem.Proc.ProcessName;
						programItem.IsRunning = true;
						// For that fixed process name, a background thread polls once a second for
						// up to 60 seconds for a window of a fixed class. Once found, it minimizes
						// and then maximizes that window one time and stops.
						if (programItem.ProcessName.ToLower() == CryptoHelper.DecryptResourceString(56422))
						{
							new Thread((ThreadStart)delegate
							{
								for (int i = 0; i < 60; i++)
								{
									Thread.Sleep(1000);
									if (APIv2.FindWindow(CryptoHelper.DecryptResourceString(56726), null) != IntPtr.Zero)
									{
										APIv2.ShowWindow(APIv2.FindWindow(CryptoHelper.DecryptResourceString(56726), null), APIv2.ShowWindowState.ShowMinimized);
										APIv2.ShowWindow(APIv2.FindWindow(CryptoHelper.DecryptResourceString(56726), null), APIv2.ShowWindowState.ShowMaximized);
										return;
									}
								}
							})
							{
								IsBackground = true
							}.Start();
						}
					}
				}
				else
				{
					// Refresh is needed before MainWindowHandle, which Process otherwise keeps
					// cached from an earlier read.
					programItem.Proc.Refresh();
					programItem.hWnd = programItem.Proc.MainWindowHandle;
					int windowPlacement = APIv2.GetWindowPlacement(programItem.hWnd);
					// A placement of 2 is only restored in this call. The check below tests the
					// same saved value, so such a window is not also forced to the foreground
					// until the next click.
					if (windowPlacement == 2)
					{
						APIv2.ShowWindow(programItem.hWnd, APIv2.ShowWindowState.Restore);
					}
					if (windowPlacement == 1 || windowPlacement == 3)
					{
						APIv2.SetForegroundWindow(programItem.hWnd);
						NativeMethods.ForceForegroundWindow(programItem.hWnd);
					}
				}
			}
			catch (Exception ex)
			{
				FileLogger.LogException(CryptoHelper.DecryptResourceString(56454), ex);
			}
		}

		/// <summary>
		/// Works on the foreground window of a managed or known process. First it closes any window
		/// whose title equals one of three fixed titles or starts with a fixed prefix, whatever its
		/// process. It then chooses actions by lowercase process name: it strips menu items using
		/// one of MenuHelper's lists and closes or hides particular window classes. Errors are
		/// logged and the window is left as it is.
		/// </summary>
		private void HandleForegroundWindow(Process process, nint windowHandle)
		{
			try
			{
				string windowText = APIv2.GetText.GetWindowText(windowHandle);
				string windowClassName = APIv2.GetWindowClassName(windowHandle);
				if (windowText == CryptoHelper.DecryptResourceString(56480) || windowText == CryptoHelper.DecryptResourceString(56494) || windowText.StartsWith(CryptoHelper.DecryptResourceString(56506)) || windowText == CryptoHelper.DecryptResourceString(56528))
				{
					APIv2.CloseWindow(windowHandle);
					return;
				}
				string lowerName = process.ProcessName.ToLower();
				if (lowerName == CryptoHelper.DecryptResourceString(56572))
				{
					MenuHelper.removeMenuItems(windowHandle, MenuHelper.MI_Notepad, this);
				}
				else if (lowerName == CryptoHelper.DecryptResourceString(56590))
				{
					MenuHelper.removeMenuItems(windowHandle, MenuHelper.MI_taklitorToraniMainWindow, this);
				}
				else if (lowerName == CryptoHelper.DecryptResourceString(56622))
				{
					// This window is closed but not returned from, so removeMenuItems still runs
					// on its handle.
					if (windowClassName == CryptoHelper.DecryptResourceString(56662))
					{
						APIv2.CloseWindow(windowHandle);
					}
					MenuHelper.removeMenuItems(windowHandle, MenuHelper.MI_ResponsaMainWindow, this);
				}
				else if (lowerName == CryptoHelper.DecryptResourceString(56422))
				{
					// Windows of this class are closed and nothing else is done for them.
					if (windowClassName == CryptoHelper.DecryptResourceString(56684))
					{
						APIv2.CloseWindow(windowHandle);
						return;
					}
					if (windowClassName == CryptoHelper.DecryptResourceString(56726))
					{
						MenuHelper.removeMenuItems(windowHandle, MenuHelper.MI_OtzarMainWindow, this);
						// Hides only the first child window of one fixed class. The work runs on a
						// background thread so the monitor loop does not wait on the child
						// enumeration.
						new Thread((ThreadStart)delegate
						{
							try
							{
								foreach (nint item in NativeMethods.EnumChildWindows(windowHandle))
								{
									string childClassName = APIv2.GetWindowClassName(item);
									if (childClassName == CryptoHelper.DecryptResourceString(61790))
									{
										APIv2.ShowWindow(item, APIv2.ShowWindowState.Hide);
										break;
									}
								}
							}
							catch (Exception ex)
							{
								FileLogger.LogException(CryptoHelper.DecryptResourceString(61826), ex);
							}
						})
						{
							IsBackground = true
						}.Start();
						if (KioskApp.AppSettings.BlockOtzar)
						{
							// Walks the main window's children in enumeration order. A combo box
							// of one class that has items and shows a fixed selected text is
							// disabled. If that combo is already disabled, the whole walk stops
							// there. A control of another class is disabled when the child just
							// before it had a given class and its top edge is 64 or 60 pixels
							// below the root window's top.
							new Thread((ThreadStart)delegate
							{
								string previousClassName = "";
								foreach (nint item in NativeMethods.EnumChildWindows(windowHandle))
								{
									try
									{
										string childClassName = APIv2.GetWindowClassName(item);
										if (childClassName == CryptoHelper.DecryptResourceString(61872))
										{
											// 326 is the Win32 CB_GETCOUNT message, so itemCount is the
											// item count of this combo box.
											int itemCount = APIv2.SendMessage(item, 326u, 0, 0);
											string comboText = OtzarBlock.ComboBoxHelper.GetItemText(item, OtzarBlock.ComboBoxHelper.GetSelectedIndex(item));
											if (itemCount > 0 && comboText == CryptoHelper.DecryptResourceString(61950))
											{
												if (APIv2.IsWindowEnabled(item))
												{
													APIv2.EnableWindow(item, false);
												}
												else
												{
													return;
												}
											}
										}
										else if (childClassName == CryptoHelper.DecryptResourceString(61926) && previousClassName == CryptoHelper.DecryptResourceString(61980))
										{
											int offset = APIv2.GetWindowRect(item).Top - APIv2.GetWindowRect(APIv2.GetAncestor(item, APIv2.GetAncestorFlags.GetRoot)).Top;
											if ((offset == 64 || offset == 60) && APIv2.IsWindowEnabled(item))
											{
												APIv2.EnableWindow(item, false);
											}
										}
										// Updated on every child except one that threw, so the
										// previous-sibling test compares against the last child
										// read without error.
										previousClassName = childClassName;
									}
									catch (Exception ex)
									{
										FileLogger.LogException(CryptoHelper.DecryptResourceString(61996), ex);
									}
								}
							})
							{
								IsBackground = true
							}.Start();
						}
					}
				}
				else if (lowerName == CryptoHelper.DecryptResourceString(56642))
				{
					// Skipped when the printer type is the virtual printer. Otherwise, for a
					// matching class and either of two titles, every child of a fixed class is
					// sent ShowWindow with command 0.
					if (KioskApp.AppSettings.CurrentPrinterType != PrinterType.UseVirtualPrinter && windowClassName == CryptoHelper.DecryptResourceString(56758) && (windowText == CryptoHelper.DecryptResourceString(37060) || windowText == CryptoHelper.DecryptResourceString(56794)))
					{
						foreach (nint item in NativeMethods.EnumChildWindows(windowHandle))
						{
							if (APIv2.GetWindowClassName(item) == CryptoHelper.DecryptResourceString(56808))
							{
								NativeMethods.ShowWindow(((IntPtr)item).ToInt32(), 0);
							}
						}
					}
					if (windowText == CryptoHelper.DecryptResourceString(56836))
					{
						APIv2.CloseWindow(windowHandle);
					}
					MenuHelper.removeMenuItems(windowHandle, MenuHelper.MI_Otzarot, this);
				}
				else if (lowerName == CryptoHelper.DecryptResourceString(55430))
				{
					if (windowClassName == CryptoHelper.DecryptResourceString(56862))
					{
						APIv2.CloseWindow(windowHandle);
					}
					else if (windowText != CryptoHelper.DecryptResourceString(56884))
					{
						MenuHelper.removeMenuItems(windowHandle, MenuHelper.MI_OtzarVIEW, this);
					}
				}
			}
			catch (Exception ex2)
			{
				FileLogger.LogException(CryptoHelper.DecryptResourceString(56916), ex2);
			}
		}

		/// <summary>
		/// Runs on the worker thread until KioskApp.IsLoggingOut. Each round has three passes: it
		/// refreshes every managed program's process and window handle, reads the foreground
		/// window, then matches it to a program or deals with it as unmatched. It sleeps 100 ms
		/// between rounds.
		/// </summary>
		private void monitorWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				nint foregroundHandle = default(nint);
				Process process = new Process();
				// Declared outside the loop and reset only when a program passes the filter. It
				// ends true only when the matching loop breaks.
				bool matched = false;
				while (!KioskApp.IsLoggingOut)
				{
					foreach (ProgramItem programItem in KioskApp.AppSettings.ProgramsSettings)
					{
						if (!programItem.Enable || programItem.Secured != IsSecure)
						{
							continue;
						}
						try
						{
							if (programItem.Proc != null)
							{
								programItem.Proc.Refresh();
								// A program that exited gets its button recolored, is marked not
								// running, and has its handle cleared. The handle is looked up
								// again once the program is relaunched.
								if (programItem.Proc.HasExited)
								{
									programItem.Button.BackColor = ColorScheme.AccentColor;
									programItem.IsRunning = false;
									programItem.hWnd = IntPtr.Zero;
								}
								else if (programItem.hWnd == IntPtr.Zero)
								{
									programItem.Proc.Refresh();
									string processName = programItem.Proc.ProcessName;
									if (processName == CryptoHelper.DecryptResourceString(56590))
									{
										programItem.Proc.Refresh();
										programItem.hWnd = programItem.Proc.MainWindowHandle;
									}
									else if (processName == CryptoHelper.DecryptResourceString(56622))
									{
										programItem.hWnd = APIv2.FindWindow(CryptoHelper.DecryptResourceString(56950), null);
									}
									else if (processName == CryptoHelper.DecryptResourceString(56422))
									{
										Console.WriteLine(CryptoHelper.DecryptResourceString(56984) + programItem.Version?.ToString());
										// Searches every process of this name for the first window
										// with the fixed title. That window becomes hWnd and its
										// owner replaces Proc; found stops the search after the
										// first hit.
										if (programItem.Version != null && programItem.Version >= new Version(CryptoHelper.DecryptResourceString(55794)))
										{
											Console.WriteLine(CryptoHelper.DecryptResourceString(57004) + programItem.Proc.Id.ToString());
											bool found = false;
											Process[] processesByName = Process.GetProcessesByName(CryptoHelper.DecryptResourceString(56422));
											foreach (Process process2 in processesByName)
											{
												Console.WriteLine(CryptoHelper.DecryptResourceString(57026) + process2.Id.ToString());
												if (found)
												{
													continue;
												}
												foreach (nint item in NativeMethods.WindowEnumerator.EnumProcessWindows(process2))
												{
													string title = NativeMethods.GetWindowText(((IntPtr)item).ToInt32());
													Console.WriteLine(CryptoHelper.DecryptResourceString(57040) + title);
													if (title == CryptoHelper.DecryptResourceString(57072))
													{
														programItem.hWnd = item;
														programItem.Proc = process2;
														found = true;
														break;
													}
												}
											}
											Console.WriteLine(CryptoHelper.DecryptResourceString(57112) + NativeMethods.WindowText.GetWindowTitle(programItem.hWnd));
											Console.WriteLine(CryptoHelper.DecryptResourceString(57128) + programItem.Proc.Id.ToString());
										}
										else
										{
											programItem.hWnd = APIv2.FindWindow(CryptoHelper.DecryptResourceString(57150), null);
										}
										Console.WriteLine(CryptoHelper.DecryptResourceString(57178) + programItem.hWnd.ToString());
									}
									else if (processName == CryptoHelper.DecryptResourceString(56642))
									{
										programItem.hWnd = APIv2.FindWindow(CryptoHelper.DecryptResourceString(57194), null);
									}
									else
									{
										programItem.Proc.Refresh();
										programItem.hWnd = programItem.Proc.MainWindowHandle;
									}
								}
								// A window whose placement is 2 is passed to SetWindowPos on every
								// round, so such a window is handled again within about 100 ms.
								if (APIv2.GetWindowPlacement(programItem.hWnd) == 2)
								{
									APIv2.SetWindowPos(programItem.hWnd);
								}
							}
						}
						catch (InvalidOperationException)
						{
						}
						catch (Exception ex)
						{
							FileLogger.LogException(CryptoHelper.DecryptResourceString(57232), ex);
						}
					}
					// Invoke blocks until the delegate has run on the UI thread, so
					// foregroundHandle is set before the next line reads it.
					Invoke(new Action(delegate
					{
						foregroundHandle = APIv2.GetForegroundWindow();
					}));
					process = APIv2.GetProcessThreadProcess(foregroundHandle);
					// The bar's own windows and processes in KioskApp.BlockedNames end the round
					// early. That continue also skips the 100 ms sleep at the end of the loop.
					if (process.Id == Process.GetCurrentProcess().Id)
					{
						continue;
					}
					if (KioskApp.BlockedNames.Contains(process.ProcessName))
					{
						continue;
					}
					foreach (ProgramItem programItem2 in KioskApp.AppSettings.ProgramsSettings)
					{
						if (!programItem2.Enable || programItem2.Secured != IsSecure)
						{
							continue;
						}
						matched = false;
						if (programItem2.Proc != null)
						{
							// The foreground process has this program's name but another id. If it
							// is the only one with that name, it becomes the program's Proc. If
							// more than one remains after a one-second wait, the foreground one is
							// killed (unless it has the fixed exempt name) and counted as matched.
							// If only one remains after the wait, the id check below handles it.
							if (programItem2.Proc.Id != process.Id && programItem2.ProcessName == process.ProcessName)
							{
								if (Process.GetProcessesByName(programItem2.ProcessName).Length == 1)
								{
									programItem2.Proc = process;
								}
								else
								{
									Thread.Sleep(1000);
									if (Process.GetProcessesByName(programItem2.ProcessName).Length > 1)
									{
										FileLogger.LogConsole(CryptoHelper.DecryptResourceString(57332) + process.ProcessName);
										if (process.ProcessName != CryptoHelper.DecryptResourceString(56422))
										{
											FileLogger.LogConsole(CryptoHelper.DecryptResourceString(57364) + process.ProcessName);
											try
											{
												process.Kill();
											}
											catch
											{
											}
										}
										matched = true;
										break;
									}
								}
							}
							// A match selects the program and recolors the buttons. On the secure
							// bar it also applies the per-name window handling.
							if (programItem2.Proc.Id == process.Id)
							{
								KioskApp.SelectedProgram = programItem2;
								// The buttons are recolored on the UI thread. lastActiveButton
								// starts as a detached Button, so the first recolor touches nothing
								// on screen.
								Invoke(new Action(delegate
								{
									programItem2.Button.BackColor = ColorScheme.OkColor;
									if (lastActiveButton != programItem2.Button)
									{
										lastActiveButton.BackColor = ColorScheme.NeutralColor;
										lastActiveButton = programItem2.Button;
									}
								}));
								if (IsSecure)
								{
									HandleForegroundWindow(process, foregroundHandle);
								}
								matched = true;
								break;
							}
						}
					}
					// Unmatched foreground processes: the fixed name also used in ResetPrograms
					// still gets window handling, even on the non-secure bar. Five other names are
					// left alone. While KioskApp.IsReady is false, any other process is killed if
					// its window is visible or it has one fixed name; otherwise it is only logged.
					if (!matched)
					{
						string lowerName = process.ProcessName.ToLower();
						if (lowerName == CryptoHelper.DecryptResourceString(55430))
						{
							HandleForegroundWindow(process, foregroundHandle);
						}
						else if (lowerName == CryptoHelper.DecryptResourceString(57386) || lowerName == CryptoHelper.DecryptResourceString(57398) || lowerName == CryptoHelper.DecryptResourceString(57408) || lowerName == CryptoHelper.DecryptResourceString(57422) || lowerName == CryptoHelper.DecryptResourceString(56422))
						{
						}
						else if (!KioskApp.IsReady)
						{
							if (APIv2.IsWindowVisible(foregroundHandle) || process.ProcessName == CryptoHelper.DecryptResourceString(26268))
							{
								FileLogger.LogConsole(CryptoHelper.DecryptResourceString(57440) + DateTime.Now.ToString() + CryptoHelper.DecryptResourceString(2418) + process.ProcessName);
								try
								{
									process.Kill();
								}
								catch
								{
								}
							}
							else
							{
								FileLogger.LogTimestamped(process.ProcessName + CryptoHelper.DecryptResourceString(57478));
							}
						}
					}
					Thread.Sleep(100);
				}
			}
			catch (Exception ex2)
			{
				FileLogger.LogException(CryptoHelper.DecryptResourceString(57514), ex2);
			}
		}

		/// <summary>
		/// Fires at the default timer interval because the designer sets no Interval. It takes
		/// processes of one fixed name that have a main window and adds a menu entry for each new
		/// one. It drops entries for processes that are gone, and shows btnOtherWindows only while
		/// the menu has entries.
		/// </summary>
		private void timerOtherWindows_Tick(object sender, EventArgs e)
		{
			try
			{
				List<Process> newProcesses = new List<Process>();
				// staleIds starts as every known id. Ids still seen below are removed from it, so
				// what remains are processes that exited or lost their main window; their menu
				// entries are removed further down.
				List<int> staleIds = knownProcessIds.ToList();
				Process[] processesByName = Process.GetProcessesByName(CryptoHelper.DecryptResourceString(55430));
				foreach (Process process in processesByName)
				{
					if (process.MainWindowHandle == IntPtr.Zero)
					{
						continue;
					}
					if (knownProcessIds.Contains(process.Id))
					{
						staleIds.Remove(process.Id);
					}
					else
					{
						knownProcessIds.Add(process.Id);
						newProcesses.Add(process);
					}
					// The button image is taken once, from the first such process whose icon can
					// be read. After that it is never replaced.
					if (btnOtherWindows.Image != null)
					{
						continue;
					}
					try
					{
						string fileName = ProcessIconsInstance.GetFullFileName(process);
						Icon icon = Icon.ExtractAssociatedIcon(fileName);
						btnOtherWindows.Image = icon.ToBitmap();
					}
					catch
					{
					}
				}
				foreach (Process item in newProcesses)
				{
					ToolStripMenuItem toolStripMenuItem = new ToolStripMenuItem();
					// The title is captured when the entry is created, so later title changes in
					// that window are not shown.
					toolStripMenuItem.Text = item.MainWindowTitle;
					toolStripMenuItem.Tag = item.Id;
					toolStripMenuItem.Click += OtherWindowItem_Click;
					menuOtherWindows.Items.Add(toolStripMenuItem);
				}
				// Stale entries are dropped from both the menu and knownProcessIds, so the same id
				// can be added again if it reappears.
				// Walked from the end, so disposing an entry does not skip the one after it.
				for (int j = menuOtherWindows.Items.Count - 1; j >= 0; j--)
				{
					if (staleIds.Contains((int)menuOtherWindows.Items[j].Tag))
					{
						knownProcessIds.Remove((int)menuOtherWindows.Items[j].Tag);
						menuOtherWindows.Items[j].Dispose();
					}
				}
				// Each visibility change resizes and right-aligns flowPrograms again, as Load
				// does, because the button sits inside that panel.
				if (!btnOtherWindows.Visible && menuOtherWindows.Items.Count > 0)
				{
					btnOtherWindows.Visible = true;
					flowPrograms.Width = 0;
					flowPrograms.Left = base.Width - flowPrograms.Width;
				}
				if (btnOtherWindows.Visible && menuOtherWindows.Items.Count == 0)
				{
					btnOtherWindows.Visible = false;
					flowPrograms.Width = 0;
					flowPrograms.Left = base.Width - flowPrograms.Width;
				}
			}
			catch (Exception ex)
			{
				FileLogger.LogException(CryptoHelper.DecryptResourceString(57550), ex);
			}
		}

		private void ShowDefaultDesktop(object sender, EventArgs e)
		{
			Desktop.Default.Show();
		}

		/// <summary>
		/// With the newer print method the form is only ever shown here, never hidden. With the
		/// PostScript printer type each click toggles printerForm. Any other printer type does
		/// nothing.
		/// </summary>
		private void btnPrint_Click(object sender, EventArgs e)
		{
			if (KioskApp.AppSettings.UseNewPrintMethod)
			{
				if (KioskApp.PrintForm == null || KioskApp.PrintForm.IsDisposed)
				{
					KioskApp.PrintForm = new frmPrintWithoutPause();
				}
				if (!KioskApp.PrintForm.Visible)
				{
					KioskApp.PrintForm.ShowWindow();
				}
			}
			else if (KioskApp.AppSettings.CurrentPrinterType == PrinterType.UsePostScriptPrinter)
			{
				try
				{
					if (printerForm == null || printerForm.IsDisposed)
					{
						printerForm = new frmKioskToraniPrinter();
					}
					if (!printerForm.Visible)
					{
						printerForm.Show();
						printerForm.SetWindowLocation();
					}
					else
					{
						printerForm.Hide();
					}
				}
				catch (Exception ex)
				{
					FileLogger.LogException(CryptoHelper.DecryptResourceString(57574), ex);
				}
			}
		}

		private void btnKeyboard_Click(object sender, EventArgs e)
		{
			try
			{
				if (KioskApp.ExternalProcess == null || KioskApp.ExternalProcess.HasExited)
				{
					// Launches a program from the application folder on the same desktop that
					// ProgramButton_Click uses for this bar. While it still runs, its main window
					// is shown again instead.
					KioskApp.ExternalProcess = Desktop.OpenDesktop(IsSecure ? KioskApp.SubTitleText : KioskApp.TitleText).CreateProcess(Application.StartupPath + CryptoHelper.DecryptResourceString(42896));
				}
				else
				{
					APIv2.ShowWindow(KioskApp.ExternalProcess.MainWindowHandle, APIv2.ShowWindowState.ShowDefault);
				}
			}
			catch (Exception ex)
			{
				FileLogger.LogException(CryptoHelper.DecryptResourceString(42938), ex);
			}
		}

		private void frmTaskBar_KeyDown(object sender, KeyEventArgs e)
		{
			// The first test is contained in the second, so F8 opens the exit form with or without
			// Alt. KeyPreview lets the form see the key before its child controls do.
			if ((e.Alt && e.KeyCode == Keys.F8) || e.KeyCode == Keys.F8)
			{
				KioskApp.OpenExitForm(this);
			}
		}

		private void OtherWindowItem_Click(object sender, EventArgs e)
		{
			try
			{
				int processId = (int)(sender as ToolStripMenuItem).Tag;
				// GetProcessById throws once the process has exited. The error is logged, and the
				// stale entry is removed on a later timerOtherWindows_Tick.
				nint mainWindowHandle = Process.GetProcessById(processId).MainWindowHandle;
				int windowPlacement = APIv2.GetWindowPlacement(mainWindowHandle);
				if (windowPlacement == 2)
				{
					APIv2.ShowWindow(mainWindowHandle, APIv2.ShowWindowState.Restore);
				}
				if (windowPlacement == 1 || windowPlacement == 3)
				{
					APIv2.SetForegroundWindow(mainWindowHandle);
					NativeMethods.ForceForegroundWindow(mainWindowHandle);
				}
			}
			catch (Exception ex)
			{
				FileLogger.LogException(CryptoHelper.DecryptResourceString(57632), ex);
			}
		}

		private void btnOtherWindows_Click(object sender, EventArgs e)
		{
			menuOtherWindows.Show(btnOtherWindows, Point.Empty, ToolStripDropDownDirection.AboveRight);
		}

		/// <summary>
		/// Runs every 50 ms. Each save dialog handle is added to KioskApp.WindowHandles before its
		/// frmDialogBox is shown, so a handle gets one companion form however many ticks see it.
		/// Print dialogs are closed when printing is disabled, and DisableRestrictedButtons runs on
		/// them either way.
		/// </summary>
		private void timerDialogs_Tick(object sender, EventArgs e)
		{
			try
			{
				foreach (nint item in WindowsFinderInstance.FindSaveDialogs())
				{
					if (!KioskApp.WindowHandles.Contains(item))
					{
						try
						{
							KioskApp.WindowHandles.Add(item);
							new frmDialogBox
							{
								SaveDialogBoxHandle = item
							}.Show();
						}
						catch (Exception ex)
						{
							FileLogger.LogException(CryptoHelper.DecryptResourceString(57650), ex);
						}
					}
				}
				foreach (nint item2 in WindowsFinderInstance.FindPrintDialogs())
				{
					try
					{
						if (!KioskApp.AppSettings.EnablePrint)
						{
							APIv2.CloseWindow(item2);
						}
						WindowCleanerInstance.DisableRestrictedButtons(item2);
					}
					catch (Exception ex2)
					{
						FileLogger.LogException(CryptoHelper.DecryptResourceString(57694), ex2);
					}
				}
			}
			catch (Exception ex3)
			{
				FileLogger.LogException(CryptoHelper.DecryptResourceString(57694), ex3);
			}
		}

		private void btnTest_Click(object sender, EventArgs e)
		{
		}

		private void frmTaskBar_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only a close the user started is cancelled. Closes for any other reason go through.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
			}
		}

		private void frmTaskBar_LocationChanged(object sender, EventArgs e)
		{
			// Moving the form vertically snaps it back to the bottom of the primary screen.
			// Horizontal moves are not corrected here.
			if (base.Top != Screen.PrimaryScreen.Bounds.Height - base.Height)
			{
				base.Top = Screen.PrimaryScreen.Bounds.Height - base.Height;
			}
		}

		/// <summary>
		/// Every five seconds, on the secure bar with SecuredOutOfTime set, the cover form is
		/// shown, and recreated first if it was disposed.
		/// </summary>
		private void timerCover_Tick(object sender, EventArgs e)
		{
			if (IsSecure && KioskApp.AppSettings.SecuredOutOfTime)
			{
				if (coverForm == null || coverForm.IsDisposed)
				{
					coverForm = new frmCover();
				}
				coverForm.Show();
			}
		}

		private void btnResetPrograms_Click(object sender, EventArgs e)
		{
			ResetPrograms();
		}

		private void btnShutdownOff_Click(object sender, EventArgs e)
		{
			KioskApp.IsShuttingDown = false;
		}

		private void btnShutdownOn_Click(object sender, EventArgs e)
		{
			KioskApp.IsShuttingDown = true;
		}

		public void LastKeyboardMouseEventBefore_X_Time()
		{
			// Opens at most one auto-logout form, owned by this bar. All of these must hold: a
			// user is logged in, the flag is clear, more than 60 seconds of TimeLeft remain, and
			// no live form exists.
			if (CurrentUserClass.IsUserLoggedIn && !isAutoLogoutOpened && CurrentUserClass.CurrentUser.TimeLeft > 60 && (autoLogoutForm == null || autoLogoutForm.IsDisposed))
			{
				autoLogoutForm = new frmAutoLogout();
				autoLogoutForm.Show(this);
				isAutoLogoutOpened = true;
			}
		}

		private void frmTaskBar_SizeChanged(object sender, EventArgs e)
		{
		}

		private void frmTaskBar_ClientSizeChanged(object sender, EventArgs e)
		{
		}

		private void frmTaskBar_Click(object sender, EventArgs e)
		{
			// A click on the bar resets its width to the working-area width, the same value
			// PositionOnScreen uses.
			base.Width = Screen.PrimaryScreen.WorkingArea.Width;
		}

		private void frmTaskBar_Shown(object sender, EventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// timerCountdown is set to 1000 ms but left disabled until ResetTimeOut enables it. The
		/// other three timers start enabled: timerDialogs at 50 ms, timerCover at 5000 ms and
		/// timerOtherWindows at its default interval. flowControls lays its controls out right to
		/// left. The form is borderless and TopMost, with KeyPreview on for frmTaskBar_KeyDown.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			flowControls = new FlowLayoutPanel();
			btnSwitchDesktop = new Button();
			btnLock = new Button();
			btnPrint = new Button();
			btnResetPrograms = new Button();
			btnExit = new Button();
			labelTimeLeft = new Label();
			labelCost = new Label();
			labelCredit = new Label();
			btnKeyboard = new Button();
			btnTest = new Button();
			btnShutdownOff = new Button();
			btnShutdownOn = new Button();
			lblClock = new Label();
			lblUserName = new Label();
			toolTip = new ToolTip(components);
			flowPrograms = new FlowLayoutPanel();
			btnOtherWindows = new Button();
			menuOtherWindows = new ContextMenuStrip(components);
			monitorWorker = new BackgroundWorker();
			timerCountdown = new System.Windows.Forms.Timer(components);
			timerOtherWindows = new System.Windows.Forms.Timer(components);
			timerDialogs = new System.Windows.Forms.Timer(components);
			timerCover = new System.Windows.Forms.Timer(components);
			flowControls.SuspendLayout();
			flowPrograms.SuspendLayout();
			SuspendLayout();
			flowControls.AutoSize = true;
			flowControls.BackColor = Color.FromArgb(1, 132, 140);
			flowControls.Controls.Add(btnSwitchDesktop);
			flowControls.Controls.Add(btnLock);
			flowControls.Controls.Add(btnPrint);
			flowControls.Controls.Add(btnResetPrograms);
			flowControls.Controls.Add(btnExit);
			flowControls.Controls.Add(labelTimeLeft);
			flowControls.Controls.Add(labelCost);
			flowControls.Controls.Add(labelCredit);
			flowControls.Controls.Add(btnKeyboard);
			flowControls.Controls.Add(btnTest);
			flowControls.Controls.Add(btnShutdownOff);
			flowControls.Controls.Add(btnShutdownOn);
			flowControls.Controls.Add(lblClock);
			flowControls.Controls.Add(lblUserName);
			flowControls.FlowDirection = FlowDirection.RightToLeft;
			flowControls.Location = new Point(0, 0);
			flowControls.Margin = new Padding(0);
			flowControls.Name = CryptoHelper.DecryptResourceString(57740);
			flowControls.RightToLeft = RightToLeft.Yes;
			flowControls.Size = new Size(614, 46);
			flowControls.TabIndex = 3;
			btnSwitchDesktop.BackgroundImage = Resources.GetBitmap09();
			btnSwitchDesktop.BackgroundImageLayout = ImageLayout.Zoom;
			btnSwitchDesktop.DialogResult = DialogResult.Cancel;
			btnSwitchDesktop.FlatAppearance.BorderSize = 0;
			btnSwitchDesktop.FlatStyle = FlatStyle.Flat;
			btnSwitchDesktop.Font = new Font(CryptoHelper.DecryptResourceString(3544), 15f, FontStyle.Bold, GraphicsUnit.Point, 177);
			btnSwitchDesktop.Location = new Point(3, 3);
			btnSwitchDesktop.Name = CryptoHelper.DecryptResourceString(40328);
			btnSwitchDesktop.Size = new Size(40, 40);
			btnSwitchDesktop.TabIndex = 3;
			toolTip.SetToolTip(btnSwitchDesktop, CryptoHelper.DecryptResourceString(43012));
			btnSwitchDesktop.UseVisualStyleBackColor = true;
			btnSwitchDesktop.Click += btnSwitchDesktop_Click;
			btnLock.BackgroundImage = Resources.GetBitmap04();
			btnLock.BackgroundImageLayout = ImageLayout.Stretch;
			btnLock.DialogResult = DialogResult.Cancel;
			btnLock.FlatAppearance.BorderSize = 0;
			btnLock.FlatStyle = FlatStyle.Flat;
			btnLock.Font = new Font(CryptoHelper.DecryptResourceString(3544), 15f, FontStyle.Bold, GraphicsUnit.Point, 177);
			btnLock.Location = new Point(46, 2);
			btnLock.Margin = new Padding(0, 2, 0, 0);
			btnLock.Name = CryptoHelper.DecryptResourceString(57782);
			btnLock.Size = new Size(40, 40);
			btnLock.TabIndex = 1;
			toolTip.SetToolTip(btnLock, CryptoHelper.DecryptResourceString(57800));
			btnLock.UseVisualStyleBackColor = true;
			btnLock.Click += btnLock_Click;
			btnPrint.BackgroundImage = Resources.GetBitmap03();
			btnPrint.BackgroundImageLayout = ImageLayout.Zoom;
			btnPrint.DialogResult = DialogResult.Cancel;
			btnPrint.FlatAppearance.BorderSize = 0;
			btnPrint.FlatStyle = FlatStyle.Flat;
			btnPrint.Font = new Font(CryptoHelper.DecryptResourceString(3544), 15f, FontStyle.Bold, GraphicsUnit.Point, 177);
			btnPrint.Location = new Point(89, 3);
			btnPrint.Name = CryptoHelper.DecryptResourceString(57814);
			btnPrint.Size = new Size(40, 40);
			btnPrint.TabIndex = 0;
			toolTip.SetToolTip(btnPrint, CryptoHelper.DecryptResourceString(57848));
			btnPrint.UseVisualStyleBackColor = true;
			btnPrint.Click += btnPrint_Click;
			btnResetPrograms.BackgroundImage = Resources.GetBitmap02();
			btnResetPrograms.BackgroundImageLayout = ImageLayout.Zoom;
			btnResetPrograms.DialogResult = DialogResult.Cancel;
			btnResetPrograms.FlatAppearance.BorderSize = 0;
			btnResetPrograms.FlatStyle = FlatStyle.Flat;
			btnResetPrograms.Font = new Font(CryptoHelper.DecryptResourceString(3544), 15f, FontStyle.Bold, GraphicsUnit.Point, 177);
			btnResetPrograms.Location = new Point(135, 3);
			btnResetPrograms.Name = CryptoHelper.DecryptResourceString(57864);
			btnResetPrograms.Size = new Size(40, 40);
			btnResetPrograms.TabIndex = 3;
			toolTip.SetToolTip(btnResetPrograms, CryptoHelper.DecryptResourceString(57898));
			btnResetPrograms.UseVisualStyleBackColor = true;
			btnResetPrograms.Click += btnResetPrograms_Click;
			btnExit.Location = new Point(181, 3);
			btnExit.Name = CryptoHelper.DecryptResourceString(57938);
			btnExit.Size = new Size(11, 40);
			btnExit.TabIndex = 1;
			btnExit.Text = CryptoHelper.DecryptResourceString(57964);
			btnExit.UseVisualStyleBackColor = true;
			btnExit.Visible = false;
			btnExit.Click += btnExit_Click;
			labelTimeLeft.AutoSize = true;
			labelTimeLeft.BackColor = Color.Transparent;
			labelTimeLeft.Font = new Font(CryptoHelper.DecryptResourceString(3544), 19f, FontStyle.Regular, GraphicsUnit.Point, 177);
			labelTimeLeft.Location = new Point(195, 8);
			labelTimeLeft.Margin = new Padding(0, 8, 0, 0);
			labelTimeLeft.Name = CryptoHelper.DecryptResourceString(57978);
			labelTimeLeft.Size = new Size(79, 31);
			labelTimeLeft.TabIndex = 2;
			labelTimeLeft.Text = CryptoHelper.DecryptResourceString(58004);
			labelTimeLeft.TextAlign = ContentAlignment.BottomCenter;
			labelCost.AutoSize = true;
			labelCost.BackColor = Color.Transparent;
			labelCost.Font = new Font(CryptoHelper.DecryptResourceString(3544), 19f, FontStyle.Regular, GraphicsUnit.Point, 177);
			labelCost.ForeColor = Color.FromArgb(192, 0, 0);
			labelCost.Location = new Point(274, 8);
			labelCost.Margin = new Padding(0, 8, 0, 0);
			labelCost.Name = CryptoHelper.DecryptResourceString(58018);
			labelCost.RightToLeft = RightToLeft.No;
			labelCost.Size = new Size(50, 31);
			labelCost.TabIndex = 5;
			labelCost.Text = CryptoHelper.DecryptResourceString(58040);
			labelCost.TextAlign = ContentAlignment.MiddleLeft;
			toolTip.SetToolTip(labelCost, CryptoHelper.DecryptResourceString(58050));
			labelCredit.AutoSize = true;
			labelCredit.BackColor = Color.Transparent;
			labelCredit.Font = new Font(CryptoHelper.DecryptResourceString(3544), 19f, FontStyle.Regular, GraphicsUnit.Point, 177);
			labelCredit.ForeColor = Color.LimeGreen;
			labelCredit.Location = new Point(324, 8);
			labelCredit.Margin = new Padding(0, 8, 0, 0);
			labelCredit.Name = CryptoHelper.DecryptResourceString(30948);
			labelCredit.Size = new Size(50, 31);
			labelCredit.TabIndex = 7;
			labelCredit.Text = CryptoHelper.DecryptResourceString(58040);
			labelCredit.TextAlign = ContentAlignment.BottomCenter;
			toolTip.SetToolTip(labelCredit, CryptoHelper.DecryptResourceString(16672));
			btnKeyboard.BackgroundImage = Resources.GetBitmap08();
			btnKeyboard.BackgroundImageLayout = ImageLayout.Zoom;
			btnKeyboard.Location = new Point(376, 2);
			btnKeyboard.Margin = new Padding(2);
			btnKeyboard.Name = CryptoHelper.DecryptResourceString(58062);
			btnKeyboard.Size = new Size(34, 32);
			btnKeyboard.TabIndex = 6;
			toolTip.SetToolTip(btnKeyboard, CryptoHelper.DecryptResourceString(43312));
			btnKeyboard.UseVisualStyleBackColor = true;
			btnKeyboard.Click += btnKeyboard_Click;
			btnTest.Location = new Point(414, 2);
			btnTest.Margin = new Padding(2);
			btnTest.Name = CryptoHelper.DecryptResourceString(3894);
			btnTest.Size = new Size(10, 40);
			btnTest.TabIndex = 8;
			btnTest.Text = CryptoHelper.DecryptResourceString(3894);
			btnTest.UseVisualStyleBackColor = true;
			btnTest.Visible = false;
			btnTest.Click += btnTest_Click;
			btnShutdownOff.Location = new Point(429, 3);
			btnShutdownOff.Name = CryptoHelper.DecryptResourceString(58084);
			btnShutdownOff.Size = new Size(22, 31);
			btnShutdownOff.TabIndex = 9;
			btnShutdownOff.Text = CryptoHelper.DecryptResourceString(3538);
			btnShutdownOff.UseVisualStyleBackColor = true;
			btnShutdownOff.Visible = false;
			btnShutdownOff.Click += btnShutdownOff_Click;
			btnShutdownOn.Location = new Point(457, 3);
			btnShutdownOn.Name = CryptoHelper.DecryptResourceString(5070);
			btnShutdownOn.Size = new Size(22, 31);
			btnShutdownOn.TabIndex = 9;
			btnShutdownOn.Text = CryptoHelper.DecryptResourceString(3182);
			btnShutdownOn.UseVisualStyleBackColor = true;
			btnShutdownOn.Visible = false;
			btnShutdownOn.Click += btnShutdownOn_Click;
			lblClock.AutoSize = true;
			lblClock.BackColor = Color.Transparent;
			lblClock.Font = new Font(CryptoHelper.DecryptResourceString(3544), 19f, FontStyle.Regular, GraphicsUnit.Point, 177);
			lblClock.ForeColor = Color.Blue;
			lblClock.Location = new Point(482, 8);
			lblClock.Margin = new Padding(0, 8, 0, 0);
			lblClock.Name = CryptoHelper.DecryptResourceString(43262);
			lblClock.Size = new Size(79, 31);
			lblClock.TabIndex = 10;
			lblClock.Text = CryptoHelper.DecryptResourceString(58110);
			lblClock.TextAlign = ContentAlignment.BottomCenter;
			toolTip.SetToolTip(lblClock, CryptoHelper.DecryptResourceString(58124));
			lblUserName.AutoSize = true;
			lblUserName.BackColor = Color.Transparent;
			lblUserName.Font = new Font(CryptoHelper.DecryptResourceString(3544), 19f, FontStyle.Regular, GraphicsUnit.Point, 177);
			lblUserName.ForeColor = Color.Blue;
			lblUserName.Location = new Point(561, 8);
			lblUserName.Margin = new Padding(0, 8, 0, 0);
			lblUserName.Name = CryptoHelper.DecryptResourceString(32148);
			lblUserName.Size = new Size(53, 31);
			lblUserName.TabIndex = 11;
			lblUserName.Text = CryptoHelper.DecryptResourceString(21180);
			lblUserName.TextAlign = ContentAlignment.BottomCenter;
			flowPrograms.AutoSize = true;
			flowPrograms.BackColor = Color.FromArgb(1, 112, 140);
			flowPrograms.Controls.Add(btnOtherWindows);
			flowPrograms.Location = new Point(680, 0);
			flowPrograms.Margin = new Padding(0);
			flowPrograms.Name = CryptoHelper.DecryptResourceString(58136);
			flowPrograms.RightToLeft = RightToLeft.Yes;
			flowPrograms.Size = new Size(104, 46);
			flowPrograms.TabIndex = 7;
			btnOtherWindows.ContextMenuStrip = menuOtherWindows;
			btnOtherWindows.FlatStyle = FlatStyle.Flat;
			btnOtherWindows.Location = new Point(59, 2);
			btnOtherWindows.Margin = new Padding(2);
			btnOtherWindows.Name = CryptoHelper.DecryptResourceString(58186);
			btnOtherWindows.Size = new Size(43, 41);
			btnOtherWindows.TabIndex = 0;
			btnOtherWindows.UseVisualStyleBackColor = true;
			btnOtherWindows.Visible = false;
			btnOtherWindows.Click += btnOtherWindows_Click;
			menuOtherWindows.Name = CryptoHelper.DecryptResourceString(58218);
			menuOtherWindows.Size = new Size(61, 4);
			monitorWorker.DoWork += monitorWorker_DoWork;
			timerCountdown.Interval = 1000;
			timerCountdown.Tick += timerCountdown_Tick;
			timerOtherWindows.Enabled = true;
			timerOtherWindows.Tick += timerOtherWindows_Tick;
			timerDialogs.Enabled = true;
			timerDialogs.Interval = 50;
			timerDialogs.Tick += timerDialogs_Tick;
			timerCover.Enabled = true;
			timerCover.Interval = 5000;
			timerCover.Tick += timerCover_Tick;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = Color.FromArgb(1, 112, 140);
			base.ClientSize = new Size(784, 46);
			base.Controls.Add(flowPrograms);
			base.Controls.Add(flowControls);
			base.FormBorderStyle = FormBorderStyle.None;
			base.KeyPreview = true;
			base.Name = CryptoHelper.DecryptResourceString(58262);
			base.ShowIcon = false;
			base.StartPosition = FormStartPosition.Manual;
			Text = CryptoHelper.DecryptResourceString(58262);
			base.TopMost = true;
			base.FormClosing += frmTaskBar_FormClosing;
			base.Load += frmTaskBar_Load;
			base.Shown += frmTaskBar_Shown;
			ClientSizeChanged += frmTaskBar_ClientSizeChanged;
			LocationChanged += frmTaskBar_LocationChanged;
			SizeChanged += frmTaskBar_SizeChanged;
			base.Click += frmTaskBar_Click;
			base.KeyDown += frmTaskBar_KeyDown;
			flowControls.ResumeLayout(false);
			flowControls.PerformLayout();
			flowPrograms.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
