/*
 * Tracks print jobs that appear as files in a per-user spool folder, keeps them in a shared static
 * list, and sends a chosen job to a separate printing program. StartWatcher sets up one watcher on
 * the spool folder and one on a shared images folder. FirstLoadJob loads the job files already on
 * disk and counts their images. The watcher callbacks do the same for files created or deleted
 * later, on their own threads. Both paths report changes through static events, so subscribers can
 * be called from watcher or background threads and must switch threads themselves if they touch a
 * UI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using System.Threading;
using System.IO;
using System.Security;
using System.Windows.Forms;
using Logging;

namespace KioskToraniPrinter
{
    /// <summary>
    /// Holds only static members, so every caller shares one watcher setup, one job list and one
    /// set of event subscribers.
    /// </summary>
    public abstract class PrinterWrapper
    {
        /// <summary>
        /// JobDeleted may pass null when a deleted file matches no known job.
        /// </summary>
        public delegate void JobChanged(JobInfo job);
        public static event JobChanged JobCreated;
        public static event JobChanged JobDeleted;
        /// <summary>
        /// Raised when the number of PNG images counted for a job differs from the count it held.
        /// </summary>
        public static event JobChanged TotalConvertedPagesChanged;

        /// <summary>
        /// Created when the class is first used; StartWatcher opens it.
        /// </summary>
        public static MelreNor.PrinterService.CalcClient proxy = new MelreNor.PrinterService.CalcClient();

        /// <summary>
        /// Kept in a field while the image watcher in StartWatcher is only a local variable.
        /// </summary>
        private static FileSystemWatcher m_Watcher;

        /// <summary>
        /// The folder PsPrinting.exe is started from in PrintJob.
        /// </summary>
        private static string m_PrintCommandDir = Application.StartupPath;

        /// <summary>
        /// Both folder paths end with a separator, so file names are joined to them by plain string
        /// concatenation, as in IsJobExist and PrintJob. The spool folder is per user, while the
        /// images folder is shared by all users.
        /// </summary>
        public static string tempSpoolDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PyReportTools", "JobInfo") + Path.DirectorySeparatorChar;
        public static string tempImagesDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "PyReportTools", "JobInfo") + Path.DirectorySeparatorChar;

        /// <summary>
        /// The watchers' threads add, remove and walk these jobs, so each of them locks the list;
        /// a walk goes over a copy, as it raises events.
        /// </summary>
        private static List<JobInfo> m_printableJobs = new List<JobInfo>();

        /// <summary>
        /// Opens the proxy first, so if that throws, no watcher is set up. The spool folder is
        /// created if it is missing, but the images folder is not. Without the images folder, image
        /// creation is never watched.
        /// </summary>
        public static void StartWatcher()
        {
            proxy.Open();
            FileLogger.LogTimestamped("StartWatcher");
            // Create a new FileSystemWatcher and set its properties.
            m_Watcher = new FileSystemWatcher();

            // If creating the folder fails, the error is only logged, and the Exists check below
            // then skips the spool watcher.
            if (!Directory.Exists(tempSpoolDir))
            {
                FileLogger.LogTimestamped("Temp directory not exist, create the directory");
                try
                {
                    Directory.CreateDirectory(tempSpoolDir);
                    FileLogger.LogTimestamped("Temp directory created");
                }
                catch (Exception ex)
                {
                    FileLogger.LogException("Error occured during create temp directory", ex);
                }
            }   //end of  if(!Directory.Exists(tempDir))

            if (Directory.Exists(tempSpoolDir))
            {
                FileLogger.LogTimestamped("Start Sniffing directory CREATED and DELETED");
                m_Watcher.Error += new ErrorEventHandler(OnError);
                m_Watcher.Path = tempSpoolDir;
                // Every file name passes the filter, so each created file goes to
                // ExtractPrintableJob. That method adds a job only when the file contains a
                // PRIMARYFILE.JSON entry.
                m_Watcher.Filter = "*.*";
                // Only name changes raise events: creations, deletions and renames. Writes to a
                // file's contents do not.
                m_Watcher.NotifyFilter = NotifyFilters.FileName;

                /* Begin watching. */
                m_Watcher.EnableRaisingEvents = true;
                /* Add event handlers. */
                m_Watcher.Created += new FileSystemEventHandler(OnCreated);
                m_Watcher.Deleted += new FileSystemEventHandler(OnDeleted);

            }   //end of if(Directory.Exists(tempDir))

            FileSystemWatcher ImageWatcher = new FileSystemWatcher();

            if (Directory.Exists(tempImagesDir))
            {
                FileLogger.LogTimestamped("Start Sniffing images directory CREATED");
                ImageWatcher.Error += new ErrorEventHandler(ImagesWatcher_Error);
                ImageWatcher.Path = tempImagesDir;
                ImageWatcher.Filter = "*.png";
                ImageWatcher.NotifyFilter = NotifyFilters.FileName;

                /* Begin watching. */
                ImageWatcher.EnableRaisingEvents = true;
                /* Add event handlers. */
                ImageWatcher.Created += new FileSystemEventHandler(OnImageCreated);

            }   //end of if(Directory.Exists(tempDir))

        }   //end of public static void StartWatcher() 


        /// <summary>
        /// Runs when the images watcher reports an error, for example a buffer overflow. It logs
        /// the error and then every file in the images folder, so the log shows the folder's state
        /// at that moment.
        /// </summary>
        private static void ImagesWatcher_Error(object sender, ErrorEventArgs e)
        {
            FileLogger.LogException("Error occurred on images watcher ! more info...", e.GetException());
            FileLogger.LogTimestamped("Check images directory files:");
            try
            {
                foreach (string file in Directory.GetFiles(tempImagesDir))
                {
                    FileLogger.LogTimestamped(file);
                }   //end of foreach (var item in collection)
            }
            catch (Exception ex)
            {
                FileLogger.LogException("Check images directory files:", ex);
            }

        }   //end of ImagesWatcher_Error


        /// <summary>
        /// Does the same as ImagesWatcher_Error, but for the spool folder.
        /// </summary>
        private static void OnError(object sender, ErrorEventArgs e)
        {
            FileLogger.LogException("Error occurred on tmp watcher ! more info...", e.GetException());
            FileLogger.LogTimestamped("Check tmp directory files:");
            try
            {
                foreach (string file in Directory.GetFiles(tempSpoolDir))
                {
                    FileLogger.LogTimestamped(file);
                }   //end of foreach (var item in collection)
            }
            catch (Exception ex)
            {
                FileLogger.LogException("Check tmp directory files:", ex);
            }

        }   //end of OnError


        /// <summary>
        /// Counts only top-level PNG files whose name without extension starts with the job id and
        /// a hyphen.
        /// </summary>
        private static int GetJobImagesCount(string jobid)
        {
            // The "-" after the id keeps job 1 from counting job 12's images: "1-3.png" matches,
            // "12-3.png" does not.
            return Directory.GetFiles(tempImagesDir, "*.png", SearchOption.TopDirectoryOnly)
                .Where(file => Path.GetFileNameWithoutExtension(file).StartsWith(jobid + "-")).Count();
        }   //end of GetJobImagesCount(string jobid)

        /// <summary>
        /// The sleep runs on the watcher's own thread. The count then runs on a background thread,
        /// which does not keep the process alive on exit.
        /// </summary>
        private static void OnImageCreated(object sender, FileSystemEventArgs e)
        {
            FileLogger.LogTimestamped(e.FullPath);
            Thread.Sleep(200); //because this file was create at the same time then the PrimaryFile.json
            new Thread(() =>
            {
                JobInfo[] jobs;
                // Takes a copy under the lock, so the event below runs without holding the lock
                // and can safely add or remove jobs.
                lock (m_printableJobs) jobs = m_printableJobs.ToArray();
                foreach (JobInfo job in jobs)
                {
                    int newCount = GetJobImagesCount(job.JobId.ToString());
                    FileLogger.LogTimestamped(job.JobId.ToString() + " image count: " + newCount.ToString());
                    if (newCount != job.TotalConvertedPages)
                    {
                        job.TotalConvertedPages = newCount;
                        if (TotalConvertedPagesChanged != null)
                            TotalConvertedPagesChanged(job);
                        // Stops at the first job whose count changed, so one image event updates
                        // at most one job; FirstLoadJob updates them all.
                        break;
                    }   //endif (newCount != job.TotalConvertedPages)
                }   //end of foreach (var item in collection)
            }) { IsBackground = true }.Start();


        }   //end of private static void OnImageCreated(object sender, FileSystemEventArgs e)

        /// <summary>
        /// Waits 200 ms on the watcher thread, then reads the new file on a background thread.
        /// </summary>
        private static void OnCreated(object sender, FileSystemEventArgs e)
        {
            Thread.Sleep(200); //because this file was create at the same time then the PrimaryFile.json
            new Thread(() =>
            {
                ExtractPrintableJob(e.FullPath);
            }) { IsBackground = true }.Start();

        }   //end of OnCreated(object sender, FileSystemEventArgs e)

        private static void OnDeleted(object sender, FileSystemEventArgs e)
        {
            try
            {
                JobInfo job;
                // The deleted file's name, with every ".ps" replaced by ".sp1", is compared to
                // each job's SpoolFileName, and the first match is taken. If none matches, job is
                // null, handlers get null and Remove changes nothing.
                lock (m_printableJobs) job = m_printableJobs.Find(j => j.SpoolFileName == e.Name.Replace(".ps", ".sp1"));
                if (JobDeleted != null)
                    JobDeleted(job);
                // Subscribers are told before the job leaves the list, so while handling
                // JobDeleted they still see it listed.
                lock (m_printableJobs) m_printableJobs.Remove(job);
            }
            catch (Exception ex)
            {
                FileLogger.LogException("Error occurred on removing job info from spool file name.", ex);
            }

        }   //end of OnDeleted(object sender, FileSystemEventArgs e)

        /// <summary>
        /// Reads every top-level .json file in the spool folder through ExtractPrintableJob. It
        /// then compares each listed job's image count, raising TotalConvertedPagesChanged on the
        /// caller's thread for every job that differs.
        /// </summary>
        public static void FirstLoadJob()
        {
            if (Directory.Exists(tempSpoolDir))
            {
                DirectoryInfo d = new DirectoryInfo(tempSpoolDir);

                foreach (FileInfo fi in d.GetFiles("*.json", SearchOption.TopDirectoryOnly))
                {
                    ExtractPrintableJob(fi.FullName);
                }   //end of foreach (var item in collection)

            }   //end of  if (System.IO.Directory.Exists(tempDir))

            JobInfo[] jobs;
            lock (m_printableJobs) jobs = m_printableJobs.ToArray();
            foreach (JobInfo job in jobs)
            {
                int newCount = GetJobImagesCount(job.JobId.ToString());
                FileLogger.LogTimestamped(job.JobId.ToString() + " image count: " + newCount.ToString());
                if (newCount != job.TotalConvertedPages)
                {
                    job.TotalConvertedPages = newCount;
                    if (TotalConvertedPagesChanged != null)
                        TotalConvertedPagesChanged(job);
                }   //endif (newCount != job.TotalConvertedPages)
            }   //end of foreach (var item in collection)

        }   //end of FirstLoadJob()      


        /// <summary>
        /// Reads the file as UTF-16 lines of KEY=VALUE, with case-sensitive keys. Lines without "="
        /// and unknown keys are ignored. Only the text between the first and second "=" is kept as
        /// the value. Numbers that fail to parse become 0. The job is listed and JobCreated raised
        /// only when a spool file name was found; a missing or locked file just returns false.
        /// </summary>
        static bool ExtractPrintableJob(string filePath)
        {
            JobInfo job = new JobInfo();
            try
            {

                string[] content = File.ReadAllLines(filePath, Encoding.Unicode);
                foreach (string s in content)
                {
                    string[] words = s.Split(new[] { "=" },
                                StringSplitOptions.None);
                    string v = "";
                    if (words.Length > 1)
                    {
                        v = words[1];
                        switch (words[0])
                        {
                            case "USERNAME":
                                job.UserName = v;
                                break;
                            case "HOSTNAME":
                                job.ClientComputer = v;
                                break;
                            case "PRIMARYFILE.JSON":
                                job.SpoolFileName = v;
                                break;
                            case "PRINTERNAME":
                                job.PrinterName = v;
                                break;
                            case "NUMBEROFPAGES":
                                int iPages = 0;
                                int.TryParse(v, out iPages);
                                job.TotalPages = iPages;
                                break;
                            case "ID":
                                int tempId = 0;
                                int.TryParse(v, out tempId);
                                job.JobId = tempId;
                                break;
                            case "DOCUMENTTITLE":
                                job.DocumentTitle = v;
                                break;
                            case "COPIES":
                                int iCopies = 0;
                                int.TryParse(v, out iCopies);
                                job.Copies = iCopies;
                                break;
                            case "TYPE":
                                job.JobType = v;
                                break;
                        }
                    }

                }   //end of foreach(string s in content)

                try
                {
                    // Replaces the NUMBEROFPAGES value with the count read from the spool file. If
                    // reading it throws, the error is logged and the NUMBEROFPAGES value stays.
                    job.TotalPages = GetTotalPages(tempSpoolDir + job.SpoolFileName);
                }
                catch (Exception ex)
                {
                    FileLogger.LogException("Error while trying to get total pages from the file '" + job.SpoolFileName + "'", ex);
                }

            }   //end of try
            catch (FileNotFoundException)
            {
                //it is OK
            }
            catch (IOException)
            {
                //it is OK
            }
            catch (Exception e)
            {
                FileLogger.LogException("Error occurred when trying to extract job information from the file '" + filePath + "'", e);
            }

            if (job.SpoolFileName != null && job.SpoolFileName.Length > 0)
            {
                lock (m_printableJobs) m_printableJobs.Add(job);
                if (JobCreated != null)
                    JobCreated(job);
                return true;
            }
            else
                return false;

        }   //end of static bool ExtractPrintableJob(string filePath)

        /// <summary>
        /// Returns 0 for files under 100 bytes, or when no page count is found in the bytes read
        /// near the end.
        /// </summary>
        static int GetTotalPages(string PsFilePath)
        {
            Thread.Sleep(200);

            FileInfo info = new FileInfo(PsFilePath);
            if (info.Length < 100)
                return 0;
            byte[] from = new byte[20];
            string to;
            // Opening can fail while another process still holds the file. Each IOException waits
            // 100 ms before retrying, for up to 300 tries.
            for (int j = 0; j < 300; j++)
            {
                try
                {
                    using (FileStream _FileStream = new FileStream(PsFilePath, FileMode.Open, FileAccess.Read))
                    {
                        // Reads 20 bytes starting 45 bytes before the end of the file, where the
                        // page count is looked for.
                        _FileStream.Seek(_FileStream.Length - 45, SeekOrigin.Begin);
                        _FileStream.Read(from, 0, 20);
                        _FileStream.Close();
                    }   //end of using 
                    break;
                }   //end of try
                catch (IOException)
                {
                    Thread.Sleep(100);
                }   //end of catch (IOException)
            }   //end of for (int j = 0; j < 300; j++)
            to = Encoding.UTF8.GetString(from);
            string[] words = to.Split(new string[] { "\u0004" }, StringSplitOptions.None);
            foreach (string word in words)
            {
                if (word.StartsWith("%%Pages: ("))
                {
                    // Takes the text between the first "(" and the first ")". For "%%Pages: (12)"
                    // that is "12", so the method returns 12. Without a ")", Substring gets a
                    // negative length and throws, and ExtractPrintableJob logs the error.
                    string s = word.Substring(word.IndexOf("(") + 1, word.IndexOf(")") - word.IndexOf("(") - 1);
                    int iPages = 1;
                    if (int.TryParse(s, out iPages))
                        return iPages;
                    else
                        return 0;
                }   //end of if (word.StartsWith("%%Pages: ("))
            }   //end of foreach (string word in words)
            return 0;
        }   //end of static int GetTotalPages(string PsFilePath)

        /// <summary>
        /// True only while the job's spool file is on disk, which PrintJob checks before starting
        /// the printing program.
        /// </summary>
        public static bool IsJobExist(JobInfo job)
        {
            return File.Exists(tempSpoolDir + job.SpoolFileName);
        }   //end of IsJobExist(...)

        public static void DeleteJob(JobInfo job)
        {
            job.Delete();
        }

        /// <summary>
        /// Deletes the top-level .json and .sp1 files in the spool folder and the PNG files in the
        /// images folder, skipping any file that fails. The job list is not changed directly; only
        /// the watcher's Deleted events remove jobs from it.
        /// </summary>
        public static void DeleteAllJobs()
        {
            foreach (FileInfo fi in new DirectoryInfo(tempSpoolDir).GetFiles("*.json", SearchOption.TopDirectoryOnly))
            {
                try
                {
                    fi.Delete();
                }
                catch { }
            }   //end of foreach (string file in files)

            foreach (FileInfo fi in new DirectoryInfo(tempSpoolDir).GetFiles("*.sp1", SearchOption.TopDirectoryOnly))
            {
                try
                {
                    fi.Delete();
                }
                catch { }
            }   //end of foreach (string file in files)

            foreach (FileInfo fi in new DirectoryInfo(tempImagesDir).GetFiles("*.png", SearchOption.TopDirectoryOnly))
            {
                try
                {
                    fi.Delete();
                }
                catch { }
            }   //end of foreach (string file in files)


        }   //end of DeleteAllJobs()

        /// <summary>
        /// Returns null when the spool file is missing. Otherwise it returns the started
        /// PsPrinting.exe process without waiting for it to finish.
        /// </summary>
        public static Process PrintJob(JobInfo job, string printerName, int copies = 1)
        {
            try
            {
                if (IsJobExist(job))
                {
                    string shortPath = APIv2.GetShortPathName(tempSpoolDir + job.SpoolFileName);
                    // Quotes are removed from the printer name so it cannot end its quoted
                    // argument early, and a null name becomes empty. For 2 copies on printer
                    // "Front Desk" this gives: -copies 2 -printer "Front Desk" "<short path>".
                    string args = "-copies " + copies.ToString() + " -printer \"" + (printerName ?? "").Replace("\"", "") + "\" \"" + shortPath + "\"";

                    ProcessStartInfo psi = new ProcessStartInfo(m_PrintCommandDir + "\\PsPrinting.exe", args);
                    psi.WindowStyle = ProcessWindowStyle.Hidden;
                    // Runs the program under the named account in the current user's domain, with
                    // its window hidden. The password is copied one character at a time into a
                    // SecureString.
                    psi.UserName = "KioskPrintUser";
                    psi.Domain = Environment.UserDomainName;
                    SecureString p = new SecureString();
                    foreach (char ch in "PASSWORD_PLACEHOLDER")
                        p.AppendChar(ch);
                    psi.Password = p;


                    return Process.Start(psi);
                }   //end of if (IsJobExist(job))
                return null;
            }   //end of try
            catch (Exception ex)
            {
                throw ex;

            }   //end of catch (Exception ex)

        }   //end of public static Process PrintJob(JobInfo job, string printerName, int copies = 1)

    }
}
