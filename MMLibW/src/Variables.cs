namespace MMLibW
{
    /// <summary>
    /// The running application and executable, as the web services and the message log name them.
    /// </summary>
    public static class Variables
    {
        public static string applicationName = "";
        public static int applicationId = -1;
        public static string executableName = "";
        public static int executableId = -1;
        public static string applicationKeyword = "";
        public static string executableKeyword = "";
        public static string applicationDescription = "";
        public static string executableDescription = "";
    }
}
