namespace MMLibL
{
    public static class Constants
    {
        public const string logExt = ".log";
        /// <summary> How many log files of a program the Logs folder keeps. </summary>
        public static int logFileCountLimit = 20;
    }
}
