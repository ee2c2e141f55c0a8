/*
 * Watches Windows print jobs through three WMI event watchers for creation, modification and
 * deletion of Win32_PrintJob. It turns each event into a JobInfo and passes it to subscribers of
 * the static JobCreated, JobModified and JobDeleted events. Jobs whose HostPrintQueue equals this
 * machine are kept in JobsList, which the modification and deletion handlers search by id. Start
 * also pauses every job already queued and runs a background thread that keeps pausing each job on
 * the held list. A held job stays paused until ResumeJob, RestartJob or RemoveJob takes it off
 * that list. All state is static, and event handlers run on WMI callback threads, so only the held
 * list is guarded by a lock.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using System.Printing;
using System.Threading;
using MelreNor;
using Licensing.Crypto;
using Logging;

namespace PrintCatcherV2
{
    /// <summary>
    /// Abstract and made only of static members, so it is used through the type name, and every
    /// caller and WMI callback thread shares the same lists and delegates.
    /// </summary>
    public abstract class CatcherCore
    {
        /// <summary>
        /// Backing delegate for JobCreated; the handlers below read this field directly and invoke
        /// it only when it is not null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static JobChanged jobCreated = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static JobChanged jobDeleted = null;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static JobChanged jobModifed = null;

        /// <summary>
        /// Handlers get either a JobInfo freshly built by PrintApi.GetJobInfo or, in the
        /// modification and deletion handlers, the stored instance from JobsList.
        /// </summary>
        public delegate void JobChanged(JobInfo job);

        /// <summary>
        /// The accessors add and remove handlers without a lock: the loop builds a new combined
        /// delegate from the current one, and CompareExchange stores it only if no other thread
        /// changed the field meanwhile; otherwise it retries with the newer value. Removing a
        /// handler that was never added leaves the delegate as it was.
        /// </summary>
        public static event JobChanged JobCreated
        {
            add
            {
                JobChanged jobChanged = jobCreated;
                JobChanged jobChanged2;
                do
                {
                    jobChanged2 = jobChanged;
                    JobChanged value2 = (JobChanged)System.Delegate.Combine(jobChanged2, value);
                    jobChanged = System.Threading.Interlocked.CompareExchange(ref jobCreated, value2, jobChanged2);
                }
                while (jobChanged != jobChanged2);
            }
            remove
            {
                JobChanged jobChanged = jobCreated;
                JobChanged jobChanged2;
                do
                {
                    jobChanged2 = jobChanged;
                    JobChanged value2 = (JobChanged)System.Delegate.Remove(jobChanged2, value);
                    jobChanged = System.Threading.Interlocked.CompareExchange(ref jobCreated, value2, jobChanged2);
                }
                while (jobChanged != jobChanged2);
            }
        }

        /// <summary>
        /// Same compare-and-swap loop as JobCreated, applied to the jobDeleted field.
        /// </summary>
        public static event JobChanged JobDeleted
        {
            add
            {
                JobChanged jobChanged = jobDeleted;
                JobChanged jobChanged2;
                do
                {
                    jobChanged2 = jobChanged;
                    JobChanged value2 = (JobChanged)System.Delegate.Combine(jobChanged2, value);
                    jobChanged = System.Threading.Interlocked.CompareExchange(ref jobDeleted, value2, jobChanged2);
                }
                while (jobChanged != jobChanged2);
            }
            remove
            {
                JobChanged jobChanged = jobDeleted;
                JobChanged jobChanged2;
                do
                {
                    jobChanged2 = jobChanged;
                    JobChanged value2 = (JobChanged)System.Delegate.Remove(jobChanged2, value);
                    jobChanged = System.Threading.Interlocked.CompareExchange(ref jobDeleted, value2, jobChanged2);
                }
                while (jobChanged != jobChanged2);
            }
        }

        /// <summary>
        /// Same compare-and-swap loop, applied to jobModifed; code that raises JobModified must
        /// invoke that field, whose spelling differs from the event name.
        /// </summary>
        public static event JobChanged JobModified
        {
            add
            {
                JobChanged jobChanged = jobModifed;
                JobChanged jobChanged2;
                do
                {
                    jobChanged2 = jobChanged;
                    JobChanged value2 = (JobChanged)System.Delegate.Combine(jobChanged2, value);
                    jobChanged = System.Threading.Interlocked.CompareExchange(ref jobModifed, value2, jobChanged2);
                }
                while (jobChanged != jobChanged2);
            }
            remove
            {
                JobChanged jobChanged = jobModifed;
                JobChanged jobChanged2;
                do
                {
                    jobChanged2 = jobChanged;
                    JobChanged value2 = (JobChanged)System.Delegate.Remove(jobChanged2, value);
                    jobChanged = System.Threading.Interlocked.CompareExchange(ref jobModifed, value2, jobChanged2);
                }
                while (jobChanged != jobChanged2);
            }
        }

        /// <summary>
        /// Ids seen by the creation handlers; ProcessCreationEvent adds the id before its host
        /// check, so jobs from other hosts appear here too, and duplicates are not filtered.
        /// </summary>
        private static List<int> lstCreated = new List<int>();

        /// <summary>
        /// Filled only by HandleCreationEvent and read by HandleModifyEvent2 to recognise jobs it
        /// saw created.
        /// </summary>
        private static List<int> allCreatedJobs = new List<int>();

        /// <summary>
        /// Held jobs, each stored with its queue name so GetJobById can find it again; every access
        /// in this class locks on the list object itself.
        /// </summary>
        private static List<JobInPrinter> listOfCreatedAndPausedJobs = new List<JobInPrinter>();

        private static List<int> resumedByUsJobs = new List<int>();

        public static List<int> AllowedJobs = new List<int>();

        /// <summary>
        /// RemoveAllJobs, ResumeJob and RestartJob append ids here; nothing in this class removes
        /// them, so the list only grows.
        /// </summary>
        public static List<int> DeletedJobs = new List<int>();

        /// <summary>
        /// Each start*Watcher method overwrites this single field, so after all three have run it
        /// refers to the deletion watcher; the two earlier watchers had Start called before they
        /// were replaced.
        /// </summary>
        private static ManagementEventWatcher processStartEvent = null;

        /// <summary>
        /// Holds JobInfo for local jobs. ProcessCreationEvent appends, the modification and
        /// deletion handlers look entries up by id, CancelJob removes one id, and
        /// CancelAllWithoutPause empties it; access is not locked.
        /// </summary>
        public static List<JobInfo> JobsList = new List<JobInfo>();

        /// <summary>
        /// Only the codes 8, 9 and 11 have names; any other value comes back as its decimal text,
        /// so 5 gives "5".
        /// </summary>
        public static string GetPaperSizeName(int paperSize)
        {
            switch (paperSize)
            {
                case 8:
                    return "LEGAL";
                case 9:
                    return "LETTER";
                case 11:
                    return "TABLOID";
                default:
                    return paperSize.ToString();
            }
        }

        /// <summary>
        /// Builds a new PrintServer on every call. Only GetJob is inside the try, so a job that is
        /// gone yields null, while a failure in GetPrintQueue reaches the caller.
        /// </summary>
        public static PrintSystemJobInfo GetJobById(string printerName, int jobId)
        {
            PrintServer printServer = new PrintServer();
            PrintQueue printQueue = printServer.GetPrintQueue(printerName);
            try
            {
                return printQueue.GetJob(jobId);
            }
            catch
            {
                return null;
            }
        }

        public static void Log(string text)
        {
        }

        /// <summary>
        /// Reads fixed positions: characters 0–3 are the year, then two each for month, day, hour,
        /// minute and second. Anything after the 14th character is ignored, so WMI fractional
        /// seconds and the UTC offset are dropped and the result has Unspecified kind. A shorter
        /// string makes Substring throw, non-digits make Convert throw, and an impossible component
        /// makes the DateTime constructor throw.
        /// </summary>
        private static DateTime GetDateFromStirngRubVer1_0(string stringDate)
        {
            string s = stringDate;
            int year = Convert.ToInt32(s.Substring(0, 4));
            int month = Convert.ToInt32(s.Substring(4, 2));
            int day = Convert.ToInt32(s.Substring(6, 2));
            int hour = Convert.ToInt32(s.Substring(8, 2));
            int minute = Convert.ToInt32(s.Substring(10, 2));
            int second = Convert.ToInt32(s.Substring(12, 2));
            return new DateTime(year, month, day, hour, minute, second);
        }

        /// <summary>
        /// Both replacements are case-sensitive, and text containing neither word comes back
        /// unchanged; a null status throws on the first Replace.
        /// </summary>
        public static string GetStatusString(string status)
        {
            return status.Replace("Printing", CryptoHelper.DecryptResourceString(9352)).Replace("Paused", CryptoHelper.DecryptResourceString(9382));
        }

        /// <summary>
        /// The lock covers the whole loop. Removing inside a foreach is valid here only because
        /// break follows at once, since the next step of the enumeration would throw
        /// InvalidOperationException; only the first entry with the id is handled.
        /// </summary>
        public static void RemoveJob(int jobId)
        {
            lock (listOfCreatedAndPausedJobs)
            foreach (JobInPrinter item in listOfCreatedAndPausedJobs)
            {
                if (item.ID == jobId)
                {
                    // The entry is taken off first, so the pause thread stops touching it even
                    // when the job no longer exists and Cancel is skipped; unlike ResumeJob, the
                    // id is not added to DeletedJobs.
                    listOfCreatedAndPausedJobs.Remove(item);
                    PrintSystemJobInfo jobById = GetJobById(item.PrinterName, item.ID);
                    if (jobById != null)
                    {
                        jobById.Cancel();
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Empties JobsList, then cancels every job in every queue except the three named ones; a
        /// Cancel that throws is ignored, so the remaining jobs are still tried. The held list is
        /// left as is.
        /// </summary>
        public static void CancelAllWithoutPause()
        {
            JobsList.Clear();
            PrintServer printServer = new PrintServer();
            foreach (PrintQueue item in from a in printServer.GetPrintQueues()
                                        where a.Name != "Microsoft XPS Document Writer" && a.Name != "Microsoft Print to PDF" && a.Name != "Fax"
                                        select a)
            {
                PrintQueue printQueue = printServer.GetPrintQueue(item.Name);
                PrintJobInfoCollection printJobInfoCollection = printQueue.GetPrintJobInfoCollection();
                foreach (PrintSystemJobInfo printJob in printJobInfoCollection)
                {
                    try
                    {
                        printJob.Cancel();
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Same sweep as CancelAllWithoutPause, but JobsList is kept, and each id goes into
        /// DeletedJobs before Cancel, so it is recorded even when Cancel throws.
        /// </summary>
        public static void RemoveAllJobs()
        {
            PrintServer printServer = new PrintServer();
            foreach (PrintQueue item in from a in printServer.GetPrintQueues()
                                        where a.Name != "Microsoft XPS Document Writer" && a.Name != "Microsoft Print to PDF" && a.Name != "Fax"
                                        select a)
            {
                PrintQueue printQueue = printServer.GetPrintQueue(item.Name);
                PrintJobInfoCollection printJobInfoCollection = printQueue.GetPrintJobInfoCollection();
                foreach (PrintSystemJobInfo printJob in printJobInfoCollection)
                {
                    try
                    {
                        DeletedJobs.Add(printJob.JobIdentifier);
                        printJob.Cancel();
                    }
                    catch
                    {
                    }
                }
            }
        }

        public static void ResumeJob(int jobId)
        {
            lock (listOfCreatedAndPausedJobs)
            foreach (JobInPrinter item in listOfCreatedAndPausedJobs)
            {
                if (item.ID == jobId)
                {
                    // The id is recorded before the lookup below, so it stays in DeletedJobs even
                    // if GetPrintQueue throws.
                    DeletedJobs.Add(jobId);
                    // Taken off the held list before Resume, otherwise the pause thread in Start
                    // would pause it again. A job that has left the queue (GetJobById returns
                    // null) is only taken off the list.
                    listOfCreatedAndPausedJobs.Remove(item);
                    PrintSystemJobInfo jobById = GetJobById(item.PrinterName, item.ID);
                    jobById?.Resume();
                    break;
                }
            }
        }

        /// <summary>
        /// Works like ResumeJob but calls Restart; a job that has already left the queue is only
        /// taken off the held list.
        /// </summary>
        public static void RestartJob(int jobId)
        {
            lock (listOfCreatedAndPausedJobs)
            foreach (JobInPrinter item in listOfCreatedAndPausedJobs)
            {
                if (item.ID == jobId)
                {
                    DeletedJobs.Add(jobId);
                    listOfCreatedAndPausedJobs.Remove(item);
                    PrintSystemJobInfo jobById = GetJobById(item.PrinterName, item.ID);
                    jobById?.Restart();
                    break;
                }
            }
        }

        /// <summary>
        /// Each watcher is started in its own try, so one that fails, for instance when WMI rejects
        /// its query, is logged and the other two still start. No existing job is paused and no
        /// pause thread runs.
        /// </summary>
        public static void StartWithoutPause()
        {
            try
            {
                startCreationWatcher();
            }
            catch (Exception ex)
            {
                FileLogger.LogException("watch for process creation exception", ex);
            }
            try
            {
                startModificationWatcher();
            }
            catch (Exception ex)
            {
                FileLogger.LogException("watch for process modification exception", ex);
            }
            try
            {
                startDeletionWatcher();
            }
            catch (Exception ex)
            {
                FileLogger.LogException("watch for process deletion exception", ex);
            }
        }

        /// <summary>
        /// Starts the same three watchers as StartWithoutPause, then holds the jobs already queued,
        /// then starts the pause thread. A second call starts another set of watchers and another
        /// endless thread.
        /// </summary>
        public static void Start()
        {
            try
            {
                startCreationWatcher();
            }
            catch (Exception ex)
            {
                FileLogger.LogException("watch for process creation exception", ex);
            }
            try
            {
                startModificationWatcher();
            }
            catch (Exception ex)
            {
                FileLogger.LogException("watch for process modification exception", ex);
            }
            try
            {
                startDeletionWatcher();
            }
            catch (Exception ex)
            {
                FileLogger.LogException("watch for process deletion exception", ex);
            }
            LoadExistJobs();
            Thread thread = new Thread((ThreadStart)delegate
            {
                while (true)
                {
                    Thread.Sleep(1);
                    // Runs about every millisecond for the life of the process. It re-pauses each
                    // held job, so a job resumed from outside is paused again while it is still
                    // listed. The list is locked, as the event handlers and ResumeJob change it.
                    lock (listOfCreatedAndPausedJobs)
                    for (int i = 0; i < listOfCreatedAndPausedJobs.Count; i++)
                    {
                        try
                        {
                            // When the job has left the queue, GetJobById returns null, so Pause
                            // throws NullReferenceException and the catch drops the entry.
                            PrintSystemJobInfo jobById = GetJobById(listOfCreatedAndPausedJobs[i].PrinterName, listOfCreatedAndPausedJobs[i].ID);
                            jobById.Pause();
                        }
                        catch (Exception ex)
                        {
                            Log("Failed To Pause a job, maybe it's started or deleted");
                            // This removes the first entry with the id found at index i. Because i
                            // is not stepped back, the entry that slides into slot i is skipped
                            // until the next pass, about a millisecond later.
                            listOfCreatedAndPausedJobs.Remove(listOfCreatedAndPausedJobs.First((JobInPrinter a) => a.ID == listOfCreatedAndPausedJobs[i].ID));
                            Log(ex.Message);
                        }
                    }
                }
            });
            // As a background thread, the endless loop does not keep the process alive after the
            // foreground threads end.
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Pauses every job in every queue except three, adds each to the held list so the pause
        /// thread keeps it paused, and raises JobCreated for each. These jobs are not added to
        /// JobsList, so later modification and deletion events for them find no stored entry. A
        /// failing job is logged and skipped, and the outer catch covers listing the queues.
        /// </summary>
        public static void LoadExistJobs()
        {
            try
            {
                PrintServer printServer = new PrintServer();
                ICollection<PrintQueue> collection = (from a in printServer.GetPrintQueues()
                                                      where a.Name != "Microsoft XPS Document Writer" && a.Name != "Microsoft Print to PDF" && a.Name != "Fax"
                                                      select a).ToList();
                foreach (PrintQueue item in collection)
                {
                    PrintQueue printQueue = printServer.GetPrintQueue(item.Name);
                    PrintJobInfoCollection printJobInfoCollection = printQueue.GetPrintJobInfoCollection();
                    foreach (PrintSystemJobInfo printJob in printJobInfoCollection)
                    {
                        try
                        {
                            // Pause comes first: if it throws, the job is neither held nor
                            // reported.
                            printJob.Pause();
                            lock (listOfCreatedAndPausedJobs)
                            listOfCreatedAndPausedJobs.Add(new JobInPrinter
                            {
                                ID = printJob.JobIdentifier,
                                PrinterName = printQueue.Name
                            });
                            // PrintApi supplies the JobInfo; status, printer and document name are
                            // then overwritten with values read from the queue.
                            JobInfo jobInfo = PrintApi.GetJobInfo(printQueue.Name, printJob.JobIdentifier);
                            jobInfo.Status = printJob.JobStatus.ToString();
                            jobInfo.PrinterName = printQueue.Name;
                            jobInfo.DocumentName = printJob.Name;
                            if (jobCreated != null)
                            {
                                jobCreated(jobInfo);
                            }
                        }
                        catch (Exception ex)
                        {
                            FileLogger.LogException(CryptoHelper.DecryptResourceString(9536), ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                FileLogger.LogException(CryptoHelper.DecryptResourceString(9588), ex);
            }
        }

        /// <summary>
        /// WITHIN 0.01 is the WMI polling interval in seconds, here 10 ms. The return value is
        /// always null, and the new watcher replaces the one in processStartEvent.
        /// </summary>
        public static object startModificationWatcher()
        {
            WqlEventQuery wqlEventQuery = new WqlEventQuery("SELECT * From __InstanceModificationEvent Within 0.01 WHERE TargetInstance ISA 'Win32_PrintJob'");
            processStartEvent = new ManagementEventWatcher(wqlEventQuery);
            processStartEvent.EventArrived += ProcessModificationEvent;
            processStartEvent.Start();
            return null;
        }

        /// <summary>
        /// Runs on a WMI callback thread. It finds the stored JobInfo with the same id, merges the
        /// new counts into it, and raises JobModified with that stored object.
        /// </summary>
        private static void ProcessModificationEvent(object sender, EventArrivedEventArgs e)
        {
            ManagementBaseObject managementBaseObject = (ManagementBaseObject)e.NewEvent.GetPropertyValue("TargetInstance");
            // This first read is used only to find the comma position in the same text.
            string printerName = managementBaseObject.GetPropertyValue("__Path").ToString();
            // Keeps __Path up to its first comma. A path with no comma makes IndexOf return -1,
            // and Substring then throws out of the handler.
            printerName = managementBaseObject.GetPropertyValue("__Path").ToString().Substring(0, printerName.IndexOf(','));
            int jobId = int.Parse(managementBaseObject.GetPropertyValue("JobId").ToString());
            Log("SendEvent " + DateTime.Now.ToString("MM/dd/yyyy h:mm:ss:fff ") + CryptoHelper.DecryptResourceString(4566) + DateTime.Now.Millisecond + " [EventArrived]: _KioskPrintJobNotifier ___ " + managementBaseObject.GetPropertyValue("__Path")?.ToString() + ", JobId: " + managementBaseObject.GetPropertyValue("JobId")?.ToString() + ", Status: " + managementBaseObject.GetPropertyValue("Status")?.ToString());
            // This lookup runs before the host check, so it happens for jobs from any host.
            JobInfo jobInfo = PrintApi.GetJobInfo(printerName, jobId);
            jobInfo.HostPrintQueue = managementBaseObject["HostPrintQueue"].ToString();
            // Only an exact, case-sensitive match counts: on a machine named PC01 the value must
            // be "\\PC01".
            if (jobInfo.HostPrintQueue == "\\\\" + Environment.MachineName)
            {
                foreach (JobInfo storedJob in JobsList)
                {
                    if (storedJob.Id == jobId)
                    {
                        // Counts only ever grow. A stored job with 3 pages stays at 3 when a later
                        // read gives 2, and becomes 5 when a read gives 5.
                        if (jobInfo.TotalPages > storedJob.TotalPages)
                        {
                            storedJob.TotalPages = jobInfo.TotalPages;
                        }
                        if (jobInfo.Copies > storedJob.Copies)
                        {
                            storedJob.Copies = jobInfo.Copies;
                        }
                        try
                        {
                            // BinName is stored as the document name. A null BinName throws in
                            // ToString, and the catch keeps the previous name.
                            storedJob.DocumentName = managementBaseObject.GetPropertyValue("BinName").ToString();
                        }
                        catch
                        {
                        }
                        // Subscribers get the stored instance with its accumulated maxima. A job
                        // missing from JobsList raises nothing.
                        if (jobModifed != null)
                        {
                            jobModifed(storedJob);
                        }
                        break;
                    }
                }
            }
            else
            {
                FileLogger.LogCategory("not equal" + jobInfo.HostPrintQueue);
            }
        }

        /// <summary>
        /// Same polling query as the modification watcher but for creation events, handled by
        /// ProcessCreationEvent.
        /// </summary>
        public static object startCreationWatcher()
        {
            WqlEventQuery wqlEventQuery = new WqlEventQuery("SELECT * From __InstanceCreationEvent Within 0.01 WHERE TargetInstance ISA 'Win32_PrintJob'");
            processStartEvent = new ManagementEventWatcher(wqlEventQuery);
            processStartEvent.EventArrived += ProcessCreationEvent;
            processStartEvent.Start();
            return null;
        }

        /// <summary>
        /// Returns at once, and the work runs on a background thread. The job is taken out of
        /// JobsList before it is cancelled, so later events no longer find it. If the job has
        /// already left the queue, GetJobById returns null and the Cancel call throws; that is
        /// logged, but the list removal stands.
        /// </summary>
        public static void CancelJob(JobInfo job)
        {
            Thread thread = new Thread((ThreadStart)delegate
            {
                try
                {
                    FileLogger.LogTimestamped("Jobs before");
                    foreach (JobInfo listedJob in JobsList)
                    {
                        FileLogger.LogTimestamped("Job " + listedJob.Id);
                    }
                    // RemoveAll drops every entry with this id, not only the first.
                    JobsList.RemoveAll((JobInfo a) => a.Id == job.Id);
                    FileLogger.LogTimestamped("Jobs after");
                    foreach (JobInfo listedJob in JobsList)
                    {
                        FileLogger.LogTimestamped("Job " + listedJob.Id);
                    }
                    Console.WriteLine("Error canceling job");
                    Console.WriteLine(job.PrinterName + " - " + job.Id);
                    GetJobById(job.PrinterName, job.Id).Cancel();
                    FileLogger.LogTimestamped("Job canceled");
                }
                catch (Exception ex)
                {
                    FileLogger.LogException("CancelJob Error.", ex);
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Unlike HandleCreationEvent, this handler neither pauses the job nor holds it; it only
        /// records and reports jobs hosted on this machine. The guarded Status read serves console
        /// output only.
        /// </summary>
        private static void ProcessCreationEvent(object sender, EventArrivedEventArgs e)
        {
            ManagementBaseObject managementBaseObject = (ManagementBaseObject)e.NewEvent.GetPropertyValue("TargetInstance");
            string printerName = managementBaseObject.GetPropertyValue("__Path").ToString();
            printerName = managementBaseObject.GetPropertyValue("__Path").ToString().Substring(0, printerName.IndexOf(','));
            try
            {
                string status = managementBaseObject["Status"].ToString();
                Console.WriteLine("status " + status);
                Console.WriteLine("compare " + string.Compare(status, "paused").ToString());
            }
            catch
            {
            }
            Console.WriteLine("PrinterName By path " + printerName);
            int jobId = int.Parse(managementBaseObject.GetPropertyValue("JobId").ToString());
            Log("SendEvent " + DateTime.Now.ToString("MM/dd/yyyy h:mm:ss:fff ") + CryptoHelper.DecryptResourceString(4566) + DateTime.Now.Millisecond + " [EventArrived]: _KioskPrintJobNotifier ___ " + managementBaseObject.GetPropertyValue("__Path")?.ToString() + ", JobId: " + managementBaseObject.GetPropertyValue("JobId")?.ToString() + ", Status: " + managementBaseObject.GetPropertyValue("Status")?.ToString());
            // Added before the host check, so ids from other hosts are recorded too.
            lstCreated.Add(jobId);
            JobInfo jobInfo = PrintApi.GetJobInfo(printerName, jobId);
            // The current user is copied into the JobInfo when the job is created.
            jobInfo.CurrentUser = CurrentUserClass.CurrentUser;
            // Read again outside any try, so a missing Status throws here before the job is
            // stored.
            jobInfo.Status = managementBaseObject["Status"].ToString();
            jobInfo.PrinterName = printerName;
            // A null BinName throws here, before the job reaches JobsList.
            jobInfo.DocumentName = managementBaseObject.GetPropertyValue("BinName").ToString();
            jobInfo.HostPrintQueue = managementBaseObject["HostPrintQueue"].ToString();
            // Only jobs that pass the exact host match are stored and raised; the others are only
            // logged together with their host value.
            if (jobInfo.HostPrintQueue == "\\\\" + Environment.MachineName)
            {
                JobsList.Add(jobInfo);
                Console.WriteLine("created " + managementBaseObject.GetPropertyValue("Name").ToString());
                LogJobInfo(jobInfo);
                if (jobCreated != null)
                {
                    jobCreated(jobInfo);
                }
            }
            else
            {
                FileLogger.LogCategory(CryptoHelper.DecryptResourceString(10642) + jobInfo.HostPrintQueue);
            }
        }

        public static object startDeletionWatcher()
        {
            // Same polling query pattern, for deletion events, handled by
            // HandleDeleteingEventRubVer1_0.
            WqlEventQuery wqlEventQuery = new WqlEventQuery("SELECT * From __InstanceDeletionEvent Within 0.01 WHERE TargetInstance ISA 'Win32_PrintJob'");
            processStartEvent = new ManagementEventWatcher(wqlEventQuery);
            processStartEvent.EventArrived += HandleDeleteingEventRubVer1_0;
            processStartEvent.Start();
            return null;
        }

        /// <summary>
        /// Raises JobDeleted with the stored JobInfo for a local job. The entry is not removed from
        /// JobsList; it stays until CancelJob or CancelAllWithoutPause removes it.
        /// </summary>
        private static void HandleDeleteingEventRubVer1_0(object sender, EventArrivedEventArgs e)
        {
            FileLogger.LogTimestamped("here in HandleDeleteingEvent");
            ManagementBaseObject managementBaseObject = (ManagementBaseObject)e.NewEvent.GetPropertyValue("TargetInstance");
            Log("SendEvent " + DateTime.Now.ToString("MM/dd/yyyy h:mm:ss:fff ") + CryptoHelper.DecryptResourceString(4566) + DateTime.Now.Millisecond + " [EventArrived]: _KioskPrintJobNotifier ___ " + managementBaseObject.GetPropertyValue("__Path")?.ToString() + ", JobId: " + managementBaseObject.GetPropertyValue("JobId")?.ToString() + ", Status: " + managementBaseObject.GetPropertyValue("Status")?.ToString());
            Console.Write("SinkEvent " + DateTime.Now.ToString("MM/dd/yyyy h:mm:ss:fff ") + CryptoHelper.DecryptResourceString(4566) + DateTime.Now.Millisecond + " [EventArrived]: _KioskPrintJobNotifier ___ " + managementBaseObject.GetPropertyValue("__Path")?.ToString() + ", JobId: ", managementBaseObject.GetPropertyValue("JobId"));
            string printerName = managementBaseObject.GetPropertyValue("__Path").ToString();
            printerName = managementBaseObject.GetPropertyValue("__Path").ToString().Substring(0, printerName.IndexOf(','));
            int jobId = int.Parse(managementBaseObject.GetPropertyValue("JobId").ToString());
            // For a deletion event, TargetInstance holds the deleted job as it last was, so its
            // HostPrintQueue can still be read.
            string hostPrintQueue = managementBaseObject["HostPrintQueue"].ToString();
            if (hostPrintQueue == "\\\\" + Environment.MachineName)
            {
                foreach (JobInfo storedJob in JobsList)
                {
                    if (storedJob.Id == jobId)
                    {
                        if (jobDeleted != null)
                        {
                            jobDeleted(storedJob);
                        }
                        break;
                    }
                }
            }
            else
            {
                FileLogger.LogCategory("Deleted job dose not belong to me" + hostPrintQueue);
            }
        }

        /// <summary>
        /// This deletion handler has no host check and no JobsList lookup. It builds a fresh
        /// JobInfo through PrintApi for a job that is being deleted, so subscribers get whatever
        /// GetJobInfo returns for a job that has gone.
        /// </summary>
        public static void HandleDeleteingEvent3(object sender, EventArrivedEventArgs e)
        {
            ManagementBaseObject managementBaseObject = (ManagementBaseObject)e.NewEvent.GetPropertyValue("TargetInstance");
            Log("SendEvent " + DateTime.Now.ToString("MM/dd/yyyy h:mm:ss:fff ") + CryptoHelper.DecryptResourceString(4566) + DateTime.Now.Millisecond + " [EventArrived]: _KioskPrintJobNotifier ___ " + managementBaseObject.GetPropertyValue("__Path")?.ToString() + ", JobId: " + managementBaseObject.GetPropertyValue("JobId")?.ToString() + ", Status: " + managementBaseObject.GetPropertyValue("Status")?.ToString());
            Console.Write("SinkEvent " + DateTime.Now.ToString("MM/dd/yyyy h:mm:ss:fff ") + CryptoHelper.DecryptResourceString(4566) + DateTime.Now.Millisecond + " [EventArrived]: _KioskPrintJobNotifier ___ " + managementBaseObject.GetPropertyValue("__Path")?.ToString() + ", JobId: ", managementBaseObject.GetPropertyValue("JobId"));
            string printerName = managementBaseObject.GetPropertyValue("__Path").ToString();
            printerName = managementBaseObject.GetPropertyValue("__Path").ToString().Substring(0, printerName.IndexOf(','));
            int jobId = int.Parse(managementBaseObject.GetPropertyValue("JobId").ToString());
            JobInfo jobInfo = PrintApi.GetJobInfo(printerName, jobId);
            if (jobDeleted != null)
            {
                jobDeleted(jobInfo);
            }
        }

        /// <summary>
        /// The thread waits 100 ms, then calls GetJobById in a loop with no pause until it returns
        /// null, meaning the job has left the queue. Each pass creates a new PrintServer.
        /// </summary>
        private static void PrintMyJobPages(string printerName, int jobId)
        {
            Thread thread = new Thread((ThreadStart)delegate
            {
                Thread.Sleep(100);
                while (GetJobById(printerName, jobId) != null)
                {
                }
                Log(DateTime.Now.ToString() + "[tadjob] " + jobId);
            });
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// This creation handler holds jobs. It returns early for four exact statuses; the match is
        /// case-sensitive, so "Paused" is not skipped. Otherwise it records the job, holds and
        /// pauses it, starts the watch thread and raises JobCreated. If reading Status throws, it
        /// carries on.
        /// </summary>
        public static void HandleCreationEvent(object sender, EventArrivedEventArgs e)
        {
            ManagementBaseObject managementBaseObject = (ManagementBaseObject)e.NewEvent.GetPropertyValue("TargetInstance");
            string printerName = managementBaseObject.GetPropertyValue("__Path").ToString();
            printerName = managementBaseObject.GetPropertyValue("__Path").ToString().Substring(0, printerName.IndexOf(','));
            try
            {
                string status = managementBaseObject["Status"].ToString();
                Console.WriteLine("status " + status);
                Console.WriteLine("compare " + string.Compare(status, "paused").ToString());
                if (status == "Printing" || status == "Printed" || status == "paused" || status == "Error")
                {
                    return;
                }
            }
            catch
            {
            }
            Console.WriteLine("PrinterName By path " + printerName);
            int jobId = int.Parse(managementBaseObject.GetPropertyValue("JobId").ToString());
            // Outside any try, so a missing or short TimeSubmitted stops the handler before the
            // job is held.
            string timeSubmitted = managementBaseObject["TimeSubmitted"].ToString();
            DateTime submittedDate = GetDateFromStirngRubVer1_0(timeSubmitted);
            Log("SendEvent " + DateTime.Now.ToString("MM/dd/yyyy h:mm:ss:fff ") + CryptoHelper.DecryptResourceString(4566) + DateTime.Now.Millisecond + " [EventArrived]: _KioskPrintJobNotifier ___ " + managementBaseObject.GetPropertyValue("__Path")?.ToString() + ", JobId: " + managementBaseObject.GetPropertyValue("JobId")?.ToString() + ", Status: " + managementBaseObject.GetPropertyValue("Status")?.ToString());
            allCreatedJobs.Add(jobId);
            lstCreated.Add(jobId);
            // The job is held before the pause attempt, so if Pause fails here, the pause thread
            // tries again and drops the entry only when its own attempt fails too.
            lock (listOfCreatedAndPausedJobs)
            listOfCreatedAndPausedJobs.Add(new JobInPrinter
            {
                ID = jobId,
                PrinterName = printerName
            });
            try
            {
                // A job that has already left the queue makes GetJobById return null; the
                // resulting exception lands in the same catch as any other pause failure.
                GetJobById(printerName, jobId).Pause();
                Log("Paused");
            }
            catch (Exception)
            {
                Log("Already Pased");
            }
            // The JobInfo built here goes only to subscribers and is not added to JobsList.
            JobInfo jobInfo = PrintApi.GetJobInfo(printerName, jobId);
            jobInfo.Status = managementBaseObject["Status"].ToString();
            jobInfo.PrinterName = printerName;
            jobInfo.DocumentName = managementBaseObject.GetPropertyValue("BinName").ToString();
            Console.WriteLine("created " + managementBaseObject.GetPropertyValue("Name").ToString());
            LogJobInfo(jobInfo);
            PrintMyJobPages(printerName, jobId);
            if (jobCreated != null)
            {
                jobCreated(jobInfo);
            }
        }

        /// <summary>
        /// Builds its log line from a fresh PrintApi lookup, so every call queries the job again.
        /// </summary>
        private static void printInfoFromJob(string printerName, int jobId)
        {
            JobInfo jobInfo = PrintApi.GetJobInfo(printerName, jobId);
            Log("onAdd: jobId: " + jobId + ", Copies:" + jobInfo.Copies + ", TotalPages:" + jobInfo.TotalPages + ", PageSize:" + jobInfo.PageSize + ", Color:" + jobInfo.Color + ", Duplex:" + jobInfo.Duplex);
        }

        /// <summary>
        /// Same fields as printInfoFromJob, but taken from a JobInfo the caller already has.
        /// </summary>
        private static void LogJobInfo(JobInfo prtJob)
        {
            Log("onAdd: jobId: " + prtJob.Id + ", Copies:" + prtJob.Copies + ", TotalPages:" + prtJob.TotalPages + ", PageSize:" + prtJob.PageSize + ", Color:" + prtJob.Color + ", Duplex:" + prtJob.Duplex);
        }

        /// <summary>
        /// This modification handler reports a freshly built JobInfo for every modified job, with
        /// no host check and no JobsList lookup. Status defaults to an empty string when the
        /// property is null, so the Contains checks cannot throw.
        /// </summary>
        public static void HandleModifyEvent2(object sender, EventArrivedEventArgs e)
        {
            ManagementBaseObject managementBaseObject = (ManagementBaseObject)e.NewEvent.GetPropertyValue("TargetInstance");
            string printerName = managementBaseObject.GetPropertyValue("__Path").ToString();
            printerName = managementBaseObject.GetPropertyValue("__Path").ToString().Substring(0, printerName.IndexOf(','));
            int jobId = int.Parse(managementBaseObject.GetPropertyValue("JobId").ToString());
            string timeSubmitted = managementBaseObject["TimeSubmitted"].ToString();
            DateTime submittedDate = GetDateFromStirngRubVer1_0(timeSubmitted);
            Log("SendEvent " + DateTime.Now.ToString("MM/dd/yyyy h:mm:ss:fff ") + CryptoHelper.DecryptResourceString(4566) + DateTime.Now.Millisecond + " [EventArrived]: _KioskPrintJobNotifier ___ " + managementBaseObject.GetPropertyValue("__Path")?.ToString() + ", JobId: " + managementBaseObject.GetPropertyValue("JobId")?.ToString() + ", Status: " + managementBaseObject.GetPropertyValue("Status")?.ToString());
            Log("DateTime " + submittedDate);
            string status = "";
            if (managementBaseObject["Status"] != null)
            {
                status = managementBaseObject["Status"].ToString();
            }
            // True only for jobs HandleCreationEvent recorded whose status mentions neither
            // Printing nor Printed; the only effect is a Log call.
            if (!status.Contains("Printing") && !status.Contains("Printed") && allCreatedJobs.Contains(jobId))
            {
                Log("This is a resumed one by rob");
            }
            // Any failure here is swallowed, including a throwing subscriber, so nothing escapes
            // to the WMI thread; the log line after the event is then skipped.
            try
            {
                JobInfo jobInfo = PrintApi.GetJobInfo(printerName, jobId);
                jobInfo.Status = status;
                jobInfo.DocumentName = managementBaseObject.GetPropertyValue("BinName").ToString();
                if (jobModifed != null)
                {
                    jobModifed(jobInfo);
                }
                Log("jobId: " + jobId + ", Copies:" + jobInfo.Copies + ", TotalPages:" + jobInfo.TotalPages + ", PageSize:" + jobInfo.PageSize + ", Color:" + jobInfo.Color + ", Duplex:" + jobInfo.Duplex);
            }
            catch
            {
            }
        }
    }
}
