using System;
using System.IO;
using System.Linq;

namespace MMLibL
{
    /// <summary>
    /// The activity log: one time-stamped file per run in a Logs folder beside the program.
    /// </summary>
    public static class LogToFile
    {
        private static readonly object writing = new object();
        private static string runFile = "";

        private static string LogFolder => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");

        /// <summary>
        /// Opens this run's log, named after the executable keyword, and keeps only the newest
        /// logFileCountLimit logs of that program.
        /// </summary>
        public static void LogStart()
        {
            lock (writing)
            {
                Directory.CreateDirectory(LogFolder);
                string prefix = Variables.executableKeyword + "_";
                runFile = Path.Combine(LogFolder, prefix + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + Constants.logExt);
                var older = Directory.GetFiles(LogFolder, prefix + "*" + Constants.logExt)
                    .OrderByDescending(f => Path.GetFileName(f), StringComparer.Ordinal)
                    .Skip(Math.Max(Constants.logFileCountLimit - 1, 0));
                foreach (string file in older)
                    File.Delete(file);
                Write("Log of " + Variables.executableKeyword + " started");
            }
        }

        /// <summary>
        /// Adds a time-stamped line; the first line of a run without LogStart starts the log.
        /// </summary>
        public static void LogActivity(string text)
        {
            lock (writing)
            {
                if (runFile == "") LogStart();
                Write(text);
            }
        }

        public static void LogEnd(int exitCode)
        {
            lock (writing)
            {
                if (runFile == "") LogStart();
                Write("Log ended with exit code " + exitCode);
                runFile = "";
            }
        }

        private static void Write(string text)
        {
            string file = Variables.logFile == "" ? runFile : Path.Combine(LogFolder, Variables.logFile);
            File.AppendAllText(file, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + "  " + text + Environment.NewLine);
        }
    }
}
