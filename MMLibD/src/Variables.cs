using System;

namespace MMLibD
{
    /// <summary>
    /// Values kept for the life of the process.
    /// </summary>
    public static class Variables
    {
        /// <summary> When this run started; emptyDate until the session is established. </summary>
        public static DateTime runSession = Constants.emptyDate;
        public static bool clientIsWindowsApp = false;
    }
}
