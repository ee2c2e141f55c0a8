using System;
using System.Linq;
using System.Printing;
using System.Threading;
using Licensing.Crypto;
using Logging;

namespace MelreNor.Print {
    public static class PrintCatch {
        private static bool isRunning;

        /// <summary>
        /// Fungsi untuk mematikan loopPrinter yg menyala setiap 1 ms 
        /// </summary>
        public static void Stop() {
            isRunning = false;
        }

        /// <summary>
        /// Usage Example :
        /// 
        /// PrintCatch.StartCatcher();
        /// </summary>
        public static void StartCatcher() {
            Thread catcherThread = new Thread(CatcherWorker.ThreadEntry ?? (CatcherWorker.ThreadEntry = new ThreadStart(CatcherWorker.Instance.CatchLoop)));
            // Background, so this thread does not keep the process alive on exit.
            catcherThread.IsBackground = true;
            catcherThread.Start();
        }

        /// <summary>
        /// Stop is final: nothing sets this back to true, so a StartCatcher call after Stop returns
        /// from its loop at once.
        /// </summary>
        static PrintCatch() {
            isRunning = true;
        }

        [Serializable]
        private sealed class CatcherWorker {
            public static readonly CatcherWorker Instance;

            public static Func<PrintQueue, Boolean> QueueFilter;

            public static ThreadStart ThreadEntry;

            public CatcherWorker() {
            }

            /// <summary>
            /// Jobs on these four queues are never cancelled.
            /// </summary>
            internal Boolean IsMonitoredQueue(PrintQueue queue) {
                return (queue.Name != CryptoHelper.DecryptResourceString(8562)) && (queue.Name != CryptoHelper.DecryptResourceString(11076)) && (queue.Name != CryptoHelper.DecryptResourceString(59256)) && (queue.Name != CryptoHelper.DecryptResourceString(11100));
            }

            static CatcherWorker() {
                Instance = new CatcherWorker();
            }

            internal void CatchLoop() {
                // A queue that cannot be read (a printer removed meanwhile) is logged and skipped.
                // Any other exception ends the loop for good; it is only logged and the thread
                // exits. The queues and job lists read on each pass are disposed after it.
                try {
                    PrintServer server = new PrintServer();
                    while (isRunning) {
                        Thread.Sleep(1);
                        using (PrintQueueCollection queues = server.GetPrintQueues())
                        foreach (PrintQueue queue in queues.Where(QueueFilter ?? (QueueFilter = new Func<PrintQueue, Boolean>(Instance.IsMonitoredQueue)))) {
                            try {
                                using (PrintQueue jobQueue = server.GetPrintQueue(queue.Name))
                                using (PrintJobInfoCollection jobs = jobQueue.GetPrintJobInfoCollection())
                                foreach (PrintSystemJobInfo job in jobs) {
                                    // Only jobs whose name ends with this suffix are kept; every
                                    // other job on a monitored queue is cancelled.
                                    if (!job.Name.EndsWith(CryptoHelper.DecryptResourceString(2564))) {
                                        try {
                                            // A failed cancel is logged and the next job is still
                                            // checked.
                                            job.Cancel();
                                        } catch (Exception ex) {
                                            FileLogger.LogException(CryptoHelper.DecryptResourceString(61504) + queue.Name, ex);
                                        }
                                    }
                                }
                            } catch (Exception ex) {
                                FileLogger.LogException(CryptoHelper.DecryptResourceString(61548) + queue.Name, ex);
                            }
                        }
                    }
                } catch (Exception ex) {
                    FileLogger.LogException(CryptoHelper.DecryptResourceString(61548), ex);
                }
            }
        }
    }
}
