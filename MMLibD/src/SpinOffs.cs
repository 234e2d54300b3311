using System;
using System.Diagnostics;
using System.IO;

namespace MMLibD
{
    /// <summary>
    /// Starts one of the suite's apps, found beside the launcher, and stops it again.
    /// </summary>
    public class SpinOffs
    {
        private Process process = null;
        private string appName = "";

        /// <summary>
        /// Starts &lt;keyword&gt;.exe from the launcher's folder (the name matched without regard to
        /// case) with the parameters. False with a message when the app is not installed or fails
        /// to start; verbose then holds the error's text, if there is one.
        /// </summary>
        public bool SpinMine(string keyword, string parameters, out string message, out string verbose)
        {
            message = verbose = "";
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            string file = null;
            foreach (string candidate in Directory.GetFiles(folder, "*.exe"))
                if (string.Equals(Path.GetFileNameWithoutExtension(candidate), keyword, StringComparison.OrdinalIgnoreCase))
                    file = candidate;
            if (file == null)
            {
                message = "This app is not installed!";
                return false;
            }
            appName = Path.GetFileNameWithoutExtension(file);
            try
            {
                ProcessStartInfo start = new ProcessStartInfo(file, parameters);
                start.UseShellExecute = false;
                start.WorkingDirectory = folder;
                process = Process.Start(start);
                message = "'" + appName + "' was started";
                return true;
            }
            catch (Exception ex)
            {
                message = "'" + appName + "' could not be started!";
                verbose = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Stops the app this instance started. False when none was started; true with a message
        /// when it had already ended.
        /// </summary>
        public bool Kill(out string message, out string verbose)
        {
            message = verbose = "";
            if (process == null)
            {
                message = "This app was not started!";
                return false;
            }
            try
            {
                if (process.HasExited)
                {
                    message = "'" + appName + "' had already ended";
                    return true;
                }
                process.Kill();
                process.WaitForExit();
                message = "'" + appName + "' was stopped";
                return true;
            }
            catch (Exception ex)
            {
                message = "'" + appName + "' could not be stopped!";
                verbose = ex.Message;
                return false;
            }
        }
    }
}
