using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using KioskStartup;
using MelreNor;
using MelreNor.Forms;
using Xunit;

namespace Tests.Kiosk
{
    /// <summary>
    /// The manager screen through its own handlers, on a settings file of the test's own. Dialogs
    /// and message boxes are answered by a timer while they run modally.
    /// </summary>
    public class ManagerScreenTests : IDisposable
    {
        /// <summary>
        /// The settings path and settings object are static and shared by every test, so they are
        /// kept here and put back in Dispose.
        /// </summary>
        readonly string savedPath = KioskApp.SettingsFilePath;
        readonly Settings savedSettings = KioskApp.AppSettings;
        readonly string path = Path.Combine(Path.GetTempPath(), "ManagerScreenTests.xml");
        readonly List<string> messages = new List<string>();
        frmManag form;

        public ManagerScreenTests()
        {
            // File.Delete does nothing when the file is missing. Removing a file left by an
            // earlier run lets tests rely on File.Exists meaning this test wrote it.
            File.Delete(path);
            KioskApp.SettingsFilePath = path;
            // A fresh Settings object, so values set by another test do not show up on this form.
            KioskApp.AppSettings = new Settings();
        }

        public void Dispose()
        {
            // Tests that never open the form leave this null.
            if (form != null) form.Dispose();
            File.Delete(path);
            KioskApp.SettingsFilePath = savedPath;
            KioskApp.AppSettings = savedSettings;
        }

        static object Get(object o, string name)
        {
            // Looks up only instance fields declared non-public on the runtime type. A renamed
            // field makes GetField return null, and GetValue then throws.
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        static object Call(object o, string name, params object[] args)
        {
            // Exceptions thrown by the handler arrive wrapped in a TargetInvocationException.
            return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        static void Click(object o, string handler)
        {
            // Event handlers take (sender, EventArgs). None of the handlers tested here uses the
            // sender, so it is null.
            Call(o, handler, null, EventArgs.Empty);
        }

        frmManag Open()
        {
            form = new frmManag();
            form.Show();
            // Lets the form handle the messages its Show queued before the test reads its
            // controls.
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Runs the handler and answers each modal form it opens (a message box or a dialog) with
        /// the action, which returns the dialog result to close it with.
        /// </summary>
        void Answer(Action run, Func<Form, DialogResult> answer)
        {
            // A Windows Forms timer ticks on the UI thread from the message loop. The modal loop
            // that run() blocks in keeps pumping it, which is how the answer gets in.
            Timer timer = new Timer { Interval = 50 };
            bool answered = false;
            timer.Tick += (s, e) =>
            {
                try
                {
                    // A modal form that has already been given a result is skipped, so it is not
                    // answered twice before it closes.
                    Form modal = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.DialogResult == DialogResult.None);
                    if (modal == null) return;
                    answered = true;
                    // Records the title and every control's text joined by "|", for example
                    // "Title|OK|message", so a failing test shows what was asked.
                    messages.Add(modal.Controls.Cast<Control>().Select(c => c.Text).Aggregate(modal.Text, (a, b) => a + "|" + b));
                    // Setting DialogResult on a modal form closes it and returns that result from
                    // ShowDialog.
                    modal.DialogResult = answer(modal);
                }
                catch (Exception ex)
                {
                    // An exception is stored in messages rather than left to escape the message
                    // loop.
                    messages.Add(ex.ToString());
                }
            };
            timer.Start();
            run();
            // Disposed as soon as the handler returns, so it cannot answer a dialog opened later
            // in the test.
            timer.Dispose();
            // Catches a handler that returned without asking anything, such as one that refused
            // silently.
            Assert.True(answered, "no modal form opened");
        }

        [Fact]
        public void LoadEditSaveRoundTrip()
        {
            KioskApp.AppSettings.ManagerPassword = "1111";
            // This cover window is never edited; the test later checks that saving keeps it.
            KioskApp.AppSettings.CoverTimes.Add(new MelreNor.FromToTime { From = TimeSpan.FromHours(8), To = TimeSpan.FromHours(9) });
            Open();
            Assert.Equal("1111", ((TextBox)Get(form, "managerPasswordBox")).Text);
            Assert.True(((RadioButton)Get(form, "postScriptPrinterRadio")).Checked);
            // Nothing has been edited yet, so Save starts disabled.
            Assert.False(((Button)Get(form, "saveButton")).Enabled);

            ((TextBox)Get(form, "managerPasswordBox")).Text = "2468";
            ((NumericUpDown)Get(form, "timeOutBox")).Value = 45;
            ((RadioButton)Get(form, "virtualPrinterRadio")).Checked = true;
            Assert.True(((Button)Get(form, "saveButton")).Enabled);
            // OK answers the message shown once the save is done.
            Answer(() => Click(form, "SaveButtonClick"), m => DialogResult.OK);

            // Reading the file back proves the values were written, not just held in memory.
            KioskApp.LoadSettings();
            Assert.Equal("2468", KioskApp.AppSettings.ManagerPassword);
            Assert.Equal(45, KioskApp.AppSettings.TimeOut);
            Assert.Equal(PrinterType.UseVirtualPrinter, KioskApp.AppSettings.CurrentPrinterType);
            Assert.Equal(TimeSpan.FromHours(9), KioskApp.AppSettings.CoverTimes.Single().To);

            // The next start shows the saved values; an unchecked time limit saves 0, no limit.
            form.Dispose();
            // Open stores the new form in the field that Dispose cleans up.
            Open();
            Assert.Equal("2468", ((TextBox)Get(form, "managerPasswordBox")).Text);
            Assert.True(((RadioButton)Get(form, "virtualPrinterRadio")).Checked);
            ((CheckBox)Get(form, "autoLogoutCheck")).Checked = false;
            Answer(() => Click(form, "SaveButtonClick"), m => DialogResult.OK);
            KioskApp.LoadSettings();
            Assert.Equal(0, KioskApp.AppSettings.TimeOut);
        }

        [Fact]
        public void EmptyManagerPasswordIsRefusedAndNothingIsSaved()
        {
            Open();
            ((TabControl)Get(form, "mainTabs")).SelectedIndex = 3;
            ((TextBox)Get(form, "managerPasswordBox")).Text = "";
            // The form starts on tab 3. Refusing the empty password brings tab 0 forward.
            Answer(() => Click(form, "SaveButtonClick"), m => DialogResult.OK);
            Assert.Equal(0, ((TabControl)Get(form, "mainTabs")).SelectedIndex);
            // The constructor deleted the file, so any write at all would make it exist.
            Assert.False(File.Exists(path));
            Assert.True(form.Visible);
        }

        [Fact]
        public void ProgramsAreAddedEditedAndDeleted()
        {
            Open();
            ((TabControl)Get(form, "mainTabs")).SelectedIndex = 1;
            ListView list = (ListView)Get(form, "programsList");
            Answer(() => Click(form, "OnAddProgramClick"), m =>
            {
                // The dialog's fields are reached directly on frmProgram.
                frmProgram p = (frmProgram)m;
                p.txtTitle.Text = "Notes";
                p.txtPath.Text = "/usr/bin/notes";
                p.checkBoxSecured.Checked = true;
                return DialogResult.OK;
            });
            ProgramItem prog = KioskApp.AppSettings.ProgramsSettings.Single();
            Assert.Equal("/usr/bin/notes", prog.Path);
            // A program that has just been added is enabled.
            Assert.True(prog.Secured && prog.Enable);
            // The fifth column shows the secured label.
            Assert.Equal("מוגן", list.Items[0].SubItems[4].Text);

            // A cancelled edit changes nothing; an accepted one writes the program and its row.
            list.Items[0].Selected = true;
            // The title changes inside the dialog, but Cancel must leave the program as it was.
            Answer(() => Click(form, "OnEditProgramClick"), m => { ((frmProgram)m).txtTitle.Text = "X"; return DialogResult.Cancel; });
            Assert.Equal("Notes", prog.Title);
            Answer(() => Click(form, "OnEditProgramClick"), m =>
            {
                frmProgram p = (frmProgram)m;
                // The edit dialog opens in edit mode, filled with the program's current values.
                Assert.True(p.IsEditMode);
                Assert.Equal("Notes", p.txtTitle.Text);
                p.txtTitle.Text = "Editor";
                p.checkBoxSecured.Checked = false;
                return DialogResult.OK;
            });
            Assert.Equal("Editor", prog.Title);
            // Accepting the edit rewrites the row as well as the program.
            Assert.Equal("Editor", list.Items[0].Text);
            Assert.Equal("לא מוגן", list.Items[0].SubItems[4].Text);

            // Unchecking the row disables the program.
            list.Items[0].Checked = false;
            Assert.False(prog.Enable);

            // No to the delete question keeps the program. Row 0 is still selected for the next
            // attempt.
            Answer(() => Click(form, "OnDeleteProgramClick"), m => DialogResult.No);
            Assert.Single(KioskApp.AppSettings.ProgramsSettings);
            Answer(() => Click(form, "OnDeleteProgramClick"), m => DialogResult.Yes);
            Assert.Empty(KioskApp.AppSettings.ProgramsSettings);
            Assert.Empty(list.Items);
        }

        [Fact]
        public void TimeWindowsAreAddedRemovedAndSaved()
        {
            KioskApp.AppSettings.PaidUsageTimes.Add(new MelreNor.FromToTime { From = TimeSpan.FromHours(10), To = TimeSpan.FromHours(12) });
            Open();
            Control cover = (Control)Get(form, "coverTimesPanel");
            // Paid usage windows are shown in the panel named closingTimesPanel.
            Control paid = (Control)Get(form, "closingTimesPanel");
            MelreNor.UserControls.FromToTime loaded = (MelreNor.UserControls.FromToTime)paid.Controls[0];
            Assert.Equal(TimeSpan.FromHours(12), loaded.EndTime);

            // Each add button appends one blank window to its own panel.
            Click(form, "AddTimeRangeFromButton");
            Click(form, "AddPaidTimeRangeFromButton");
            Assert.Single(cover.Controls);
            Assert.Equal(2, paid.Controls.Count);
            MelreNor.UserControls.FromToTime added = (MelreNor.UserControls.FromToTime)cover.Controls[0];
            added.From = new TimeSpan(18, 30, 0);
            added.EndTime = new TimeSpan(23, 0, 0);
            // The delete button of a window removes it from its panel.
            Call(loaded, "DeleteButton_Click", null, EventArgs.Empty);
            Assert.Single(paid.Controls);

            Answer(() => Click(form, "SaveButtonClick"), m => DialogResult.OK);
            KioskApp.LoadSettings();
            MelreNor.FromToTime saved = KioskApp.AppSettings.CoverTimes.Single();
            Assert.Equal(new TimeSpan(18, 30, 0), saved.From);
            Assert.Equal(new TimeSpan(23, 0, 0), saved.To);
            // The loaded 10:00–12:00 window was deleted. The only paid window left is the added
            // blank one, which is why its end is zero.
            Assert.Equal(TimeSpan.Zero, KioskApp.AppSettings.PaidUsageTimes.Single().To);
        }
        [Fact]
        public void WindowSearchKillsTheChosenProcessOnce()
        {
            // A child that lives long enough to be listed and killed.
            Process child = Process.Start("sleep", "60");
            using (frmSearchElements search = new frmSearchElements())
            {
                search.Show();
                Application.DoEvents();
                ListView processes = (ListView)Get(search, "LVprocesses");
                // Each row's Tag holds its Process. Single also fails if the child is listed
                // twice.
                processes.Items.Cast<ListViewItem>().Single(i => ((Process)i.Tag).Id == child.Id).Selected = true;
                // Yes to "kill?"; OK to the reason a kill failed.
                Func<Form, DialogResult> yes = m => m.Text == "Alert" ? DialogResult.Yes : DialogResult.OK;
                KeyEventArgs delete = new KeyEventArgs(Keys.Delete);
                Answer(() => Call(search, "LVprocesses_KeyDown", null, delete), yes);
                // Proves the child exited within 5 seconds of the Yes answer.
                Assert.True(child.WaitForExit(5000));

                // Delete again on the ended process: the kill fails and says why, and the list,
                // built anew, no longer holds the process.
                Answer(() => Call(search, "LVprocesses_KeyDown", null, delete), yes);
                Assert.DoesNotContain(processes.Items.Cast<ListViewItem>(), i => ((Process)i.Tag).Id == child.Id);
            }
        }

        [Fact]
        public void PrinterListsComeFromThePrintSystemAndReloadWithoutRepeats()
        {
            // The expected list comes from the print system itself. With no queues, Take(1) is
            // empty and only "Gone" is listed.
            List<string> queues = new System.Printing.PrintServer().GetPrintQueues().Select(q => q.Name).ToList();
            KioskApp.AppSettings.AllowedPrinters.AddRange(queues.Take(1));
            KioskApp.AppSettings.RealPrinters.Add("Gone");
            Open();
            CheckedListBox allowed = (CheckedListBox)Get(form, "allowedPrintersList");
            CheckedListBox real = (CheckedListBox)Get(form, "printerSelectList");
            ComboBox virtualPrinter = (ComboBox)Get(form, "secondaryPrinterComboBox");
            // The list keeps the print system's own order.
            Assert.Equal(queues, allowed.Items.Cast<string>());
            Assert.Equal(queues.Take(1), allowed.CheckedItems.Cast<string>());
            // A saved real printer with no queue here stays listed, checked.
            Assert.Equal(queues.Concat(new[] { "Gone" }), real.Items.Cast<string>());
            Assert.Equal(new[] { "Gone" }, real.CheckedItems.Cast<string>());

            Click(form, "ReloadPrinterLists");
            // After a reload the count is still the queues plus "Gone", so nothing was added
            // twice.
            Assert.Equal(queues.Count + 1, real.Items.Count);
            // The virtual printer list holds only real queues, without the saved "Gone".
            Assert.Equal(queues, virtualPrinter.Items.Cast<string>());

            Answer(() => Click(form, "SaveButtonClick"), m => DialogResult.OK);
            KioskApp.LoadSettings();
            Assert.Equal(queues.Take(1), KioskApp.AppSettings.AllowedPrinters);
            Assert.Equal(new[] { "Gone" }, KioskApp.AppSettings.RealPrinters);
        }
    }
}
