// Stand-in for Windows' System.Printing (absent under Mono): the print server, its queues and
// their jobs, with only the members the kiosk calls, doing the work through the CUPS command
// line tools (lpstat, lpq, cancel). As on Windows, the server, queues and collections are
// disposable; here they hold no handle, so Dispose releases nothing.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace System.Printing
{
    [Flags]
    public enum PrintQueueStatus
    {
        /// <summary>
        /// Only two flags here; the Windows enum also has Paused, Error, PaperJam and many more.
        /// </summary>
        None = 0,
        PaperOut = 16
    }

    public class PrintServer : IDisposable
    {
        public void Dispose()
        {
        }

        public PrintQueueCollection GetPrintQueues()
        {
            List<PrintQueue> queues = new List<PrintQueue>();
            string output;
            if (Cups.TryRun("lpstat", "-e", out output))
            {
                foreach (string line in output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    queues.Add(new PrintQueue(this, line.Trim()));
                }
            }
            return new PrintQueueCollection(queues);
        }

        public PrintQueue GetPrintQueue(string printQueueName)
        {
            // Like Windows, an unknown queue name throws.
            Cups.Run("lpstat", "-p " + Cups.Quote(printQueueName));
            return new PrintQueue(this, printQueueName);
        }
    }

    public class PrintQueueCollection : ReadOnlyCollection<PrintQueue>, IDisposable
    {
        internal PrintQueueCollection(List<PrintQueue> queues) : base(queues)
        {
        }

        public void Dispose()
        {
        }
    }

    public class PrintQueue : IDisposable
    {
        public void Dispose()
        {
        }

        /// <summary>
        /// Unlike Windows, which opens the queue here and throws on an unknown name, this
        /// constructor checks nothing and ignores printServer.
        /// </summary>
        public PrintQueue(PrintServer printServer, string printQueueName)
        {
            Name = printQueueName;
        }

        public string Name { get; private set; }

        /// <summary>
        /// Read from the queue's CUPS alerts; an unknown queue throws.
        /// </summary>
        public PrintQueueStatus QueueStatus
        {
            // Runs lpstat on every read, where Windows returns the status cached until Refresh.
            // Only PaperOut is ever reported.
            get
            {
                string output = Cups.Run("lpstat", "-l -p " + Cups.Quote(Name));
                return output.Contains("media-empty") ? PrintQueueStatus.PaperOut : PrintQueueStatus.None;
            }
        }

        public PrintJobInfoCollection GetPrintJobInfoCollection()
        {
            // lpq -l gives "owner: rank [job N host]" followed by a line with the full job name and size.
            List<PrintSystemJobInfo> jobs = new List<PrintSystemJobInfo>();
            string[] lines = Cups.Run("lpq", "-l -P " + Cups.Quote(Name)).Split('\n');
            for (int i = 0; i + 1 < lines.Length; i++)
            {
                Match head = Regex.Match(lines[i], @"^\S+: \S+\s+\[job (\d+) ");
                if (!head.Success)
                    continue;
                Match name = Regex.Match(lines[i + 1], @"^\s+(.*?)\s+\d+ bytes");
                jobs.Add(new PrintSystemJobInfo(this, int.Parse(head.Groups[1].Value), name.Success ? name.Groups[1].Value : ""));
            }
            return new PrintJobInfoCollection(jobs);
        }
    }

    public class PrintJobInfoCollection : ReadOnlyCollection<PrintSystemJobInfo>, IDisposable
    {
        internal PrintJobInfoCollection(List<PrintSystemJobInfo> jobs) : base(jobs)
        {
        }

        public void Dispose()
        {
        }
    }

    public class PrintSystemJobInfo
    {
        private readonly PrintQueue queue;
        private readonly int jobIdentifier;

        internal PrintSystemJobInfo(PrintQueue queue, int jobIdentifier, string name)
        {
            this.queue = queue;
            this.jobIdentifier = jobIdentifier;
            Name = name;
        }

        public string Name { get; private set; }

        public void Cancel()
        {
            Cups.Run("cancel", Cups.Quote(queue.Name + "-" + jobIdentifier));
        }
    }

    internal static class Cups
    {
        internal static string Quote(string value)
        {
            return "\"" + value.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        internal static bool TryRun(string fileName, string arguments, out string output)
        {
            ProcessStartInfo startInfo = new ProcessStartInfo(fileName, arguments);
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            startInfo.EnvironmentVariables["LC_ALL"] = "C";
            using (Process process = Process.Start(startInfo))
            {
                process.StandardError.ReadToEndAsync();
                output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode == 0;
            }
        }

        internal static string Run(string fileName, string arguments)
        {
            string output;
            if (!TryRun(fileName, arguments, out output))
                throw new InvalidOperationException(fileName + " " + arguments + " failed");
            return output;
        }
    }
}
