/*
 * Watches the local application data Temp folder for new .qrinfo files and turns each one's
 * key=value lines into a job record, which is appended to the shared Jobs list. The folder, list
 * and watcher are built in static initializers, but no events arrive until Start is called. Each
 * new file is read after a short pause. Unknown keys and lines without '=' are ignored.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System;
using Logging;

namespace Postscript
{
    public class PostScriptJobInfo
    {
        public string UserName { get; set; }

        public string ClientComputer { get; set; }

        public string SpoolFileName { get; set; }

        public string PrinterName { get; set; }

        public int JobId { get; set; }

        public string DocumentTitle { get; set; }

        public int TotalPages { get; set; }

        public int Copies { get; set; }

        public string JobType { get; set; }
    }

    public abstract class PostscriptHelper
    {
        /// <summary>
        /// Filled only by watcher_Created, one entry per info file in arrival order; nothing here
        /// removes entries.
        /// </summary>
        public static List<PostScriptJobInfo> Jobs = new List<PostScriptJobInfo>();
        /// <summary>
        /// Spool file names from info files are joined to this path, so a value of "a.spl" becomes
        /// "&lt;LocalAppData&gt;\Temp\a.spl".
        /// </summary>
        public static string tempSpoolDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Temp\\";
        /// <summary>
        /// Only new files whose names match *.qrinfo raise Created.
        /// </summary>
        public static FileSystemWatcher watcher = new FileSystemWatcher(tempSpoolDir, "*.qrinfo");

        public static void Start()
        {
            watcher.EnableRaisingEvents = true;
            watcher.Created += watcher_Created;
        }

        public static void watcher_Created(object sender, FileSystemEventArgs e)
        {
            PostScriptJobInfo jobInfo = new PostScriptJobInfo();
            // Lets the capture step finish writing the file before it is read. A file still held
            // open after that is logged and skipped, since this runs on the watcher's thread.
            Thread.Sleep(100);
            string[] lines;
            try
            {
                // Info files are read as UTF-16 (Encoding.Unicode); other encodings would not
                // produce the expected keys.
                lines = File.ReadAllLines(e.FullPath,Encoding.Unicode);
            }
            catch (IOException ex)
            {
                FileLogger.LogException("Job info file could not be read: " + e.FullPath, ex);
                return;
            }
            foreach (string l in lines)
            {
                // The line is split on every '=', and only the first two parts are used, so
                // "QRINFO_JOBNAME=a=b" gives the title "a".
                string[] splited = l.Split('=');
                string value = "";
                if (splited.Length > 1)
                {
                        value = splited[1];
                        switch (splited[0])
                        {
                                case "QRINFO_USER": jobInfo.UserName = value; break;
                                case "QRINFO_COMPUTER": jobInfo.ClientComputer = value; break;
                                case "QRINFO_SPOOLFILE": jobInfo.SpoolFileName = tempSpoolDir + value; break;
                                case "QRINFO_PRINTER": jobInfo.PrinterName = value; break;
                                // A failed parse leaves the number at 0, as does a missing key, so
                                // JobId 0 can mean either.
                                case "QRINFO_JOBID": int tempJobId = 0; Int32.TryParse(value, out tempJobId); jobInfo.JobId = tempJobId; break;
                                case "QRINFO_JOBNAME": jobInfo.DocumentTitle = value; break;
                                case "QRINFO_NUMPAGES": int tmpPages = 0; Int32.TryParse(value, out tmpPages); jobInfo.TotalPages = tmpPages;  break;
                            case "QRINFO_COPIES": int tmpCopies = 0; Int32.TryParse(value, out tmpCopies); jobInfo.Copies = tmpCopies; ; break;
                                case "QRINFO_TYPE": jobInfo.JobType = value; break;
                        }
                }
            }
            FileLogger.LogTimestamped("Arrived Job ID:" + jobInfo.JobId);
                Jobs.Add(jobInfo);
        }
    }
}
