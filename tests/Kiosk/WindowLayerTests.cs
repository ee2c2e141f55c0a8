using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using KioskStartup;
using MelreNor;
using MelreNor.Forms;
using Xunit;

namespace Tests.Kiosk
{
    /// <summary>
    /// The kiosk's Windows API calls under Mono: mapped to the stand-in stubs/win32 by the dllmap
    /// of MelreNor.exe.config, and the task bar's program button starting a real program.
    /// </summary>
    public class WindowLayerTests
    {
        [Fact]
        public void TaskBarProgramButtonStartsItsProgramInItsFolder()
        {
            // A copy of the shell under a name of its own: the button kills every other process
            // of the program's name.
            string directory = Path.Combine(Path.GetTempPath(), "kiosk-desktop-" + Path.GetRandomFileName());
            Directory.CreateDirectory(directory);
            string program = Path.Combine(directory, "kioskprog" + new Random().Next(100000));
            File.Copy("/bin/sh", program);
            Process.Start("chmod", "+x " + program).WaitForExit();
            MelreNor.Settings saved = KioskApp.AppSettings;
            KioskApp.AppSettings = new MelreNor.Settings { EmailAddress = "" };
            KioskApp.AppSettings.ProgramsSettings.Add(new ProgramItem { Title = "sh", Path = program, Args = "-c \"echo \\\"two words\\\" > started.txt; sleep 10\"", Enable = true, Secured = true });
            frmTaskBar taskBar = new frmTaskBar(true);
            try
            {
                taskBar.Show();
                ProgramItem item = KioskApp.AppSettings.ProgramsSettings[0];
                typeof(frmTaskBar).GetMethod("ProgramButton_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(taskBar, new object[] { item.Button, EventArgs.Empty });
                string started = Path.Combine(directory, "started.txt");
                for (int i = 0; i < 100 && !File.Exists(started); i++)
                    Thread.Sleep(50);
                item.Proc.Kill();
                Assert.True(item.IsRunning);
                Assert.Equal("two words\n", File.ReadAllText(started));
            }
            finally
            {
                taskBar.Dispose();
                KioskApp.AppSettings = saved;
                Directory.Delete(directory, true);
            }
        }
    }
}
