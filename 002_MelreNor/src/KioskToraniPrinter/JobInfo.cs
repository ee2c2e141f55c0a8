/*
 * Holds the settings of one spooled print job and drives its printing. PrepareToPrint runs an
 * external Java runtime that renders the spool file into PNG page images named with the job id. It
 * then counts those images against TotalPages to set IsReadyToPrint. The print methods each start
 * a background thread that hands the job either to a service proxy or to a devmode-based printer,
 * and may then call Delete to remove the spool file, its .pdf sibling and the job's images. All
 * file paths are built by concatenating names onto the static PrinterWrapper.tempSpoolDir and
 * tempImagesDir.
 */
using MelreNor.PrinterService;
using Logging;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace KioskToraniPrinter
{
    /// <summary>
    /// One print job: most members are plain field-backed properties, and JobId is the key that
    /// ties the job to its rendered image files.
    /// </summary>
    public class JobInfo
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string userName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string clientComputer;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string spoolFileName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string printerName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int jobId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string documentTitle;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int totalPages;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int totalConvertedPages;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int copies;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string jobType;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool duplex;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool booklet;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isColor;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int pagesPerSheet;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool deleteAfterPrinting;

        /// <summary>
        /// Set to true only by PrepareToPrint after the image count matches TotalPages.
        /// LaunchExternalPrint reads it to skip preparation.
        /// </summary>
        public bool IsReadyToPrint;

        /// <summary>
        /// True while PrepareToPrint is running; every exit path of PrepareToPrint sets it back to
        /// false, and LaunchExternalPrint polls it before starting its own preparation.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool isPreparing;

        /// <summary>
        /// Full path of the running executable, set in the constructor; PrepareToPrint looks for
        /// the bundled jre next to it.
        /// </summary>
        private string executablePath;

        public string UserName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return userName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                userName = value;
            }
        }

        public string ClientComputer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return clientComputer;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                clientComputer = value;
            }
        }

        /// <summary>
        /// הדפסה/העתקה
        /// </summary>
        public string SpoolFileName
        {
            // Concatenated straight onto PrinterWrapper.tempSpoolDir, so this holds a bare file
            // name rather than a full path; Delete and LaunchExternalPrint also derive a .pdf name
            // from it.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return spoolFileName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                spoolFileName = value;
            }
        }

        /// <summary>
        /// הדפסה/העתקה
        /// </summary>
        public string PrinterName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return printerName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                printerName = value;
            }
        }

        /// <summary>
        /// הדפסה/העתקה
        /// </summary>
        public int JobId
        {
            // Forms the "<JobId>-" prefix used to create, count and delete this job's PNG images,
            // and is passed on to every print job built here.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return jobId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                jobId = value;
            }
        }

        /// <summary>
        /// הדפסה
        /// </summary>
        public string DocumentTitle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return documentTitle;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                documentTitle = value;
            }
        }

        /// <summary>
        /// הדפסה
        /// </summary>
        public int TotalPages
        {
            // PrepareToPrint succeeds only when the number of this job's images equals this value
            // exactly. For example, TotalPages 3 with three matching PNGs marks the job ready,
            // while a fourth leftover image makes every attempt fail.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return totalPages;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                totalPages = value;
            }
        }

        /// <summary>
        /// הדפסה
        /// </summary>
        public int TotalConvertedPages
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return totalConvertedPages;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                totalConvertedPages = value;
            }
        }

        /// <summary>
        /// הדפסה
        /// </summary>
        public int Copies
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return copies;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                copies = value;
            }
        }

        /// <summary>
        /// הדפסה
        /// </summary>
        public string JobType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return jobType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                jobType = value;
            }
        }

        /// <summary>
        /// הדפסה
        /// </summary>
        public bool Duplex
        {
            // PrintByDevmode captures this as a duplex state of 1 for true and 0 for false.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return duplex;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                duplex = value;
            }
        }

        /// <summary>
        /// הדפסה
        /// </summary>
        public bool Booklet
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return booklet;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                booklet = value;
            }
        }

        /// <summary>
        /// הדפסה
        /// </summary>
        public bool IsColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return isColor;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                isColor = value;
            }
        }

        public int PagesPerSheet
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return pagesPerSheet;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                pagesPerSheet = value;
            }
        }

        /// <summary>
        /// Cleanup through Delete happens only when this is true and the print call reported
        /// success.
        /// </summary>
        public bool DeleteAfterPrinting
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return deleteAfterPrinting;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                deleteAfterPrinting = value;
            }
        }

        /// <summary>
        /// מחיקת קובץ המקור, מחיקת הקבצים הגולמיים
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Delete()
        {
            // Each deletion has its own try block, so a failure on the .pdf does not stop removal
            // of the spool file or the images.
            try
            {
                Thread.Sleep(100);
                // The whole name is lower-cased before ".oxps" is replaced, so "Job7.OXPS" becomes
                // "job7.pdf". A name without ".oxps" just yields the lower-cased spool name.
                File.Delete(PrinterWrapper.tempSpoolDir + SpoolFileName.ToLower().Replace(".oxps", ".pdf"));
            }
            catch (Exception ex)
            {
                FileLogger.LogException("JobInfo.delete", ex);
            }
            try
            {
                File.Delete(PrinterWrapper.tempSpoolDir + SpoolFileName);
            }
            catch (Exception ex)
            {
                FileLogger.LogException("JobInfo.delete 2", ex);
            }
            // Picks this job's images by file name through IsJobImageFile. Directory.GetFiles sits
            // outside any try block, so a missing images directory throws out of Delete.
            string[] jobImages = Directory.GetFiles(PrinterWrapper.tempImagesDir, "*.png", SearchOption.TopDirectoryOnly).Where(IsJobImageFile).ToArray();
            foreach (string jobImage in jobImages)
            {
                try
                {
                    // A failure on one image is ignored and the loop goes on to the next image.
                    File.Delete(jobImage);
                }
                catch
                {
                }
            }
            // Reports true whatever happened to the individual deletions.
            return true;
        }

        public bool IsPreparing
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return isPreparing;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                isPreparing = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return SpoolFileName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PrepareToPrint()
        {
            // Set before any work so that a LaunchExternalPrint waiting on this job sees the
            // preparation in progress.
            IsPreparing = true;
            try
            {
                // The rendering tool writes into this directory, so it has to exist before the
                // tool starts.
                if (!Directory.Exists(PrinterWrapper.tempImagesDir))
                {
                    Directory.CreateDirectory(PrinterWrapper.tempImagesDir);
                }
                // The tool is told to render at 150 dpi as PNG into tempImagesDir, with JobId as
                // the name prefix. The images are then counted by that prefix. For example, job 42
                // yields files starting with "42-" in tempImagesDir.
                string arguments = "/r=150 /f=png /d=" + PrinterWrapper.tempImagesDir + " /p=" + JobId.ToString() + " ";
                // The spool file path is the last argument, after the rendering options.
                arguments = arguments + PrinterWrapper.tempSpoolDir + SpoolFileName + " ";
                // The Java runtime is expected in jre\bin under the executable's directory.
                string javaPath = Path.GetDirectoryName(executablePath) + "\\jre\\bin\\javaw.exe";
                // Without the runtime, the method gives up at once with no attempt and no log
                // entry.
                if (!File.Exists(javaPath))
                {
                    IsPreparing = false;
                    return false;
                }
                // Makes up to 10 rendering runs. Each run waits for the tool to exit and then
                // recounts the images, stopping on the first exact match with TotalPages.
                for (int i = 0; i < 10; i++)
                {
                    FileLogger.LogCategory("preparing");
                    using Process process = Process.Start(javaPath, arguments);
                    process.WaitForExit();
                    FileLogger.LogCategory("finished preparing");
                    // Matches full paths through IsJobImagePath, while Delete matches bare file
                    // names through IsJobImageFile.
                    int preparedPagesCount = Directory.GetFiles(PrinterWrapper.tempImagesDir, "*.png", SearchOption.TopDirectoryOnly).Count(IsJobImagePath);
                    FileLogger.LogCategory("jobInfo.prepareToPrint preparedPagesCount: " + preparedPagesCount.ToString() + " TotalPages: " + TotalPages);
                    if (preparedPagesCount == TotalPages)
                    {
                        // IsReadyToPrint is set before IsPreparing is cleared, so a waiter that
                        // sees preparation end also sees the job as ready.
                        IsReadyToPrint = true;
                        IsPreparing = false;
                        return true;
                    }
                }
                IsPreparing = false;
                return false;
            }
            catch (Exception ex)
            {
                // Any exception, for example from starting the process or reading the directory,
                // is logged, and the flag is reset before returning false.
                FileLogger.LogException("jobInfo.PrepareToPrint : ", ex);
                IsPreparing = false;
                return false;
            }
        }

        /// <summary>
        /// Shows a message box, then draws a 20 by 20 circle at (10, 10) with a 2-pixel black pen
        /// on the page graphics.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPrintPage(object sender, PrintPageEventArgs e)
        {
            MessageBox.Show("מה שחשעף");
            e.Graphics.DrawEllipse(new Pen(Brushes.Black, 2f), new Rectangle(10, 10, 20, 20));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PrintByDevmode(string devmodeFileName)
        {
            // Only Duplex is turned into a value here, on the calling thread; the other settings
            // are read from this job when the thread runs.
            PrintByDevmodeContext context = new PrintByDevmodeContext();
            context.owner = this;
            context.devmodeFileName = devmodeFileName;
            context.duplexState = Duplex ? 1 : 0;
            // The thread is a background thread, so it does not keep the process alive. The method
            // returns true right away, before any print result is known.
            new Thread(context.RunDevmodePrint) { IsBackground = true }.Start();
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Print()
        {
            // Returns immediately; PrintViaService does the work on a background thread and reads
            // the properties when it runs.
            new Thread(PrintViaService) { IsBackground = true }.Start();
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Print(string printerName, int copies = 1, int pagesPerSheet = 1, bool duplex = false, bool booklet = false, bool deleteAfterPrinting = false)
        {
            // Copies the arguments into a PrintContext, so the thread uses the values given at
            // call time instead of this job's own Copies, Duplex and other properties.
            PrintContext context = new PrintContext();
            context.booklet = booklet;
            context.copies = copies;
            context.deleteAfterPrinting = deleteAfterPrinting;
            context.duplex = duplex;
            context.owner = this;
            context.printerName = printerName;
            context.pagesPerSheet = pagesPerSheet;
            new Thread(context.BuildServiceJob) { IsBackground = true }.Start();
            return false;
        }

        /// <summary>
        /// Carries the owning job and the devmode arguments onto the worker thread started by
        /// PrintByDevmode.
        /// </summary>
        private sealed class PrintByDevmodeContext
        {
            public JobInfo owner;

            public int duplexState;

            public string devmodeFileName;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void RunDevmodePrint()
            {
                // Fills the devmode job from the owner's current properties, except DuplexState,
                // which was fixed when PrintByDevmode was called.
                KioskSafer.print.PringJob2 pringJob = new KioskSafer.print.PringJob2();
                pringJob.Booklet = owner.Booklet;
                pringJob.Copies = owner.Copies;
                pringJob.IsColor = owner.IsColor;
                pringJob.DuplexState = duplexState;
                pringJob.JobId = owner.JobId;
                pringJob.PagesPerSheet = owner.PagesPerSheet;
                pringJob.PrinterName = owner.PrinterName;
                pringJob.ImagesPath = PrinterWrapper.tempImagesDir;
                pringJob.DocumentTitle = owner.DocumentTitle;
                try
                {
                    // The && means Delete runs only when the print call returns true and the owner
                    // asked for deletion.
                    if (new KioskSafer.print.PrintJob().PrintByDevmode(pringJob, devmodeFileName) && owner.DeleteAfterPrinting)
                    {
                        owner.Delete();
                    }
                }
                catch (Exception ex)
                {
                    // Catching here matters because an exception left unhandled on a thread ends
                    // the whole process.
                    FileLogger.LogException("pringJob.Print", ex);
                }
            }
        }

        /// <summary>
        /// Carries the explicit print arguments and the owning job onto a worker thread.
        /// </summary>
        private sealed class PrintContext
        {
            public bool booklet;

            public int copies;

            public bool deleteAfterPrinting;

            public bool duplex;

            public JobInfo owner;

            public string printerName;

            public int pagesPerSheet;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void BuildServiceJob()
            {
                // Fills a service job from the captured arguments and the owner's JobId.
                PringJob pringJob = new PringJob();
                pringJob.Booklet = booklet;
                pringJob.Copies = copies;
                pringJob.DeleteAfterPrinting = deleteAfterPrinting;
                pringJob.IsDuplex = duplex;
                pringJob.JobId = owner.JobId;
            }

            /// <summary>
            /// Makes sure images exist, then starts the Java print program with positional
            /// arguments and may clean up the spool files.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal void LaunchExternalPrint()
            {
                // If another preparation is running, it waits up to 600 × 100 ms = 60 s for it to
                // finish. It then calls PrepareToPrint itself whether or not the wait ended early.
                if (!owner.IsReadyToPrint)
                {
                    for (int i = 0; i < 600; i++)
                    {
                        if (owner.IsPreparing)
                        {
                            Thread.Sleep(100);
                        }
                        else
                        {
                            break;
                        }
                    }
                    if (!owner.PrepareToPrint())
                    {
                        return;
                    }
                }
                // Uses java.exe under Application.StartupPath, whereas PrepareToPrint uses
                // javaw.exe next to executablePath.
                string fileName = Application.StartupPath + "\\jre\\bin\\java.exe";
                // Positional arguments joined by single spaces. The booleans appear as "True" or
                // "False" through bool.ToString.
                string arguments = "-Dsun.java2d.d3d=false -jar KioskToraniJava.jar kiosktorani/print " + owner.JobId.ToString() + " " + printerName + " " + copies.ToString() + " " + pagesPerSheet.ToString() + " " + duplex.ToString() + " " + booklet.ToString() + " " + deleteAfterPrinting.ToString() + " " + owner.SpoolFileName + " ";
                ProcessStartInfo startInfo = new ProcessStartInfo(fileName, arguments);
                try
                {
                    // The process is started but not waited on, so the cleanup below runs as soon
                    // as the start call returns.
                    Process.Start(startInfo);
                }
                catch (Exception ex)
                {
                    // A start failure is shown to the user, and the cleanup below still runs when
                    // deleteAfterPrinting is set.
                    MessageBox.Show(ex.Message);
                }
                if (!deleteAfterPrinting)
                {
                    return;
                }
                try
                {
                    // The spool file and the .pdf are each removed in their own try block, so one
                    // failure does not skip the other.
                    if (File.Exists(PrinterWrapper.tempSpoolDir + owner.SpoolFileName))
                    {
                        File.Delete(PrinterWrapper.tempSpoolDir + owner.SpoolFileName);
                    }
                }
                catch (Exception ex)
                {
                    FileLogger.LogException("pringJob.Delete", ex);
                }
                // Derives the .pdf name the same way Delete does: lower-case the whole name, then
                // swap ".oxps" for ".pdf".
                string path = PrinterWrapper.tempSpoolDir + owner.SpoolFileName.ToLower().Replace(".oxps", ".pdf");
                try
                {
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                }
                catch (Exception ex)
                {
                    FileLogger.LogException("Invoke(), error deleting pdf: " + path, ex);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public JobInfo()
        {
            IsReadyToPrint = false;
            // Resolved once per job from the current process's main module and used by
            // PrepareToPrint to locate the runtime.
            executablePath = Process.GetCurrentProcess().MainModule.FileName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsJobImageFile(string fileName)
        {
            // The trailing dash keeps jobs apart. For example, job 4 tests for "4-", so it
            // does not claim "42-1.png", which belongs to job 42.
            return Path.GetFileNameWithoutExtension(fileName).StartsWith(JobId.ToString() + "-");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsJobImagePath(string path)
        {
            // The whole path must start with the images directory followed directly by "<JobId>-",
            // so tempImagesDir has to end with a separator. For example, with JobId 42 the path
            // must begin with tempImagesDir + "42-".
            return path.StartsWith(PrinterWrapper.tempImagesDir + JobId.ToString() + "-");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PrintViaService()
        {
            // Builds the service job from this job's properties as they stand when the thread
            // runs, passing the images directory that PrepareToPrint renders into.
            PringJob pringJob = new PringJob();
            pringJob.Booklet = Booklet;
            pringJob.Copies = Copies;
            pringJob.IsColor = IsColor;
            pringJob.IsDuplex = Duplex;
            pringJob.JobId = JobId;
            pringJob.PagesPerSheet = PagesPerSheet;
            pringJob.PrinterName = PrinterName;
            pringJob.ImagesPath = PrinterWrapper.tempImagesDir;
            pringJob.DocumentTitle = DocumentTitle;
            try
            {
                // Deletion follows only a true result from the proxy together with
                // DeleteAfterPrinting.
                if (PrinterWrapper.proxy.Print(pringJob) && DeleteAfterPrinting)
                {
                    Delete();
                }
            }
            catch (Exception err)
            {
                // Errors from the proxy call or from Delete are logged so the background thread
                // ends quietly.
                FileLogger.LogException("pringJob.Print", err);
            }
        }
    }
}
