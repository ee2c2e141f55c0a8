using System;
using System.IO;

namespace LocalSaferServer
{
    /// <summary>
    /// Writes the service's log to the console and to Server.log in the data folder.
    /// </summary>
    public static class Logger
    {
        static readonly object sync = new object();

        public static void Log(string message)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message;
            lock (sync)
            {
                Console.WriteLine(line);
                try
                {
                    File.AppendAllText(Globals.appDataFolder + "Server.log", line + Environment.NewLine);
                }
                catch (Exception)
                {
                    // The console line stays the record when the file can't be written.
                }
            }
        }

        public static void LogError(string message, Exception ex)
        {
            Log(message + ": " + ex);
        }
    }
}
