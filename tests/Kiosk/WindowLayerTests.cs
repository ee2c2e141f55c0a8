using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using MelreNor;
using Xunit;

namespace Tests.Kiosk
{
    /// <summary>
    /// The kiosk's Windows API calls under Mono: mapped to the stand-in stubs/win32 by the dllmap
    /// of MelreNor.exe.config, and Desktop's process creation starting a real program.
    /// </summary>
    public class WindowLayerTests
    {
        [Fact]
        public void CursorPositionIsReadThroughTheStandIn()
        {
            // Unmapped, the call into user32 throws EntryPointNotFoundException.
            Assert.Equal(Point.Empty, Curser.GetCursorPosition());
        }

        [Fact]
        public void DesktopStartsTheProgramWithItsArgumentsInItsDirectory()
        {
            string directory = Path.Combine(Path.GetTempPath(), "kiosk-desktop-" + Path.GetRandomFileName());
            Directory.CreateDirectory(directory);
            try
            {
                Process process = Desktop.OpenDesktop("KioskSafer").CreateProcess2("/bin/sh", "-c \"echo \\\"two words\\\" > started.txt\"", directory, Desktop.ShowWindowState.ShowMaximized);
                for (int i = 0; i < 100 && !process.HasExited; i++)
                {
                    Thread.Sleep(50);
                    process.Refresh();
                }
                Assert.True(process.HasExited);
                Assert.Equal("two words\n", File.ReadAllText(Path.Combine(directory, "started.txt")));
            }
            finally
            {
                Directory.Delete(directory, true);
            }
        }
    }
}
