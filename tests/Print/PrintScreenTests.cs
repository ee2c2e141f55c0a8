using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using KioskSafer.print;
using KioskStartup;
using KioskToraniPrinter;
using MelreNor;
using MelreNor.Forms;
using MelreNor.LocalSeferServerReference;
using MelreNor.PrinterService;
using Xunit;

namespace Tests.Print
{
    /// <summary>
    /// The print screen as the task bar's print button opens it. Its input is a job made by hand in
    /// the spool folder, as the virtual printer driver (absent here) drops it: the info file, the
    /// PostScript and the page images. The printer is the CUPS queue "PDF" (cups-pdf, see .ci/run),
    /// whose output lands in ~/PDF. Each test runs on its own UI thread and answers the screen's
    /// message boxes (yes) from a timer on that thread.
    /// </summary>
    public class PrintScreenTests : IDisposable
    {
        const string Queue = "PDF";
        static int nextJobId = 700;

        readonly string root = Path.Combine(Path.GetTempPath(), "print-" + Guid.NewGuid().ToString("N"));
        readonly string savedSpool = PrinterWrapper.tempSpoolDir;
        readonly string savedImages = PrinterWrapper.tempImagesDir;
        readonly MelreNor.Settings savedSettings = KioskApp.AppSettings;
        readonly List<string> dialogs = new List<string>();
        frmPrintWithoutPause screen;

        public PrintScreenTests()
        {
            PrinterWrapper.tempSpoolDir = Path.Combine(root, "spool") + Path.DirectorySeparatorChar;
            PrinterWrapper.tempImagesDir = Path.Combine(root, "images") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(PrinterWrapper.tempSpoolDir);
            Directory.CreateDirectory(PrinterWrapper.tempImagesDir);
            KioskApp.AppSettings = new MelreNor.Settings();
            KioskApp.AppSettings.Printers.Add(new MelreNor.PrinterSettings { PrinterTitle = "Office printer", RealPrinterName = Queue });
            CurrentUserClass.CurrentUser = new LocalSaferUserDetails
            {
                Credit = 10,
                UserProfile = new UserProfiles { PageBwCost = 0.5, DuplexBwCost = 0.8 }
            };
            CurrentUserClass.IsUserLoggedIn = true;
        }

        public void Dispose()
        {
            foreach (string name in new[] { "JobCreated", "JobDeleted", "TotalConvertedPagesChanged" })
                typeof(PrinterWrapper).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            ((List<JobInfo>)typeof(PrinterWrapper).GetField("m_printableJobs", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
            PrinterWrapper.proxy.Abort();
            PrinterWrapper.proxy = new CalcClient();
            PrinterWrapper.tempSpoolDir = savedSpool;
            PrinterWrapper.tempImagesDir = savedImages;
            KioskApp.PrintForm = null;
            KioskApp.TaskBarForm = null;
            KioskApp.AppSettings = savedSettings;
            CurrentUserClass.CurrentUser = null;
            CurrentUserClass.IsUserLoggedIn = false;
            Directory.Delete(root, true);
        }

        [Fact]
        public void DroppedJobIsListedPricedChargedAndPrinted()
        {
            // cups-pdf writes to ~/PDF and names the file after the job's title, so the printed job
            // is the file written after the queue was idle and before it is idle again.
            string pdfDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            WaitFor(QueueIsIdle, "the CUPS queue to be idle");
            DateTime start = DateTime.UtcNow;
            RunOnUiThread(() =>
            {
                int id = OpenScreenAndDropJob(10);
                ListViewItem row = Rows().Single();
                Assert.Equal("Report " + id, row.SubItems[0].Text);
                Assert.Equal("10", row.SubItems[1].Text);

                Click("buttonPrint");

                // 10 pages at 0.5 for this profile; the user confirmed, so the debit and pages are recorded.
                Assert.Contains("5₪", dialogs.Single());
                Assert.Equal(5m, CurrentUserClass.CurrentUser.Debit);
                Assert.Equal(10, CurrentUserClass.CurrentUser.PagesPrintedCount);
                // Delete-after-printing is on for a selected job: the printed job leaves the list.
                WaitFor(() => Rows().Count == 0, "the printed job to leave the list");
                Assert.False(File.Exists(PrinterWrapper.tempSpoolDir + id + ".sp1"));
            });
            string pdf = null;
            WaitFor(() => QueueIsIdle() && (pdf = Directory.GetFiles(pdfDir, "*.pdf").FirstOrDefault(f => File.GetLastWriteTimeUtc(f) >= start)) != null, "cups-pdf to write the printed job");
            List<double> pages = DarkShareOfPages(pdf);
            Assert.Equal(10, pages.Count);
            // Page N is dark over a share of its image that grows with N, so the sheets come in page
            // order (which is neither the folder's order nor the names', where page 10 comes before 2).
            Assert.True(pages[0] > 0 && pages.Zip(pages.Skip(1), (a, b) => a < b).All(up => up), string.Join(", ", pages));
        }

        [Fact]
        public void DeletedJobLeavesListAndSpool()
        {
            RunOnUiThread(() =>
            {
                int id = OpenScreenAndDropJob(2);
                Click("buttonDeleteJob");
                WaitFor(() => Rows().Count == 0, "the deleted job to leave the list");
                Assert.Single(dialogs);
                Assert.False(File.Exists(PrinterWrapper.tempSpoolDir + id + ".sp1"));
                Assert.Empty(Directory.GetFiles(PrinterWrapper.tempImagesDir));
            });
        }

        [Theory]
        [InlineData(true, false)]
        [InlineData(false, true)]
        public void AllowedOrFreePrinterPrintsWithoutCharge(bool allowed, bool free)
        {
            if (allowed)
                KioskApp.AppSettings.AllowedPrinters.Add(Queue);
            KioskApp.AppSettings.Printers[0].IsFreePrinter = free;
            CurrentUserClass.IsUserLoggedIn = false;
            RunOnUiThread(() =>
            {
                int id = OpenScreenAndDropJob(1);
                Click("buttonPrint");
                // Only the yes/no question: no login form, no price.
                Assert.DoesNotContain("₪", dialogs.Single());
                WaitFor(() => Rows().Count == 0, "the printed job to leave the list");
                Assert.Equal(0m, CurrentUserClass.CurrentUser.Debit);
                Assert.Equal(0, CurrentUserClass.CurrentUser.PagesPrintedCount);
            });
        }

        [Fact]
        public void BookletIsChargedPerFoldedSheet()
        {
            RunOnUiThread(() =>
            {
                frmKioskToraniPrinter form = new frmKioskToraniPrinter();
                MethodInfo countTotal = typeof(frmKioskToraniPrinter).GetMethod("CountTotal", BindingFlags.Instance | BindingFlags.NonPublic);
                // Four pages to a sheet at the duplex rate: 8 pages are 2 sheets, 9 pages 3.
                Assert.Equal(1.6, (double)countTotal.Invoke(form, new object[] { 8, 1, 1, false, false, true }), 6);
                Assert.Equal(2.4, (double)countTotal.Invoke(form, new object[] { 9, 1, 1, false, false, true }), 6);
                form.Dispose();
            });
        }

        /// <summary>
        /// Opens the print screen through the task bar's print button and drops a job of the given
        /// pages into the spool folder: its PostScript and info file first, then its page images, as
        /// the driver converts them; page N is dark over N/(pages+1) of its width. Returns once the
        /// job is listed and fully converted.
        /// </summary>
        int OpenScreenAndDropJob(int pages)
        {
            KioskApp.TaskBarForm = new frmTaskBar();
            typeof(frmTaskBar).GetMethod("btnPrint_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(KioskApp.TaskBarForm, new object[] { null, EventArgs.Empty });
            screen = KioskApp.PrintForm;
            Assert.True(screen.Visible);

            int id = Interlocked.Increment(ref nextJobId);
            // The page count sits where PrinterWrapper reads it: behind a ^D, 45 bytes from the end.
            string postScript = "%!PS-Adobe-3.0\n%%Pages: (atend)\n%%EndComments\n".PadRight(120) + "\u0004%%Pages: (" + pages + ")\u0004" + "\n%%EOF\n".PadRight(31);
            File.WriteAllText(PrinterWrapper.tempSpoolDir + id + ".sp1", postScript, Encoding.ASCII);
            File.WriteAllLines(PrinterWrapper.tempSpoolDir + id + ".json", new[] { "ID=" + id, "DOCUMENTTITLE=Report " + id, "PRIMARYFILE.JSON=" + id + ".sp1", "COPIES=1", "PRINTERNAME=Virtual" }, Encoding.Unicode);
            WaitFor(() => Rows().Count == 1, "the dropped job to be listed");
            for (int page = 1; page <= pages; page++)
                using (Bitmap image = new Bitmap(200, 100))
                {
                    using (Graphics g = Graphics.FromImage(image))
                    {
                        g.Clear(Color.White);
                        g.FillRectangle(Brushes.Black, 0, 0, image.Width * page / (pages + 1), image.Height);
                    }
                    image.Save(PrinterWrapper.tempImagesDir + id + "-" + page + ".png", ImageFormat.Png);
                }
            WaitFor(() => Rows()[0].SubItems[2].Text == pages + " מ" + pages, "the page images to be counted and shown");
            return id;
        }

        List<ListViewItem> Rows()
        {
            return ((ListView)Field("listBoxJobs")).Items.Cast<ListViewItem>().ToList();
        }

        object Field(string name)
        {
            return typeof(frmKioskToraniPrinter).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(screen);
        }

        void Click(string button)
        {
            ((Button)Field(button)).PerformClick();
        }

        /// <summary>
        /// Runs the body on a thread of its own, with a timer there that answers every message box
        /// and records its text, and closes any other modal form.
        /// </summary>
        void RunOnUiThread(Action body)
        {
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                System.Windows.Forms.Timer answering = new System.Windows.Forms.Timer { Interval = 100 };
                answering.Tick += (s, e) =>
                {
                    try
                    {
                        foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                        {
                            if (form.GetType().Name == "MessageBoxForm")
                            {
                                dialogs.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
                                form.DialogResult = DialogResult.Yes;
                            }
                            else
                            {
                                dialogs.Add(form.GetType().Name);
                                form.DialogResult = DialogResult.Cancel;
                            }
                        }
                    }
                    catch
                    {
                    }
                };
                answering.Start();
                try
                {
                    body();
                }
                catch (Exception ex)
                {
                    failure = ex;
                }
                finally
                {
                    answering.Dispose();
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                        form.Dispose();
                    if (KioskApp.TaskBarForm != null)
                        KioskApp.TaskBarForm.Dispose();
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null)
                throw new Exception(failure.Message, failure);
        }

        static void WaitFor(Func<bool> done, string what)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.Elapsed > TimeSpan.FromSeconds(60))
                    throw new TimeoutException("Waited in vain for " + what);
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        static bool QueueIsIdle()
        {
            Process lpstat = Process.Start(new ProcessStartInfo("lpstat", "-o " + Queue) { UseShellExecute = false, RedirectStandardOutput = true });
            string jobs = lpstat.StandardOutput.ReadToEnd();
            lpstat.WaitForExit();
            return jobs.Trim().Length == 0;
        }

        /// <summary>
        /// Renders the PDF with pdftoppm and gives, per page, the share of dark pixels.
        /// </summary>
        static List<double> DarkShareOfPages(string pdf)
        {
            string prefix = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Process.Start(new ProcessStartInfo("pdftoppm", "-r 20 -gray \"" + pdf + "\" " + prefix) { UseShellExecute = false }).WaitForExit();
            List<double> shares = new List<double>();
            foreach (string pgm in Directory.GetFiles(Path.GetTempPath(), Path.GetFileName(prefix) + "*.pgm").OrderBy(f => f))
            {
                byte[] data = File.ReadAllBytes(pgm);
                File.Delete(pgm);
                // Binary PGM: "P5", width, height, maxval, then one byte per pixel.
                int offset = 0;
                for (int fields = 0; fields < 4; offset++)
                    if (char.IsWhiteSpace((char)data[offset]) && !char.IsWhiteSpace((char)data[offset - 1]))
                        fields++;
                shares.Add(data.Skip(offset).Count(b => b < 128) / (double)(data.Length - offset));
            }
            return shares;
        }
    }
}
