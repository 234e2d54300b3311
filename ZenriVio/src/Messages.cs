/*
 * User-facing message texts kept in one place. Msg_ExportError and Msg_StartupFailed are public.
 * The rest are internal, so only this assembly can use them.
 */
using MMLibD;
using MMLibW;

namespace ZenriVio
{
    public static class Messages
    {
        public const string Msg_ExportError = "Export failed; you may not have 'write' privilage to the target location.";
        internal const string Msg_DuplicateSession = "Another instance of this application is already running!";
        internal const string Msg_InvalidCommandLine = "The command line is invalid and cannot continue!";
        internal const string Msg_InstallationError = "Software installation is in error!";
        internal const string Msg_InstallationIncomplete = "Software installation is incomplete!";
        internal const string Msg_LicenseLocked = "This software license is locked!";
        internal const string Msg_InvalidStartFile = "Start file is in error cannot continue!";
        internal const string Msg_FileLocked = "The 'save to' file is in use (is locked), saving is skipped, close file and try again!";
        internal const string Msg_InvalidInstallation = "Application installation error! Contact your administrator.";
        public const string Msg_StartupFailed = "Application startup failed! Contact your administrator.";
        /// <summary>
        /// This is a static field rather than a const because it joins in a runtime value. It is
        /// built once, when the class is first initialized, so later changes to executableName do
        /// not reach it.
        /// </summary>
        public static string Msg_Exit = "Do you want to Exit " + MMLibW.Variables.executableName + "?";
    }
}
