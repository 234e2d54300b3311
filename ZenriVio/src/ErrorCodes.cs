/*
 * Collects the short error tags that startup code appends to its user-facing installation error
 * messages, each a code wrapped as "(MMnnnn)". The comments group the tags by hundreds according
 * to startup stage. Callers add a constant after "Application installation error! Contact your
 * administrator.  " and also copy it into a FailedLocation field, so changing a value changes both
 * the displayed text and the stored failure location.
 */
namespace ZenriVio
{
    internal static class ErrorCodes
    {

        public const string Msg_ErrorCode_MM9999 = "(MM9999)";  // universal (every app) fatal

        // MM2100 - Preferences Errors

        public const string Msg_ErrorCode_MM2101 = "(MM2101)";
        public const string Msg_ErrorCode_MM2102 = "(MM2102)";
        public const string Msg_ErrorCode_MM2103 = "(MM2103)";

        /// <summary>
        /// Returned by StartupLoadStartupFile when a database entry has a purpose outside its six
        /// accepted values.
        /// </summary>
        public const string Msg_ErrorCode_MM2104 = "(MM2104)";
        public const string Msg_ErrorCode_MM2105 = "(MM2105)";
        public const string Msg_ErrorCode_MM2106 = "(MM2106)";
        public const string Msg_ErrorCode_MM2107 = "(MM2107)";
        public const string Msg_ErrorCode_MM2108 = "(MM2108)";
        public const string Msg_ErrorCode_MM2109 = "(MM2109)";
        public const string Msg_ErrorCode_MM2110 = "(MM2110)";
        public const string Msg_ErrorCode_MM2111 = "(MM2111)";
        public const string Msg_ErrorCode_MM2112 = "(MM2112)";
        public const string Msg_ErrorCode_MM2113 = "(MM2113)";
        public const string Msg_ErrorCode_MM2114 = "(MM2114)";
        public const string Msg_ErrorCode_MM2115 = "(MM2115)";
        public const string Msg_ErrorCode_MM2116 = "(MM2116)";
        public const string Msg_ErrorCode_MM2117 = "(MM2117)";


        // MM2300 - Command Line Errors

        public const string Msg_ErrorCode_MM2301 = "(MM2301)";


        // MM2400 - Startup File Errors

        public const string Msg_ErrorCode_MM2401 = "(MM2401)";
        public const string Msg_ErrorCode_MM2402 = "(MM2402)";
        public const string Msg_ErrorCode_MM2403 = "(MM2403)";
        

        // MM2500 - License Agreement Errors

        public const string Msg_ErrorCode_MM2501 = "(MM2501)";
        public const string Msg_ErrorCode_MM2502 = "(MM2502)";


        // MM2600 - Startup Account Errors

        public const string Msg_ErrorCode_MM2601 = "(MM2601)";
        public const string Msg_ErrorCode_MM2602 = "(MM2602)";
        public const string Msg_ErrorCode_MM2603 = "(MM2603)";
        public const string Msg_ErrorCode_MM2604 = "(MM2604)";
        public const string Msg_ErrorCode_MM2605 = "(MM2605)";
        /// <summary>
        /// StartupLicenseAgreement writes this same tag as a literal in its failure message rather
        /// than reading this constant, so the two must be changed together.
        /// </summary>
        public const string Msg_ErrorCode_MM2606 = "(MM2606)";

        public const string Msg_ErrorCode_MM2610 = "(MM2610)";
        public const string Msg_ErrorCode_MM2611 = "(MM2611)";
        public const string Msg_ErrorCode_MM2612 = "(MM2612)";
        
        public const string Msg_ErrorCode_MM2613 = "(MM2613)";
        public const string Msg_ErrorCode_MM2614 = "(MM2614)";
        public const string Msg_ErrorCode_MM2615 = "(MM2615)";


        // MM2700 - Free Error (use it if needed)
        public const string Msg_ErrorCode_MM2701 = "(MM2701)";
        public const string Msg_ErrorCode_MM2702 = "(MM2702)";


        /// <summary>
        /// Used by StartupLoadPreferences when reading the preference data fails; it is the only
        /// tag here that sits outside the commented groups.
        /// </summary>
        public const string Msg_ErrorCode_MM2801 = "(MM2801)";
    }
}
