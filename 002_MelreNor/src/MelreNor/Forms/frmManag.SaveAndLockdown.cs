/*
 * Lets a manager save kiosk settings and lock down or release the Windows machine. Save copies
 * every control into the shared KioskApp.AppSettings, but only after the manager password check
 * passes. Many small event handlers set the IsChanged and isModified flags, and isModified adds
 * extra text to the save message. The lockdown methods write registry values under
 * HKEY_LOCAL_MACHINE, or under the current user's SID in HKEY_USERS. Every key path, value name
 * and message comes from CryptoHelper.DecryptResourceString by numeric ID. Most lockdown methods
 * refuse to run without administrator rights.
 */
using System;
using System.Management;
using System.Threading;
using System.Windows.Forms;
using MelreNor.UserControls;
using Microsoft.Win32;
using KioskStartup;
using Licensing.Crypto;
using Logging;
using WindowsSessionControl;

namespace MelreNor.Forms;

public partial class frmManag : Form
{
	/// <summary>
	/// A failed password check returns before any setting is touched. After that, settings are
	/// overwritten field by field, so a later exception leaves the earlier assignments in place.
	/// </summary>
	private void SaveButtonClick(object sender, EventArgs e)
	{
		if (!ValidateManagerPassword()) return;
		KioskApp.AppSettings.EmailAddress = emailBox.Text;
		KioskApp.AppSettings.ImageForCover = imageForCoverBox.Text;
		KioskApp.AppSettings.ManagerPassword = managerPasswordBox.Text;
		// The box holds minutes and the setting holds seconds, so a value of 5 is stored as 300.
		KioskApp.AppSettings.SecondsToAutoLogout = (int)autoLogoutBox.Value * 60;
		KioskApp.AppSettings.FreeUserCode = freeUserCodeBox.Text;
		KioskApp.AppSettings.FreeUserPassword = freeUserPasswordBox.Text;
		// When the timeout box is unchecked, a timeout of 0 (no limit) is stored instead of the
		// numeric value.
		KioskApp.AppSettings.TimeOut = (autoLogoutCheck.Checked) ? (int)timeOutBox.Value : 0;
		KioskApp.AppSettings.AlwaysPaidMode = alwaysPaidModeCheck.Checked;
		KioskApp.AppSettings.ResetOnLock = resetOnLockCheck.Checked;
		KioskApp.AppSettings.EnablePrint = enablePrintCheck.Checked;
		KioskApp.AppSettings.RunOsk = runOskCheck.Checked;		
		KioskApp.AppSettings.ShutDownComputerInShabet = shutDownComputerRadio.Checked;
		KioskApp.AppSettings.ShutDownScreenInShabet = shutDownScreenRadio.Checked;
		KioskApp.AppSettings.HibernateInShabet = hibernateRadio.Checked;
		KioskApp.AppSettings.SuspendInShabet = suspendRadio.Checked;
		KioskApp.AppSettings.MosadCode = mosadCodeBox.Text;
		KioskApp.AppSettings.PageCost = (int)pageCostBox.Value;
		KioskApp.AppSettings.SaferServerUrl = saferServerUrlBox.Text;
		KioskApp.AppSettings.LocalServerAddress = serverAddressBox.Text;
		// If the port text does not parse, for example "abc", the previously stored port is kept
		// rather than reset.
		if (int.TryParse(serverPortBox.Text, out int port)) KioskApp.AppSettings.LocalServerPort = port;
		// Each printer list is cleared before it is refilled, so the stored list ends up holding
		// exactly the items checked now; an unchecked printer drops out.
		KioskApp.AppSettings.AllowedPrinters.Clear();

		foreach (var item in allowedPrintersList.CheckedItems)
		{
			KioskApp.AppSettings.AllowedPrinters.Add(item.ToString());
		}

		KioskApp.AppSettings.RealPrinters.Clear();
		foreach (var item in printerSelectList.CheckedItems)
		{
			KioskApp.AppSettings.RealPrinters.Add(item.ToString());
		}

		KioskApp.AppSettings.HiddenPrinters.Clear();
		foreach (var item in hiddenPrintersList.CheckedItems)
		{
			KioskApp.AppSettings.HiddenPrinters.Add(item.ToString());
		}
		KioskApp.AppSettings.CoverTimes.Clear();
		// Every control in this panel is cast to the FromToTime control, so the panel must hold
		// only those controls or the cast throws. Each range is copied into a new settings object
		// rather than stored as the control itself.
		foreach (UserControls.FromToTime item in coverTimesPanel.Controls)
		{
			// The new range takes its start from the control's From and its end from the control's
			// EndTime.
			KioskApp.AppSettings.CoverTimes.Add(new FromToTime() { From = item.From, To = item.EndTime});
		}
		KioskApp.AppSettings.PaidUsageTimes.Clear();
		foreach (UserControls.FromToTime item in closingTimesPanel.Controls)
		{
			KioskApp.AppSettings.PaidUsageTimes.Add(new FromToTime() { From = item.From, To = item.EndTime });
		}
		// If none of these radios is checked, CurrentPrinterType keeps its previous value;
		// otherwise the last checked one in this order wins.
		if (builtInPrinterRadio.Checked)
			KioskApp.AppSettings.CurrentPrinterType = PrinterType.UseBuiltInPrinters;
		if (postScriptPrinterRadio.Checked)
			KioskApp.AppSettings.CurrentPrinterType = PrinterType.UsePostScriptPrinter;
		if (virtualPrinterRadio.Checked)
			KioskApp.AppSettings.CurrentPrinterType = PrinterType.UseVirtualPrinter;
		if (printerMonitorRadio.Checked)
			KioskApp.AppSettings.CurrentPrinterType = PrinterType.UsePrinterMonitor;
		KioskApp.AppSettings.RealPrinterName = defaultPrinterComboBox.Text;
		KioskApp.AppSettings.VirtualPrinterName = secondaryPrinterComboBox.Text;
		KioskApp.AppSettings.UseLPR = useLprCheck.Checked;
		KioskApp.AppSettings.UseLocalServerLoginMethode = localServerLoginCheck.Checked;
		KioskApp.AppSettings.UseNedarimLoginMethode = nedarimLoginCheck.Checked;
		KioskApp.AppSettings.ShowClock = showClockCheck.Checked;
		KioskApp.AppSettings.ShowUserName = showUserNameCheck.Checked;
		KioskApp.AppSettings.BlockOtzar = blockOtzarCheck.Checked;
		KioskApp.AppSettings.UseNewPrintMethod = newPrintMethodCheck.Checked;
		try
		{
			KioskApp.EnsureDataFolder();
			// The second part of the message appears only when isModified was set by
			// SettingChangedHandler or ProgramItemChecked during this session.
			MessageBox.Show(CryptoHelper.DecryptResourceString(43962) + (isModified ? CryptoHelper.DecryptResourceString(44010) : ""));
		}
		catch (Exception error)
		{
			MessageBox.Show(this, CryptoHelper.DecryptResourceString(44100));
			FileLogger.LogException(CryptoHelper.DecryptResourceString(26438), error);
		}
		// Close runs after both the success path and the catch, so the form closes either way.
		Close();
	}

	/// <summary>
	/// The password shows only while the mouse button is held, because the mouse-up handler masks
	/// it again.
	/// </summary>
	private void ShowPasswordMouseDown(object sender, MouseEventArgs e)
	{
		managerPasswordBox.UseSystemPasswordChar = false;
	}

	private void HidePasswordMouseUp(object sender, MouseEventArgs e)
	{
		managerPasswordBox.UseSystemPasswordChar = true;
	}

	/// <summary>
	/// Only this handler and ProgramItemChecked set isModified; the MarkDirty handlers below set
	/// IsChanged alone.
	/// </summary>
	private void SettingChangedHandler(object sender, EventArgs e)
	{
		IsChanged = true;
		isModified = true;
	}

	private void ToggleAutoLogoutControls(object sender, EventArgs e)
	{
		// The chained assignment enables or disables the label and the timeout box together,
		// following the checkbox.
		minutesLabel.Enabled = timeOutBox.Enabled = autoLogoutCheck.Checked;
		IsChanged = true;
	}

	private void NoOpPanelHandler(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// Each list item's Tag must hold a ProgramItem; any other Tag makes the as cast yield null and
	/// the assignment throw.
	/// </summary>
	private void ProgramItemChecked(object sender, ItemCheckedEventArgs e)
	{
		(e.Item.Tag as ProgramItem).Enable = e.Item.Checked;
		isModified = true;
		IsChanged = true;
	}

	private void MarkDirtyAfterEdit(object sender, EventArgs e)
	{
		IsChanged = true;
	}

	private void MarkDirtyAfterSelect(object sender, EventArgs e)
	{
		IsChanged = true;
	}

	private void MarkDirtyAfterCheck(object sender, EventArgs e)
	{
		IsChanged = true;
	}

	private void MarkDirtyAfterRowState(object sender, EventArgs e)
	{
		IsChanged = true;
	}

	private void MarkDirtyAfterChange(object sender, EventArgs e)
	{
		IsChanged = true;
	}

	private void MarkDirtyAfterGridRowState(object sender, DataGridViewRowStateChangedEventArgs e)
	{
		IsChanged = true;
	}

	private void CancelButtonClick(object sender, EventArgs e)
	{
		Close();
	}

	private void ShowSearchDialogInBackground(object sender, EventArgs e)
	{
		// As a background thread it does not keep the process alive at exit; the form itself is
		// passed as the sender.
		new Thread(() => ShowSearchDialog(this, EventArgs.Empty)) { IsBackground = true }.Start();
	}

	private void NoOpFormLoadHandler(object sender, EventArgs e)
	{
	}

	private void NoOpTabPageHandler(object sender, EventArgs e)
	{
	}

	private void NoOpGroupHandler(object sender, EventArgs e)
	{
	}

	private void TogglePrintControls(object sender, EventArgs e)
	{
		printGroup.Enabled = enablePrintCheck.Checked;
		IsChanged = true;
	}

	private void MarkDirtyAfterToggle(object sender, EventArgs e)
	{
		IsChanged = true;
	}

	private void MarkDirtyAfterInput(object sender, EventArgs e)
	{
		IsChanged = true;
	}

	private void MarkDirtyAfterSelection(object sender, EventArgs e)
	{
		IsChanged = true;
	}

	private void MarkDirtyAfterCommit(object sender, EventArgs e)
	{
		IsChanged = true;
	}

	/// <summary>
	/// Each checked power radio gets its own Yes/No prompt. SetSuspendState is called with force
	/// and disableWakeEvent both true.
	/// </summary>
	private void ConfirmPowerActions(object sender, EventArgs e)
	{
		if (suspendRadio.Checked)
		{
			if (MessageBox.Show(CryptoHelper.DecryptResourceString(44158), "", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				Application.SetSuspendState(PowerState.Suspend, true, true);
			}
		}
		if (hibernateRadio.Checked)
		{
			if (MessageBox.Show(CryptoHelper.DecryptResourceString(44392), "", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				Application.SetSuspendState(PowerState.Hibernate, true, true);
			}
		}
		if (shutDownScreenRadio.Checked)
		{
			if (MessageBox.Show(CryptoHelper.DecryptResourceString(44630), "", MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				// The screen is hidden at once, and a background thread runs DelayThenShowScreen
				// to bring it back.
				Services.DataRefresher.HideScreen();
				new Thread(() => DelayThenShowScreen(this, EventArgs.Empty)) { IsBackground = true }.Start();
			}
		}
	}

	private void EnableUserRestrictionsClick(object sender, EventArgs e)
	{
		SetUserRestrictions(true);
	}

	private void DisableUserRestrictionsClick(object sender, EventArgs e)
	{
		SetUserRestrictions(false);
	}

	private void EnableStartupEntryClick(object sender, EventArgs e)
	{
		SetStartupEntry(true);
	}

	private void DisableStartupEntryClick(object sender, EventArgs e)
	{
		SetStartupEntry(false);
	}

	private void DisableLocalPolicyClick(object sender, EventArgs e)
	{
		SetLocalMachinePolicy(false);
	}

	private void EnableLocalPolicyClick(object sender, EventArgs e)
	{
		SetLocalMachinePolicy(true);
	}

	/// <summary>
	/// This key uses the reverse convention from the user restrictions: blocking writes 0 and
	/// releasing writes 1.
	/// </summary>
	private void SetLocalMachinePolicy(bool isBlock)
	{
		if (!IsRunningAsAdministrator())
		{
			MessageBox.Show(CryptoHelper.DecryptResourceString(44792));
		}
		else
		{
			try
			{
				using RegistryKey Registrykey = Registry.LocalMachine.CreateSubKey(CryptoHelper.DecryptResourceString(44826));
				Registrykey.SetValue(CryptoHelper.DecryptResourceString(44944), isBlock ? 0 : 1);
				// The buttons are swapped only after the write succeeds, so only the opposite
				// action stays available.
				btnEnableCTRL_ALT_DEL.Enabled = !isBlock;
				btnDisableCTRL_ALT_DEL.Enabled = isBlock;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
				MessageBox.Show(CryptoHelper.DecryptResourceString(44988));
			}
			// This block runs even if the first one failed. It writes the same fixed string
			// whatever isBlock is.
			try
			{
				using RegistryKey Registrykey = Registry.LocalMachine.CreateSubKey(CryptoHelper.DecryptResourceString(45024));
				Registrykey.SetValue(CryptoHelper.DecryptResourceString(45198), CryptoHelper.DecryptResourceString(45218));
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message + CryptoHelper.DecryptResourceString(45244));
			}
		}
	}

	private void SetUserRestrictions(bool isBlock)
	{
		if (!IsRunningAsAdministrator())
		{
			MessageBox.Show(CryptoHelper.DecryptResourceString(45288));
		}
		else
		{
			try
			{
				// The account name is resolved to a SID because HKEY_USERS is keyed by SID. The
				// result is stored in UserKey, which SetMachineRestrictions later reuses.
				UserKey = SessionController.AccountNameToSid(currentUserName);

				// CreateSubKey creates the path if it is missing. Int values are stored as DWORDs,
				// 1 to block and 0 to release, two per subkey.
				RegistryKey Registrykey = Registry.Users.CreateSubKey(UserKey + CryptoHelper.DecryptResourceString(45324));
				Registrykey.SetValue(CryptoHelper.DecryptResourceString(45448), isBlock ? 1 : 0);
				Registrykey.SetValue(CryptoHelper.DecryptResourceString(45468), isBlock ? 1 : 0);
				Registrykey.Close();

				Registrykey = Registry.Users.CreateSubKey(UserKey + CryptoHelper.DecryptResourceString(45486));
				Registrykey.SetValue(CryptoHelper.DecryptResourceString(45606), isBlock ? 1 : 0);
				Registrykey.SetValue(CryptoHelper.DecryptResourceString(45654), isBlock ? 1 : 0);
				Registrykey.Close();

				// Any exception skips this swap, so the buttons keep their state when a write
				// fails.
				btnEnableUserRestrictions.Enabled = !isBlock;
				btnDisableUserRestrictions.Enabled = isBlock;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
	}

	/// <summary>
	/// Compares the cast version number against 4: at or above it, values go under
	/// HKEY_LOCAL_MACHINE; below it, they go under HKEY_USERS.
	/// </summary>
	private void SetMachineRestrictions(bool isBlock)
	{
		if (!IsRunningAsAdministrator())
		{
			MessageBox.Show(CryptoHelper.DecryptResourceString(45288));
		}
		else
		{
			try
			{
				MessageBox.Show(OsInfoHost.OsVersionProvider.GetWindowsVersion().ToString());
				if ((int)OsInfoHost.OsVersionProvider.GetWindowsVersion() >= 4)
				{
					MessageBox.Show(CryptoHelper.DecryptResourceString(45700));
					RegistryKey Registrykey = Registry.LocalMachine.CreateSubKey(CryptoHelper.DecryptResourceString(45722));
					Registrykey.SetValue(CryptoHelper.DecryptResourceString(45448), isBlock ? 1 : 0);
					Registrykey.SetValue(CryptoHelper.DecryptResourceString(45468), isBlock ? 1 : 0);
					Registrykey.Close();

					Registrykey = Registry.LocalMachine.CreateSubKey(CryptoHelper.DecryptResourceString(836));
					Registrykey.SetValue(CryptoHelper.DecryptResourceString(45606), isBlock ? 1 : 0);
					Registrykey.SetValue(CryptoHelper.DecryptResourceString(45654), isBlock ? 1 : 0);
					Registrykey.SetValue(CryptoHelper.DecryptResourceString(954), isBlock ? 1 : 0);
					Registrykey.Close();

					btnEnableMachineRestrictions.Enabled = !isBlock;
					btnDisableMachineRestrictions.Enabled = isBlock;
				}
				else
				{
					// This branch needs UserKey to be set already by an earlier
					// SetUserRestrictions or SetStartupEntry call.
					RegistryKey Registrykey = Registry.Users.CreateSubKey(UserKey + CryptoHelper.DecryptResourceString(45324));
					Registrykey.SetValue(CryptoHelper.DecryptResourceString(45448), isBlock ? 1 : 0);
					Registrykey.SetValue(CryptoHelper.DecryptResourceString(45468), isBlock ? 1 : 0);
					Registrykey.Close();

					Registrykey = Registry.Users.CreateSubKey(UserKey + CryptoHelper.DecryptResourceString(45486));
					Registrykey.SetValue(CryptoHelper.DecryptResourceString(45606), isBlock ? 1 : 0);
					Registrykey.SetValue(CryptoHelper.DecryptResourceString(45654), isBlock ? 1 : 0);
					// Both branches write the same three values per second subkey, one more than
					// SetUserRestrictions writes.
					Registrykey.SetValue(CryptoHelper.DecryptResourceString(954), isBlock ? 1 : 0);
					Registrykey.Close();

					btnEnableMachineRestrictions.Enabled = !isBlock;
					btnDisableMachineRestrictions.Enabled = isBlock;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
	}

	private void SetStartupEntry(bool enable)
	{
		// Inside this block enable is always false, so only the delete branch below runs.
		if (!enable)
		{
			try
			{
				// OpenSubKey returns null when the key does not exist. The next registry call then
				// throws, and the catch below reports it.
				UserKey = SessionController.AccountNameToSid(currentUserName);

				using RegistryKey Registrykey =
					Registry.Users.OpenSubKey(UserKey + CryptoHelper.DecryptResourceString(45844)
					, true);
				// DeleteValue is given false, so a value that is already absent is not an error.
				if (enable)
					Registrykey.SetValue(CryptoHelper.DecryptResourceString(45940), Application.ExecutablePath + CryptoHelper.DecryptResourceString(45966));
				else
					Registrykey.DeleteValue(CryptoHelper.DecryptResourceString(45940), false);
				btnDisableStartUpProgram.Enabled = !enable;
				btnEnableStartUpProgram.Enabled = enable;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
				MessageBox.Show(CryptoHelper.DecryptResourceString(45980));
			}
		}
		// Runs whether or not the block above ran or succeeded, and without an administrator check
		// of its own.
		SetShellOverride(enable);
	}

	/// <summary>
	/// Writes one value under an HKEY_LOCAL_MACHINE key: when enabled, a string built as prefix +
	/// ExecutablePath + suffix; otherwise a fixed string. It returns true from both the success and
	/// the catch path.
	/// </summary>
	private bool SetShellOverride(bool enable)
	{
		try
		{
			using RegistryKey Registrykey = Registry.LocalMachine.OpenSubKey(CryptoHelper.DecryptResourceString(46018), true);
			if (enable)
				Registrykey.SetValue(CryptoHelper.DecryptResourceString(46128), CryptoHelper.DecryptResourceString(46142) + Application.ExecutablePath + CryptoHelper.DecryptResourceString(46178));
			else
				Registrykey.SetValue(CryptoHelper.DecryptResourceString(46128), CryptoHelper.DecryptResourceString(998));
			return true;
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message);
			MessageBox.Show(CryptoHelper.DecryptResourceString(45980));
			return true;
		}
	}

	/// <summary>
	/// Writes two values under the same key SetShellOverride uses; the second holds currentUserName
	/// when enabled and an empty string when disabled.
	/// </summary>
	private void SetWinlogonShell(bool enable)
	{
		if (!IsRunningAsAdministrator())
		{
			MessageBox.Show(CryptoHelper.DecryptResourceString(44792));
		}
		else
		{

			try
			{
				RegistryKey Registrykey = Registry.LocalMachine.OpenSubKey(CryptoHelper.DecryptResourceString(46018), true);
				Registrykey.SetValue(CryptoHelper.DecryptResourceString(46194), enable ? CryptoHelper.DecryptResourceString(830) : CryptoHelper.DecryptResourceString(986));
				Registrykey.SetValue(CryptoHelper.DecryptResourceString(46226), enable ? currentUserName : "");
				// The two radio buttons swap their enabled state only after both writes succeed.
				rdbOtherShell.Enabled = !enable;
				rdbMyShell.Enabled = enable;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}
	}
}
