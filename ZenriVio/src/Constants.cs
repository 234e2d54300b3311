/*
 * Holds the string and number values shared across the applications, plus a few static values
 * worked out once, when the class is first used. Static initializers run in source order. The
 * build time is read from the file of the assembly that contains this class and formatted into
 * applicationDate. It is then passed to Functions.VersionReleaseString, which returns the combined
 * text and overwrites version and release through its out parameters, and versionReleaseShort
 * formats those two results. The entry assembly's location separately yields the folder, file name
 * and base name. Const members are copied into calling assemblies at compile time, while static
 * ones are read at run time and can be reassigned.
 */
using MMLibD;
using MMLibJ;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace ZenriVio
{
    ///<summary>
    ///The Constants class is a collection of string and integer values 
    ///used to all applications and used across the entire operating 
    ///sessions.
    ///</summary>
    public static class Constants
    {
        #region MMLibrary Values

        /// <summary>
        /// Being const, this text is built into every assembly that reads it, so a new value
        /// reaches other assemblies only after they are recompiled.
        /// </summary>
        public const string zenriVioVersion = "2024.0.1.0";

        /// <summary>
        /// Static rather than const, so the name is read at run time and any code in the process
        /// can reassign it.
        /// </summary>
        public static string softwareName = "DalraDor Library";

        /// <summary> The Last Write Time (Date) Stamp for the application executable file. </summary>
        public static DateTime appDateTime = new FileInfo(Assembly.GetExecutingAssembly().Location).LastWriteTime;
        /// <summary> A string presentation of the appDateTime. </summary>
        public static string applicationDate = appDateTime.ToString();

        /// <summary> The version number obtained from the application executable file Last Write Time. </summary>
        public static decimal version = 1.0M;
        /// <summary> The release number obtained from the application executable file Last Write Time. </summary>
        public static decimal release = 1.0M;
        /// <summary> The string representation of the combined version and release number. </summary>
        public static string versionRelease = Functions.VersionReleaseString(appDateTime, out version, out release);
        /// <summary>
        /// This must stay below versionRelease, because the out parameters of that call set version
        /// and release; placed earlier, it would format the 1.0 defaults. The 0000 pattern pads the
        /// whole number to four digits, and 00.00 gives two digits on each side of the point. A
        /// version of 7 and a release of 3.5 therefore give 0007.03.50, with the inner separator
        /// taken from the current culture.
        /// </summary>
        public static string versionReleaseShort = $"{version:0000}.{release:00.00}";

        /// <summary> The full path and file name of the current application's main assembly (native EXE File). </summary>
        public static string applicationFileLocation = Assembly.GetEntryAssembly().Location;
        /// <summary> The folder path of the current application's main assembly (native EXE File). </summary>
        public static string applicationPath = Path.GetDirectoryName(applicationFileLocation) + @"\";
        /// <summary> The file name of the current application's main assembly (native EXE File). </summary>
        public static string applicationFileName = Path.GetFileName(applicationFileLocation);
        /// <summary> The base file name of the current application's main assembly (native EXE File). </summary>
        public static string applicationFileOnly = Path.GetFileNameWithoutExtension(applicationFileLocation);

        /// <summary> The number of log files to keep in the Administrator bin\Logs directory. </summary>
        public static int logFileCountLimit = 20;

        /// <summary>
        /// A fixed literal that does not follow the build configuration; the trailing comment names
        /// the one other value it is meant to hold.
        /// </summary>
        public const string debugOrRelease = "Debug"; // or "Release"

        /// <summary>
        /// Each format number starts at 1; being const, a raised value reaches other assemblies
        /// only when they are rebuilt, so a writer and a reader compiled at different times can
        /// disagree.
        /// </summary>
        public const int startupFileVersion = 1;
        public const int accountVersion = 1;
        public const int preferencesVersion = 1;

        /// <summary>
        /// Six page addresses on one site root; none is built from another, so moving the site
        /// means editing each one.
        /// </summary>
        public const string urlDalraDorWebsite = "https://vendor-site.example";
        public const string urlDalraDorContact = "https://vendor-site.example/Home/Contact";
        public const string urlDalraDorAgreement = "https://vendor-site.example/Legal/LicenseAgreement";
        public const string urlDalraDorPrivacy = "https://vendor-site.example/Legal/PrivacyPolicy";
        public const string urlDalraDorUseTerms = "https://vendor-site.example/Legal/UseTerms";
        public const string urlDalraDorFreeware = "https://vendor-site.example/Legal/FreewareAgreement";

        // command line application keywords
        public const string appBatchAdminKeyword = "mmbatchadmin";
        /// <summary>
        /// Every command line keyword here is lower case, so a case-sensitive comparison matches
        /// only lower-case input.
        /// </summary>
        public const string appBatchMessagesKeyword = "mmbatchmessages";
        public const string appBatchCountersKeyword = "mmbatchcounters";
        public const string appBatchDashboardKeyword = "mmbatchdashboard";
        public const string appDBBackupKeyword = "mmdbbackup";
        public const string appDBRestoreKeyword = "mmdbrestore";

        // foreground application keywords
        public const string appAutoAdminKeyword = "mmautoadmin";
        /// <summary>
        /// The foreground keywords use the same lower-case mm prefix style as the batch ones above.
        /// </summary>
        public const string appAutoDashboardKeyword = "mmautodashboard";
        public const string appAutoDesignerKeyword = "mmautodesigner";
        public const string appAutoLauncherKeyword = "mmautolauncher";
        public const string appAutoReporterKeyword = "mmautoreporter";
        public const string appAutoServiceKeyword = "mmautoservice";

        public const string appIdleKeyword = "mmidle";
        /// <summary>
        /// Unlike mmidle, mmidlecar and mmidletime, these four carry no mm prefix, so matching by
        /// prefix would not find them.
        /// </summary>
        public const string appIdleAppsKeyword = "tellevex";
        public const string appIdleBirdKeyword = "quarorel";
        public const string appIdleCarKeyword = "mmidlecar";
        public const string appIdleTimeKeyword = "mmidletime";
        public const string appIdleBrowserKeyword = "aldetro";
        public const string appIdlePlayerKeyword = "telsalor";

        public const string appMMAdminKeyword = "mmadmin";
        public const string appMMAdminReporterKeyword = "mmadminreporter";

        public const string appP2PDeveloperKeyword = "p2pdeveloper";
        public const string appP2PIntegrationKeyword = "p2pintegration";
        public const string appP2PBatchKeyword = "p2pbatch";
        public const string appP2PManagerKeyword = "p2pmanager";
        public const string appP2PAdminKeyword = "p2padmin";
        /// <summary>
        /// The only P2P keyword that does not begin with p2p.
        /// </summary>
        public const string appP2PLauncherKeyword = "mmtoolsp2plauncher";

        public const string appWavesKeyword = "mmwaves";

        public const string appSynthesizerKeyword = "mmsynthesizer";

        public const string appSigninKeyword = "mmsignin";
        public const string appDiagnosticsKeyword = "mmdiagnostics";
        public const string appConfiguratorKeyword = "mmconfigurator";

        #region Application Server Values

        /// <summary>
        /// The client plan has the same text as databaseKeywordClient, so the two cannot be told
        /// apart by value alone.
        /// </summary>
        public const string accountPlanAdmin = "admin";
        public const string accountPlanClient = "client";

        /// <summary>
        /// The MySQL access value has the same text as fileTypeMySQLKeyword below.
        /// </summary>
        public const string dataAccessViaSqlServer = "sqlserver";
        public const string dataAccessViaMySQL = "mysql";
        public const string dataAccessViaService = "service";

        /// <summary>
        /// Fixed counts, the admin one 15 higher than the user one; as consts they are inlined into
        /// callers.
        /// </summary>
        public const int startupUserLineCount = 27;
        public const int startupAdminLineCount = 42;

        #endregion Application Server Values

        #region Database Values

        /// <summary>
        /// Purpose codes are upper case, unlike the lower-case keyword groups in this class.
        /// </summary>
        public const string databasePurposeMM = "MM";
        public const string databasePurposeDev = "DEV";
        public const string databasePurposeUAT = "UAT";
        public const string databasePurposeProd = "PROD";
        public const string databasePurposeAdmin = "ADMIN";
        public const string databasePurposeWeb = "WEB";

        /// <summary>
        /// The list starts empty, and nothing here adds the six purpose constants above; being a
        /// static mutable list, every user shares the same instance.
        /// </summary>
        public static List<string> databasePurposes = new List<string>();

        /// <summary>
        /// Four value and description pairs, where each description begins with its value. The
        /// value can be read back as the text before the first space: SSPI (Windows Authentication)
        /// gives SSPI.
        /// </summary>
        public const string dbSecurityFalse = "False";
        public const string dbSecurityFalseDesc = "False (SQL Server Authentication)";
        /// <summary>
        /// SSPI and Yes both stand for Windows login, and False and No for a login held by the
        /// database, as their descriptions state.
        /// </summary>
        public const string dbSecuritySSPI = "SSPI";
        public const string dbSecuritySSPIDesc = "SSPI (Windows Authentication)";
        public const string dbSecurityYes = "Yes";
        public const string dbSecurityYesDesc = "Yes (Windows Authentication)";
        public const string dbSecurityNo = "No";
        public const string dbSecurityNoDesc = "No (Database Authentication)";
        public const string dbMySqlWindowsUid = "auth_windows";

        /// <summary>
        /// The main database name is mixed case, while the role keywords below are all lower case.
        /// </summary>
        public const string databaseNameMain = "MMMain";

        /// <summary>
        /// Nine role keywords in all; Variables keeps connection, name, server and purpose fields
        /// for seven of them, with none for automation or batch.
        /// </summary>
        public const string databaseKeywordMain = "main";
        public const string databaseKeywordAutomation = "automation";
        public const string databaseKeywordBatch = "batch";
        public const string databaseKeywordHistory = "history";
        public const string databaseKeywordMonitor = "monitor";
        public const string databaseKeywordGold = "gold";
        public const string databaseKeywordIntegration = "integration";
        public const string databaseKeywordSystem = "system";
        public const string databaseKeywordClient = "client";

        /// <summary>
        /// Static, so either timeout can be changed at run time; the extended value is five times
        /// the normal one, 300 against 60.
        /// </summary>
        public static int databaseCommandTimeout = 60;
        public static int databaseExtendedTimeout = 300;

        #endregion Database Values

        #region Export Values

        /// <summary>
        /// Export choices are mixed-case words, so a case-sensitive comparison must use the same
        /// casing.
        /// </summary>
        public const string exportPrint = "Print";
        public const string exportCSVFile = "CSV";
        public const string exportExcelFile = "Excel";
        public const string exportWorksheet = "Worksheet";
        public const string exportCancel = "";

        #endregion Export Values

        #region Backup Values

        /// <summary>
        /// Three lower-case modes for older backups.
        /// </summary>
        public const string backupDeleteOlder = "delete";
        public const string backupDeleteAsk = "ask";
        public const string backupDeleteNone = "none";

        #endregion Backup Values

        #region WinService Values

        /// <summary>
        /// The executable and service name have the same text but are kept as separate constants,
        /// so one can change without the other.
        /// </summary>
        public const string winServiceExe = "MMWinService";

        public const string winServiceName = "MMWinService";

        /// <summary>
        /// Six consecutive codes from 220 to 225; Windows delivers custom service commands only in
        /// the range 128 to 255, so any code sent that way has to stay inside it.
        /// </summary>
        public const int winServiceStart = 220;
        public const int winServiceStop = 221;
        public const int winServiceRestart = 222;
        public const int winServicePause = 223;
        public const int winServiceContinue = 224;
        public const int winServiceGiveStats = 225;

        /// <summary>
        /// In milliseconds: 60 × 1000 = 60000, 5 × 60000 = 300000 and 60 × 60000 = 3600000; static,
        /// so the timers can be changed at run time.
        /// </summary>
        public static int winServiceMinTimer = 60000; // one minute
        public static int winServiceDefaultTimer = 300000; // five minutes
        public static int winServiceSlowTimer = 3600000; // one hour

        #endregion WinService Values

        #region Windows and Dialog Boxes Values

        /// <summary>
        /// Zero-padded fields in year-to-second order on a 24-hour clock, so formatted times sort
        /// as text in time order.
        /// </summary>
        public const string showDateFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// The three state values match the member names of the WPF WindowState enum, so a state
        /// written with ToString can be read back with Enum.Parse.
        /// </summary>
        public const string windowStateKeyword = "WindowState";
        public const string windowMaximizedKeyword = "Maximized";
        public const string windowMinimizedKeyword = "Minimized";
        public const string windowNormalKeyword = "Normal";
        /// <summary>
        /// One keyword for each window bound: top, left, width and height.
        /// </summary>
        public const string windowTopKeyword = "WindowTop";
        public const string windowLeftKeyword = "WindowLeft";
        public const string windowWidthKeyword = "WindowWidth";
        public const string windowHeightKeyword = "WindowHeight";

        /// <summary>
        /// The same state and bounds set as the window keywords, with an Instructions prefix;
        /// Variables holds the matching fields, starting empty and at 0.
        /// </summary>
        public const string instructionsStateKeyword = "InstructionsState";
        public const string instructionsTopKeyword = "InstructionsTop";
        public const string instructionsLeftKeyword = "InstructionsLeft";
        public const string instructionsWidthKeyword = "InstructionsWidth";
        public const string instructionsHeightKeyword = "InstructionsHeight";

        /// <summary>
        /// A single keyword for the path a file dialog uses.
        /// </summary>
        public const string fileDialogPathKeyword = "FileDialogPath";

        /// <summary>
        /// Minimum sizes are const, but the maximums are static and start equal to them, so only
        /// the maximums can be raised at run time.
        /// </summary>
        public const double applicationMinimumWidth = 1024;
        public const double applicationMinimumHeight = 744;
        public static double applicationMaximumWidth = 1024;
        public static double applicationMaximumHeight = 744;

        #endregion Windows and Dialog Boxes Values

        #region Instructions Values

        /// <summary>
        /// Five group keywords, followed by eight what-is keywords, all mixed case.
        /// </summary>
        public const string instrGroupInstructionKeyword = "GroupInstruction";
        public const string instrGroupVideoKeyword = "GroupVideo";
        public const string instrGroupFigureKeyword = "GroupFigure";
        public const string instrGroupBrowserKeyword = "GroupBrowser";
        public const string instrGroupReferenceKeyword = "GroupReference";

        public const string instrWhatIsInstructionKeyword = "WhatIsInstruction";
        public const string instrWhatIsYouTubeKeyword = "WhatIsYouTube";
        public const string instrWhatIsVideoKeyword = "WhatIsVideo";
        public const string instrWhatIsImageKeyword = "WhatIsImage";
        public const string instrWhatIsPDFKeyword = "WhatIsPDF";
        public const string instrWhatIsFlowchartKeyword = "WhatIsFlowchart";
        public const string instrWhatIsReferenceKeyword = "WhatIsReference";
        public const string instrWhatIsBrowserKeyword = "WhatIsBrowser";

        #endregion Instructions Values

        #region Counter Values

        /// <summary>
        /// Counter keywords are lower case except remoteErrorlog, and most come in web and local
        /// pairs.
        /// </summary>
        public const string counterKwPatchDeletes = "patchdelete";
        public const string counterKwPatchUpdates = "patchupdate";

        public const string counterKwNewHackersWeb = "hackerweb";
        public const string counterKwUpdateHackers = "hackerlocal";

        public const string counterKwIPWeb = "ipaddressweb";
        public const string counterKwIPLocal = "ipaddresslocal";
        public const string counterKwIPUsed = "ipaddressused";
        public const string counterKwIPLookup = "ipaddresslookup";

        /// <summary>
        /// Domain and page hits follow the same five-part pattern: web, local, minimum web, minimum
        /// local and download.
        /// </summary>
        public const string counterKwDomainWeb = "domainhitsweb";
        public const string counterKwDomainLocal = "domainhitslocal";
        public const string counterKwDomainMinWeb = "domainhitsminweb";
        public const string counterKwDomainMinLocal = "domainhitsminlocal";
        public const string counterKwDomainDownloaded = "domainhitsdownload";

        public const string counterKwPageWeb = "pagehitsweb";
        public const string counterKwPageLocal = "pagehitslocal";
        public const string counterKwPageMinWeb = "pagehitsminweb";
        public const string counterKwPageMinLocal = "pagehitsminlocal";
        public const string counterKwPageDownloaded = "pagehitsdownload";

        public const string counterKwMonitorErrorLog = "monitorerrorlog";
        public const string counterKwClientMessages = "clientmessagedownload";

        public const string counterKwBlogs = "blogdownload";
        public const string counterKwBlogComments = "blogcommentdownload";

        public const string counterKwRecipeLog = "recipelogdownload";
        /// <summary>
        /// The only counter keyword with an upper-case letter; a case-sensitive lookup must use it
        /// exactly as written.
        /// </summary>
        public const string counterKwRemoteErrorLog = "remoteErrorlog";

        #endregion Counter Values

        #region Preference Values

        /// <summary>
        /// Launcher and service polling and refresh are each split into separate hours, minutes and
        /// seconds keywords.
        /// </summary>
        public const string preferenceLauncherPollingHoursKeyword = "LauncherPollingHours";
        public const string preferenceLauncherPollingMinutesKeyword = "LauncherPollingMinutes";
        public const string preferenceLauncherPollingSecondsKeyword = "LauncherPollingSeconds";
        public const string preferenceLauncherRefreshHoursKeyword = "LauncherRefreshHours";
        public const string preferenceLauncherRefreshMinutesKeyword = "LauncherRefreshMinutes";
        public const string preferenceLauncherRefreshSecondsKeyword = "LauncherRefreshSeconds";
        public const string preferenceServicePollingHoursKeyword = "ServicePollingHours";
        public const string preferenceServicePollingMinutesKeyword = "ServicePollingMinutes";
        public const string preferenceServicePollingSecondsKeyword = "ServicePollingSeconds";
        public const string preferenceServiceRefreshHoursKeyword = "ServiceRefreshHours";
        public const string preferenceServiceRefreshMinutesKeyword = "ServiceRefreshMinutes";
        public const string preferenceServiceRefreshSecondsKeyword = "ServiceRefreshSeconds";
        /// <summary>
        /// Seven sender settings, each held under its own keyword.
        /// </summary>
        public const string preferenceSenderSMTPHostKeyword = "SenderSMTPHost";
        public const string preferenceSenderSMTPPortKeyword = "SenderSMTPPort";
        public const string preferenceSenderSMTPTimeoutKeyword = "SenderSMTPTimeout";
        public const string preferenceSenderEnableSSLKeyword = "SenderEnableSSL";
        public const string preferenceSenderDefaultCredentialsKeyword = "SenderDefaultCredentials";
        public const string preferenceSenderEmailAddressKeyword = "SenderEmailAddress";
        public const string preferenceSenderEmailPasswordKeyword = "SenderEmailPassword";
        public const string preferenceReportingFolderKeyword = "ReportingFolder";
        /// <summary>
        /// Three reporting sets of file, time and type; the first has no suffix and the others end
        /// in 2 and 3.
        /// </summary>
        public const string preferenceReportingFileKeyword = "ReportingFile";
        public const string preferenceReportingTimeKeyword = "ReportingTime";
        public const string preferenceReportingTypeKeyword = "ReportingType";
        public const string preferenceReportingFile2Keyword = "ReportingFile2";
        public const string preferenceReportingTime2Keyword = "ReportingTime2";
        public const string preferenceReportingType2Keyword = "ReportingType2";
        public const string preferenceReportingFile3Keyword = "ReportingFile3";
        public const string preferenceReportingTime3Keyword = "ReportingTime3";
        public const string preferenceReportingType3Keyword = "ReportingType3";
        /// <summary>
        /// Submission, pending and summary jobs use the same file, time and type shape as the
        /// reporting sets.
        /// </summary>
        public const string preferenceJobsSubmissionFileKeyword = "JobsSubmissionFile";
        public const string preferenceJobsSubmissionTimeKeyword = "JobsSubmissionTime";
        public const string preferenceJobsSubmissionTypeKeyword = "JobsSubmissionType";
        public const string preferenceJobsPendingFileKeyword = "JobsPendingFile";
        public const string preferenceJobsPendingTimeKeyword = "JobsPendingTime";
        public const string preferenceJobsPendingTypeKeyword = "JobsPendingType";
        public const string preferenceJobsSummaryFileKeyword = "JobsSummaryFile";
        public const string preferenceJobsSummaryTimeKeyword = "JobsSummaryTime";
        public const string preferenceJobsSummaryTypeKeyword = "JobsSummaryType";
        public const string preferenceReportingCSVDelimeterKeyword = "ReportingCSVDelimeter";
        public const string preferenceReportingCSVQualifierKeyword = "ReportingCSVQualifier";
        /// <summary>
        /// One root folder keyword, followed by import and export folders, each with its own
        /// archive folder.
        /// </summary>
        public const string preferenceRootFolderKeyword = "RootFolder";
        public const string preferenceImportFileFolderKeyword = "ImportFileFolder";
        public const string preferenceImportArchiveFolderKeyword = "ImportArchiveFolder";
        public const string preferenceExportFileFolderKeyword = "ExportFileFolder";
        public const string preferenceExportArchiveFolderKeyword = "ExportArchiveFolder";
        public const string preferenceFileNameDateMaskKeyword = "FileNameDateMask";

        /// <summary>
        /// Twelve lower-case type keywords; the last four name database kinds, and mysql has the
        /// same text as dataAccessViaMySQL.
        /// </summary>
        public const string fileTypeCSVKeyword = "csv";
        public const string fileTypeExcelKeyword = "excel";
        public const string fileTypeFixedKeyword = "fixed";
        public const string fileTypeXMLKeyword = "xml";
        public const string fileTypeJsonKeyword = "json";
        public const string fileTypeTextKeyword = "text";
        public const string fileTypeDelimitedKeyword = "delimited";
        public const string fileTypeDatabaseKeyword = "database";
        public const string fileTypeMsSQLServerKeyword = "mssqlserver";
        public const string fileTypeMySQLKeyword = "mysql";
        public const string fileTypeOracleDatabaseKeyword = "oracledb";
        public const string fileTypeMongoDBKeyword = "mongodb";

        /// <summary>
        /// The preference CSV type has the same text as fileTypeCSVKeyword, but the Excel type is
        /// xlsx here and excel there.
        /// </summary>
        public const string preferenceExcelFileTypeKeyword = "xlsx";
        public const string preferenceCSVFileTypeKeyword = "csv";
        public const string preferenceEitherFileTypeKeyword = "either";
        /// <summary>
        /// Named delimiter and qualifier choices, mixed case, stored as words rather than as the
        /// characters themselves.
        /// </summary>
        public const string preferenceReportingCSVTildeKeyword = "Tilde";
        public const string preferenceReportingCSVCommaKeyword = "Comma";
        public const string preferenceReportingCSVSemicolonKeyword = "Semicolon";
        public const string preferenceReportingCSVTabKeyword = "Tab";
        public const string preferenceReportingCSVSpaceKeyword = "Space";
        public const string preferenceReportingCSVDoubleKeyword = "Double";
        public const string preferenceReportingCSVSingleKeyword = "Single";
        public const string preferenceReportingCSVNoneKeyword = "None";
        /// <summary>
        /// The default delimiter is a single comma.
        /// </summary>
        public const string defaultReportingCSVDelimeter = ",";
        /// <summary>
        /// The escaped literal holds one double-quote character, so its length is 1.
        /// </summary>
        public const string defaultReportingCSVQualifer = "\"";

        #endregion Preference Values
        #endregion MMLibrary Values

    }
}
