namespace MMLibIdle
{
    public static class Constants
    {
        public const string applicationName = "Idle Apps";
        public const string copyright = MMLibD.Constants.copyright;
        public const string finalMessage = "Finished, closing...";
        /// <summary> How long the final message stays, in milliseconds. </summary>
        public const int finalWait = 3000;
    }
}
