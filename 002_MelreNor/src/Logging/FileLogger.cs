/*
 * Appends single lines of diagnostic text to files under a shared log directory, which the static
 * constructor places in a fixed subfolder of the machine-wide application data folder. Each public
 * method first calls EnsureLogDirectory, then opens its target file for append, writes one line
 * and closes it. Any I/O error is swallowed, so it does not reach the caller. Lines go to one of
 * four kinds of file: the shared Debug.txt, a per-session file named on first use, a per-day file,
 * or a per-category file.
 */
using System;
using System.IO;

namespace Logging
{
    abstract class FileLogger
    {
        /// <summary>
        /// Empty until WriteSessionLog first runs and fills it with a timestamped name; assigning
        /// "" again makes the next call start a new file.
        /// </summary>
        public static string SessionLogPath;

        /// <summary>
        /// Base directory for every file; each method reads it on every call, so setting it before
        /// logging redirects all output.
        /// </summary>
        public static string LogDirectory;

        public static void WriteSessionLog(string message)
        {
            EnsureLogDirectory();
            // A null SessionLogPath skips this branch and then makes FileInfo throw, which the
            // catch swallows, so nothing is written.
            if (SessionLogPath == "")
            {
                // The name has one-second resolution, in the form
                // Debug.<year>-<month>-<day>-<hour>-<minute>-<second>.txt, and is kept until
                // SessionLogPath is reset.
                SessionLogPath = LogDirectory + "\\Debug." + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + ".txt";
            }
            try
            {
                FileInfo fileInfo = new FileInfo(SessionLogPath);
                // AppendText opens the file at its end and creates it if absent.
                StreamWriter streamWriter = fileInfo.AppendText();
                if (!fileInfo.Exists)
                    streamWriter = fileInfo.CreateText();
                streamWriter.WriteLine(message);
                streamWriter.Close();
                streamWriter.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes to the shared Debug.txt with the local time, the method name and
        /// exception.ToString(), which holds the type, message and stack trace. A null exception
        /// leaves the message part empty because string.Concat treats null as empty.
        /// </summary>
        public static void LogException(string method, Exception exception)
        {
            EnsureLogDirectory();
            string path = LogDirectory + "\\Debug.txt";
            try
            {
                FileInfo fileInfo = new FileInfo(path);
                StreamWriter streamWriter = fileInfo.AppendText();
                if (!fileInfo.Exists)
                    streamWriter = fileInfo.CreateText();
                streamWriter.WriteLine(string.Concat(DateTime.Now.ToString(), " Method = ", method, " Message = ", exception?.ToString(), "\n"));
                streamWriter.Close();
                streamWriter.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Echoes the message to the console with a prefix, but writes the bare message to
        /// Debug.txt.
        /// </summary>
        public static void LogConsole(string message)
        {
            Console.WriteLine("Debug Console: " + message);
            EnsureLogDirectory();
            string path = LogDirectory + "\\Debug.txt";
            try
            {
                FileInfo fileInfo = new FileInfo(path);
                StreamWriter streamWriter = fileInfo.AppendText();
                if (!fileInfo.Exists)
                    streamWriter = fileInfo.CreateText();
                streamWriter.WriteLine(message);
                streamWriter.Close();
                streamWriter.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes the local time and the given value under a MAC label to Debug.txt.
        /// </summary>
        public static void LogTimestamped(string mac)
        {
            EnsureLogDirectory();
            string path = LogDirectory + "\\Debug.txt";
            try
            {
                FileInfo fileInfo = new FileInfo(path);
                StreamWriter streamWriter = fileInfo.AppendText();
                if (!fileInfo.Exists)
                    streamWriter = fileInfo.CreateText();
                streamWriter.WriteLine(DateTime.Now.ToString() + " MAC = " + mac);
                streamWriter.Close();
                streamWriter.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Uses one file per calendar day, chosen from the local date at each call, so entries
        /// written after midnight go to the next day's file.
        /// </summary>
        public static void LogDaily(string message)
        {
            EnsureLogDirectory();
            string path = LogDirectory + "\\Debug." + DateTime.Today.ToString("yyyy-MM-dd") + ".txt";
            try
            {
                FileInfo fileInfo = new FileInfo(path);
                StreamWriter streamWriter = fileInfo.AppendText();
                if (!fileInfo.Exists)
                    streamWriter = fileInfo.CreateText();
                streamWriter.WriteLine(DateTime.Now.ToString() + " QRISPay: " + message);
                streamWriter.Close();
                streamWriter.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sends the method name, with a timestamp, to the fixed category file built from the
        /// constant category passed below.
        /// </summary>
        public static void LogCategory(string method)
        {
            EnsureLogDirectory();
            WriteToCategoryFile(method, "QRISPay");
        }

        private static void WriteToCategoryFile(string method, string category)
        {
            EnsureLogDirectory();
            string path = LogDirectory + "\\Debug." + category + ".txt";
            try
            {
                FileInfo fileInfo = new FileInfo(path);
                StreamWriter streamWriter = fileInfo.AppendText();
                if (!fileInfo.Exists)
                    streamWriter = fileInfo.CreateText();
                streamWriter.WriteLine(DateTime.Now.ToString() + " Method = " + method);
                streamWriter.Close();
                streamWriter.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns true when the directory exists or was just created, and false if creation threw.
        /// The writers carry on either way, and their own catch absorbs the error that follows.
        /// </summary>
        public static bool EnsureLogDirectory()
        {
            if (Directory.Exists(LogDirectory))
                return true;
            try
            {
                Directory.CreateDirectory(LogDirectory);
                return true;
            }
            catch
            {
                return false;
            }
        }

        static FileLogger()
        {
            SessionLogPath = "";
            LogDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\Kiosk\\log";
        }
    }
}
