/*
 * Holds the state that all code in the process shares: session and license identity, command line
 * and startup arguments, connection details for each database role, dialog and keyboard results,
 * and pending log messages. Every member is a public static field with no property logic, so a
 * value written anywhere is what every later reader sees. Start values mark an unset field: empty
 * strings, false, 0 or -1, depending on the field.
 */
using MMLibD;
using MMLibJ;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace ZenriVio
{
    ///<summary>
    ///The Variables class is a collection of variables available across
    ///all applications and used across the entire operating sessions.
    ///</summary>
    public static class Variables
    {
        #region Program Variables

        public static System.Windows.WindowState GoHomeCaptureState;
        public static System.Windows.Window HomeWindow;
        /// <summary>
        /// With no initializer, dialogReturn starts false, just like any bool field here left
        /// unassigned.
        /// </summary>
        public static bool dialogReturn;
        public static int reportDays = 0;
        public static int jobId = 0;
        public static bool applicationDebug = false;

        public static bool runSilentRunDeep = false;
        public static bool runSubApplication = false;
        public static bool nonUserApplication = false;
        public static bool startupSuccessful = false;
        public static bool appWithStartup = false;

        public static string sourceArg = "";
        public static string targetArg = "";
        public static string pathArg = "";
        public static bool databaseChecked = false;

        public static string systemAccessType = "";
        public static string clientAccessType = "";

        public static string licenseeShortName = "";
        public static string licenseCode = "";
        /// <summary>
        /// licenseId, companyId and registrationId start at -1, while userId and jobId start at 0,
        /// so a test for an unset value has to use that field's own start value.
        /// </summary>
        public static int licenseId = -1;
        public static string accountPlan = "";
        public static int companyId = -1;
        public static int serviceAccess = -1; // web services (-1 is no; 1 is yes)
        public static int userId = 0;
        public static int registrationId = -1;
        public static string registration = "";
        public static string ipAddress = "";
        public static string machineName = "";
        public static string currentUser = "";
        public static string downloadsDirectory = "";
        /// <summary>
        /// Created when the class is first used, so it is not null unless code assigns null.
        /// </summary>
        public static WebServiceCommonModel sessionCommon = new WebServiceCommonModel();

        /// <summary>
        /// Includes the leading dot, so it joins a base name directly: report plus the extension
        /// gives report.str.
        /// </summary>
        public static string startupExt = ".str";
        public static string startupFile = "";

        public static string traceLocale = "";
        public static bool traceRun = false;

        public static List<ApplicationOptionsModel> appOptions = new List<ApplicationOptionsModel>();
        public static bool instructionsShowInTaskbar = true;
        public static List<Instructions> instructionForms = new List<Instructions>();
        public static List<string> instructionKeywords = new List<string>();

        public static string instructionsState = "";
        public static double instructionsTop = 0;
        public static double instructionsLeft = 0;
        public static double instructionsWidth = 0;
        public static double instructionsHeight = 0;

        /// <summary>
        /// Each database role has the same four strings: connection string, name, server and
        /// purpose.
        /// </summary>
        public static string mainConnectionString = "";
        public static string mainDatabaseName = "";
        public static string mainDatabaseServer = "";
        public static string mainDatabasePurpose = "";

        /// <summary>
        /// The full list of database models is separate from the per-role strings, and nothing here
        /// keeps the two in step.
        /// </summary>
        public static List<MMLibD.DatabaseModel> databases = new List<MMLibD.DatabaseModel>();

        public static string goldConnectionString = "";
        public static string goldDatabaseName = "";
        public static string goldDatabaseServer = "";
        public static string goldDatabasePurpose = "";

        public static string historyConnectionString = "";
        public static string historyDatabaseName = "";
        public static string historyDatabaseServer = "";
        public static string historyDatabasePurpose = "";

        public static string monitorConnectionString = "";
        public static string monitorDatabaseName = "";
        public static string monitorDatabaseServer = "";
        public static string monitorDatabasePurpose = "";

        public static string integrationConnectionString = "";
        public static string integrationDatabaseName = "";
        public static string integrationDatabaseServer = "";
        public static string integrationDatabasePurpose = "";

        public static string systemConnectionString = "";
        public static string systemDatabaseName = "";
        public static string systemDatabaseServer = "";
        public static string systemDatabasePurpose = "";

        public static string clientConnectionString = "";
        public static string clientDatabaseName = "";
        public static string clientDatabaseServer = "";
        public static string clientDatabasePurpose = "";

        public static List<string> commandLineOptions = new List<string>();

        /// <summary>
        /// Five single startup options are kept alongside a startupOptions list that starts empty.
        /// </summary>
        public static string startupOption1 = "";
        public static string startupOption2 = "";
        public static string startupOption3 = "";
        public static string startupOption4 = "";
        public static string startupOption5 = "";

        public static List<string> startupOptions = new List<string>();

        // Resource Dictionary Navigate Functions
        public static bool GoHome = false;
        public static bool GoHomeCapture = false;
        public static string dialogMessage = "";
        public static bool dialogCancel;
        public static string keyboardText;
        public static bool keyboardCancel;
        /// <summary>
        /// The keyboard position starts at -1 on both axes, unlike the instructions bounds, which
        /// start at 0.
        /// </summary>
        public static double numericKeyboardTop = -1;
        public static double numericKeyboardLeft = -1;
        public static string otherPassword;
        public static bool otherPasswordReturn;
        public static bool rememberPassword;

        /// <summary>
        /// Starts empty, and the list object is shared by all readers and writers.
        /// </summary>
        public static List<LogMessageModel> logMessageList = new List<LogMessageModel>();

        public static string homeReturningMessage = "";
        /// <summary>
        /// Starts true while the message starts empty, so a caller that sets only the message still
        /// reports an error.
        /// </summary>
        public static bool homeReturningError = true;

        #endregion Program Variables
    }
}
