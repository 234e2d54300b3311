using System;
using System.IO;

namespace MMLibL
{
    public static class Variables
    {
        /// <summary> Names the log files; the running program's name until a start driver sets it. </summary>
        public static string executableKeyword = Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName);
        /// <summary> A log file name set on the command line; it then takes the place of the run's own file. </summary>
        public static string logFile = "";
    }
}
