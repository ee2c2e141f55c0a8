/*
 * Backs the printer, drive, time-range, firewall and diagnostic controls of the management form.
 * Most handlers only set the shared IsChanged flag, while printer edits also write straight into
 * KioskApp.AppSettings.Printers. The drive handlers write or delete a talrerix.register marker
 * file in the root of the chosen drive, which must first be picked from the list that
 * LoadDriveList fills. The firewall and printer-service steps need the process to be elevated,
 * which RestartAsAdministrator arranges by relaunching the executable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using NetFwTypeLib;
using System.Printing;
using System.Security.Principal;
using System.Diagnostics;
using MelreNor.UserControls;
using KioskStartup;

namespace MelreNor.Forms
{
    public partial class frmManag : Form
    {
        /// <summary>
        /// Reports whether the current Windows token holds the built-in Administrators role; any
        /// exception while reading the identity counts as not elevated.
        /// </summary>
        private bool IsRunningAsAdministrator()
        {
            try
            {
                WindowsIdentity identity = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(identity);
                // Under UAC this is true only for an elevated token, so an administrator account
                // running unelevated still gets false.
                return principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Relaunches the same executable through the "runas" verb, which raises the elevation
        /// prompt, and passes the user name followed by "/admin" as its argument string; when
        /// already elevated it does nothing.
        /// </summary>
        private void RestartAsAdministrator(object sender, EventArgs e)
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            if (!principal.IsInRole(WindowsBuiltInRole.Administrator))
            {
                ProcessStartInfo info = new ProcessStartInfo(Application.ExecutablePath, Environment.UserName + "/admin");
                info.Verb = "runas";
                Process.Start(info);
                // The current instance exits right after starting the new one, so two copies of
                // the form are not left open.
                Application.Exit();
                return;
            }
        }
        private void EnableMyShellClick(object sender, EventArgs e)
        {
            // Both shell buttons pass a flag to SetWinlogonShell, true to enable and false to
            // disable.
            SetWinlogonShell(true);
        }

        private void DisableMyShellClick(object sender, EventArgs e)
        {
            SetWinlogonShell(false);
        }

        private void TogglePasswordMask(object sender, EventArgs e)
        {
            // The password shows as plain text while enableFreeUserCheck is ticked and is masked
            // when it is cleared.
            freeUserPasswordBox.UseSystemPasswordChar = !enableFreeUserCheck.Checked;
        }

        private void MarkChangedOnDriveEdit(object sender, EventArgs e)
        {
            // Like the other MarkChangedOn handlers, this only raises IsChanged and saves nothing
            // itself.
            IsChanged = true;
        }

        private void MarkChangedOnTextEdit(object sender, EventArgs e)
        {
            IsChanged = true;
        }

        private void MarkChangedOnPathEdit(object sender, EventArgs e)
        {
            IsChanged = true;
        }

        private void IgnoreEvent(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Refills driveComboBox with the root names of ready drives, such as "E:\", leaving out
        /// CD-ROM and network drives.
        /// </summary>
        private void LoadDriveList(object sender, EventArgs e)
        {
            driveComboBox.Items.Clear();
            DriveInfo[] drives = DriveInfo.GetDrives();

            foreach (DriveInfo drive in drives)
            {
                if (drive.IsReady &&
                    (drive.DriveType != DriveType.CDRom) &&
                    (drive.DriveType != DriveType.Network))
                {
                    driveComboBox.Items.Add(drive.Name);
                }
            }
        }

        /// <summary>
        /// Writes an empty talrerix.register file into the root of the selected drive, but only
        /// when that root holds no files.
        /// </summary>
        private void CreateLockFileOnDrive(object sender, EventArgs e)
        {
            // With nothing selected, a message is shown and no drive is touched.
            if (driveComboBox.SelectedItem == null)
            {
                MessageBox.Show("لطفا یک درایو را انتخاب کنید");
                return;
            }
            // Drives are enumerated again under the same filter as LoadDriveList, and the
            // selection is matched by name; if the chosen drive is no longer ready, the loop ends
            // without a message.
            DriveInfo[] drives = DriveInfo.GetDrives();
            foreach (DriveInfo drive in drives)
            {
                if (drive.IsReady &&
                    (drive.DriveType != DriveType.CDRom) &&
                    (drive.DriveType != DriveType.Network))
                {
                    if (drive.Name == driveComboBox.SelectedItem.ToString())
                    {
                        // GetFiles counts only files, so a root that holds folders but no files
                        // still counts as empty and gets the marker.
                        try
                        {
                            // DriveInfo.Name keeps its trailing separator, so "E:\" +
                            // "talrerix.register" gives "E:\talrerix.register".
                            if (drive.RootDirectory.GetFiles("*.*").Length == 0)
                            {
                                // Both the written and the refused outcome end with break, which
                                // leaves the drive loop after the first match.
                                File.WriteAllText(drive.Name +"talrerix.register" , "");
                                MessageBox.Show("فایل با موفقیت در ' "+ drive.Name + "talrerix.register' نوشته شد." +
                                    "\n" +
                                    "حالا می توانید کار را با وارد کردن نام کاربر و گذرواژه و انتخاب محل دستگاه یوزری ادامه دهید");
                                break;
                            }
                            else 
                            {
                                // Any existing file in the root blocks the write, and the message
                                // asks the user to format the device and try again.
                                MessageBox.Show("درصورتی که این محل قبلا نیز در همین سیستم ثبت شده است، میتوانید با فرمت کردن این دستگاه یوزری و نوشتن مجدد این فایل مجددا ثبت نام کنید" +
                                    "\n" + "در غیر این صورت ابتدا فرمت کنید و بعد این کار را تکرار کنید"
                                    );
                                break;
                            }
                        }
                        catch (UnauthorizedAccessException unAuthTex)
                        {
                            // Access denial is reported on its own in a right-to-left error box,
                            // and any other exception shows only its message.
                            MessageBox.Show("™بخش " + drive.Name + "توسط سیستم برای ارتباط با تبلیغات تورانی مجاز شناخته نشد\n" + unAuthTex.Message, "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("خطای نامشخص:" + ex.Message);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the marker from the selected drive and follows the same selection and matching
        /// steps as CreateLockFileOnDrive.
        /// </summary>
        private void DeleteLockFileOnDrive(object sender, EventArgs e)
        {
            if (driveComboBox.SelectedItem == null)
            {
                MessageBox.Show("لطفا یک درایو را انتخاب کنید");
                return;
            }
            DriveInfo[] drives = DriveInfo.GetDrives();
            foreach (DriveInfo drive in drives)
            {
                if (drive.IsReady &&
                    (drive.DriveType != DriveType.CDRom) &&
                    (drive.DriveType != DriveType.Network))
                {
                    if (drive.Name == driveComboBox.SelectedItem.ToString())
                    {
                        try
                        {
                            // An empty root is taken to mean the drive was never registered, so
                            // nothing is deleted.
                            if (drive.RootDirectory.GetFiles("*.*").Length == 0)
                            {
                                MessageBox.Show("در دستگاه انتخاب شده محل ثبت توسط تبلیغات تورانی یافت نشد");
                                break;
                            }
                            else
                            {
                                // File.Delete raises no error when the named file is missing, so
                                // the success message appears whenever the root holds any file,
                                // whether or not that file is the marker.
                                File.Delete(drive.Name + "talrerix.register");
                                MessageBox.Show("محل در دستگاه انتخاب شده پاک شد");
                            }
                        }
                        catch (UnauthorizedAccessException unAuthTex)
                        {
                            MessageBox.Show("™بخش " + drive.Name + "برای ارتباط با تبلیغات تورانی مجاز شناخته نشد\n" + unAuthTex.Message, "خطا", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("خطای نامشخص:" + ex.Message);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Clears all five printer controls and fills them again from the queues the local print
        /// server reports, so calling it twice leaves no duplicate entries.
        /// </summary>
        void LoadValues()
        {
            allowedPrintersList.Items.Clear();
            hiddenPrintersList.Items.Clear();
            printerSelectList.Items.Clear();
            defaultPrinterComboBox.Items.Clear();
            secondaryPrinterComboBox.Items.Clear();

            using PrintServer printServer = new PrintServer();
            using PrintQueueCollection printQueues = printServer.GetPrintQueues();

            // Each queue name goes into all three checked lists and both combo boxes, and each
            // list's tick comes from its own settings collection.
            foreach (PrintQueue printer in printQueues)
            {
                allowedPrintersList.Items.Add(printer.Name, KioskApp.AppSettings.AllowedPrinters.Contains(printer.Name));
                hiddenPrintersList.Items.Add(printer.Name, KioskApp.AppSettings.HiddenPrinters.Contains(printer.Name));
                printerSelectList.Items.Add(printer.Name, KioskApp.AppSettings.RealPrinters.Contains(printer.Name));
                defaultPrinterComboBox.Items.Add(printer.Name);
                secondaryPrinterComboBox.Items.Add(printer.Name);
            }
            // Saved RealPrinters entries that no installed queue matches are still added with a
            // tick, so they stay visible and selectable after the printer is removed.
            foreach (string s in KioskApp.AppSettings.RealPrinters)
                if (!printerSelectList.Items.Contains(s))
                    printerSelectList.Items.Add(s, true);

        }
        private void ReloadPrinterLists(object sender, EventArgs e)
        {
            LoadValues();
        }

        private void HandlePrinterSelectionIdle(object sender, EventArgs e)
        {

        }

        private void MarkChangedOnAllowedList(object sender, EventArgs e)
        {
            IsChanged = true;
        }

        private void MarkChangedOnHiddenList(object sender, EventArgs e)
        {
            IsChanged = true;
        }

        /// <summary>
        /// Creates a FromToTime control for the range from..to and places it in the given container
        /// panel.
        /// </summary>
        private void AddTime(Control cntrl, TimeSpan from, TimeSpan to)
        {
            UserControls.FromToTime t = new UserControls.FromToTime();
            t.From = from;
            t.EndTime = to;
            // Deleting removes the control from its parent, and TimeChanged marks the form as
            // changed.
            t.Deleting += RemoveTimeRangeOnDelete;
            t.TimeChanged += MarkChangedOnTimeChange;
            cntrl.Controls.Add(t);
        }
        private void AddDefaultTimeRange(Control cntrl)
        {
            // A new range starts at 00:00 to 00:00, because both TimeSpans are zero.
            AddTime(cntrl, new TimeSpan(), new TimeSpan());
        }
        private void AddTimeRangeFromButton(object sender, EventArgs e)
        {
            IsChanged = true;

            AddDefaultTimeRange(coverTimesPanel);
        }

        private void RemoveTimeRangeOnDelete(object sender, EventArgs e)
        {
            IsChanged = true;

            // The sender is the FromToTime raising Deleting, and it is removed from whichever
            // panel holds it, whether coverTimesPanel or closingTimesPanel.
            UserControls.FromToTime ftt = (UserControls.FromToTime)sender;
            ftt.Parent.Controls.Remove(ftt);
        }

        private void MarkChangedOnTimeChange(object sender, EventArgs e)
        {
            IsChanged = true;
        }

        private void MarkChangedOnTimeEdit(object sender, EventArgs e)
        {
            IsChanged = true;
        }

        private void MarkChangedOnSecretEdit(object sender, EventArgs e)
        {
            IsChanged = true;
        }

        private void MarkChangedOnServerEdit(object sender, EventArgs e)
        {
            IsChanged = true;
        }

        private void MarkChangedOnEmailEdit(object sender, EventArgs e)
        {
            IsChanged = true;
        }

        private void MarkChangedOnPrinterChoice(object sender, EventArgs e)
        {
            IsChanged = true;
        }

        /// <summary>
        /// The dialog edits a new PrinterSettings object by reference, and the object is kept only
        /// if the dialog returns OK.
        /// </summary>
        private void AddPrinterSetting(object sender, EventArgs e)
        {
            PrinterSettings ps = new PrinterSettings();
            frmPrinterSettings frm = new frmPrinterSettings();
            frm.CurrentPrinterSettings = ps ;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // On OK the same object goes into both the list view and AppSettings.Printers, so
                // the two stay linked by reference.
                AddPrinterItem(ps);
                KioskApp.AppSettings.Printers.Add(ps);
                IsChanged = true;
            }
        }

        private void RemoveSelectedPrinter(object sender, EventArgs e)
        {
            if (printerListView.Items.Count == 0) return;
            if (printerListView.SelectedItems.Count == 0) return ;
            // Each list item's Tag holds its PrinterSettings, and only the first selected item is
            // removed.
            PrinterSettings ps = (PrinterSettings)printerListView.SelectedItems[0].Tag;
             
            RemovePrinterItem(ps);
            KioskApp.AppSettings.Printers.Remove(ps);
            IsChanged = true;
        }

        private void EditSelectedPrinter(object sender, EventArgs e)
        {
            if (printerListView.Items.Count == 0) return;
            if (printerListView.SelectedItems.Count == 0) return;
            
            // The dialog edits the stored object in place, so on OK the list item is removed and
            // added again to show the new values, with no change to AppSettings.Printers.
            PrinterSettings ps = (PrinterSettings)printerListView.SelectedItems[0].Tag;
            frmPrinterSettings frm = new frmPrinterSettings();
            frm.CurrentPrinterSettings = ps;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                RemovePrinterItem(ps);
                AddPrinterItem(ps);
                IsChanged = true;
            }

        }

        private void MarkChangedOnPrinterTab(object sender, EventArgs e)
        {
            IsChanged = true;
        }

        private void MarkChangedOnPrinterCheck(object sender, EventArgs e)
        {
            IsChanged = true;
        }

        private void AddPaidTimeRangeFromButton(object sender, EventArgs e)
        {
            IsChanged = true;
            AddDefaultTimeRange(closingTimesPanel);
        }

        private void EnableMachineRestrictionsClick(object sender, EventArgs e)
        {
            SetMachineRestrictions(true);
        }

        private void DisableMachineRestrictionsClick(object sender, EventArgs e)
        {
            SetMachineRestrictions(false);
        }

        private void BrowseForFile(object sender, EventArgs e)
        {
            if (imageFileDialog.ShowDialog() == DialogResult.OK)
            {
                imageForCoverBox.Text = imageFileDialog.FileName;
                IsChanged = true;
            }
        }

        private void OpenFirewallPort(object sender, EventArgs e)
        {
            // Opening the port changes the firewall policy, so the method stops early with a
            // message when the process is not elevated.
            if (!IsRunningAsAdministrator())
            {
                MessageBox.Show("ابتدا برنامه را و مجددا اقدام کنید Run As Administrator اجرا کنید");
                return;
            }
            INetFwMgr fwMgr = null;
            try
            {
                // The firewall manager is created through COM from its ProgID, and a failure here
                // is shown and ends the method, because the next block needs fwMgr.
                Type objectType = Type.GetTypeFromProgID("HNetCfg.FwMgr");

                fwMgr = (INetFwMgr)Activator.CreateInstance(objectType);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            // The open-port object is set up and then added to the globally open ports of the
            // current firewall profile, and any COM error is shown in a message box.
            try
            {
                Type objectType = Type.GetTypeFromProgID("HNetCfg.FwOpenPort");
                INetFwOpenPort fwOpenPort = (INetFwOpenPort)Activator.CreateInstance(objectType);
                INetFwProfile profile = fwMgr.LocalPolicy.CurrentProfile;

                // The rule is an enabled TCP port open to all address scopes.
                fwOpenPort.Scope = NET_FW_SCOPE_.NET_FW_SCOPE_ALL;
                fwOpenPort.Enabled = true;
                fwOpenPort.Protocol = NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP;
                fwOpenPort.Name = "تبلیغات تورانی";
                // This is the port number the rule opens.
                fwOpenPort.Port = 8414;
                profile.GloballyOpenPorts.Add(fwOpenPort);
            }
            catch (Exception e2)
            {
                MessageBox.Show(e2.Message);
            }
        }

        /// <summary>
        /// Runs as a Validating handler, where setting Cancel keeps focus on emailBox, and the
        /// whole text is selected so the user can retype it.
        /// </summary>
        private void ValidateEmailField(object sender, CancelEventArgs e)
        {
            string txt;
            if (!ValidEmailAddress(emailBox.Text, out txt))
            {
                e.Cancel = true;
                emailBox.Select(0, emailBox.Text.Length);
                MessageBox.Show(txt);
            }
        }

        public bool ValidEmailAddress(string txtEmailID, out string errorMsg)
        {
            // Empty input returns true while still setting an error text, and because
            // ValidateEmailField acts only on false, an empty box passes validation.
            if (txtEmailID.Length == 0)
            {
                errorMsg = "آدرس ایمیل خالی است";
                return true;
            }

            // The search for '.' starts at the '@' index, so any match is after it, and a miss
            // returns -1, which fails the comparison.
            if (txtEmailID.IndexOf('@') > -1)
                if (txtEmailID.IndexOf('.', txtEmailID.IndexOf('@')) > txtEmailID.IndexOf('@'))
                {
                    errorMsg = "";
                    return true;
                }

            errorMsg = "آدرس ایمیل اشتباه است";
            return false;
        }

        private void IgnoreListCheck(object sender, EventArgs e)
        {

        }

        private void MarkChangedOnSettingEdit(object sender, EventArgs e)
        {
            IsChanged = true;
        }

        private void MarkChangedOnTimeSetting(object sender, EventArgs e)
        {
            IsChanged = true;
        }

        private void MarkChangedOnDriveSetting(object sender, EventArgs e)
        {
            IsChanged = true;
        }

        private void MarkChangedOnLimitSetting(object sender, EventArgs e)
        {
            IsChanged = true;
        }

        private void IgnoreOnClosed(object sender, EventArgs e)
        {
        }

        private void MarkChangedOnOptionToggle(object sender, EventArgs e)
        {
            IsChanged = true;
        }

        /// <summary>
        /// Needs elevation, like the firewall step. The installer form of the printer service is a
        /// class of another program and is not part of this one, so nothing is opened here.
        /// </summary>
        private void OpenPrinterServiceInstaller(object sender, EventArgs e)
        {
            if (!IsRunningAsAdministrator())
            {
                MessageBox.Show("ابتدا برنامه را و مجددا اقدام کنید Run As Administrator اجرا کنید");
                return;
            }
        }

        /// <summary>
        /// Passes the URL text as typed to KioskApp.TryConnectToLocalSaferServer and shows one of
        /// two messages depending on the boolean result.
        /// </summary>
        private void TestSaferServerConnection(object sender, EventArgs e)
        {
            if(KioskApp.TryConnectToLocalSaferServer(saferServerUrlBox.Text))
            MessageBox.Show("اجرا است ;)");
            else
                MessageBox.Show("متاسفانه سرویس در دسترس نیست ;(");
        }

        private void ShowLocalIpAddress(object sender, EventArgs e)
        {
            // The text from GetIp.GetLocalIPAddress is appended to a fixed label and shown in a
            // right-to-left information box.
            var message = $"آی پی اینترنتی : " + GetIp.GetLocalIPAddress();
            MessageBox.Show(message, "", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit Dispose call, not on the
            // finalizer path, and the base class then releases the form itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
