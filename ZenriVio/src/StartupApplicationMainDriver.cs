/*
 * Runs the full startup sequence for an interactive application and reports the outcome in a
 * StartupAppReturn. LetsGo first resets the shared MMLibW and MM variables to sentinel values. It
 * then walks a fixed chain of steps: command line, single-instance check, start file, database
 * reachability, application row, preferences, application options, license, account data, company
 * and license agreement. Each step either fills shared state that later steps read or stops the
 * chain. On a failure it logs, usually shows a message box, records where it stopped, calls Kill
 * on the Waves object and returns with ReturnStatus still false.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.IO;
using MMLibD;
using MM = ZenriVio;

namespace ZenriVio {

    public class StartupApplicationMainDriver {

        /// <summary>
        /// Used as the FailedLocation for the command-line and duplicate-instance failures, which
        /// have no numbered code of their own.
        /// </summary>
        private const string myClass = "StartupApplicationMainDriver";
        /// <summary>
        /// One result object per driver instance; LetsGo fills it in place and returns this same
        /// object from every exit, so ReturnStatus is false on every early return.
        /// </summary>
        private StartupAppReturn startReturn = new StartupAppReturn();

        /// <summary>
        /// inStartFileVersion goes to the start file reader and inAccountVersion to Account.Get.
        /// reportMessagesSilent is copied into runSilentRunDeep and logFileCountLimit into the log
        /// module. adminBypass, default 0, is passed only to the start file reader.
        /// </summary>
        public StartupAppReturn LetsGo(Window parent, string inApplicationKeyword, string inExecutableKeyword,
            int inStartFileVersion, int inAccountVersion, bool reportMessagesSilent, int logFileCountLimit,
            int adminBypass = 0) {

            string message = "";
            string debugMsg = "";
            // Sentinels: -1 ids and empty strings mark values that no step has filled yet. The
            // licenseId and companyId checks further down depend on this reset, and so does
            // StartupLoadApplication's missing-row test.
            MMLibW.Variables.applicationName = "";
            MMLibW.Variables.applicationId = -1;
            MMLibW.Variables.executableName = "";
            MMLibW.Variables.executableId = -1;
            MM.Variables.appWithStartup = true;
            MM.Variables.licenseCode = "";
            MM.Variables.licenseId = -1;
            MM.Variables.companyId = -1;
            MM.Variables.serviceAccess = -1;
            MM.Variables.registration = "";
            MM.Variables.registrationId = -1;
            MM.Variables.accountPlan = "";
            MM.Variables.nonUserApplication = false;
            MM.Variables.runSilentRunDeep = reportMessagesSilent;
            MMLibL.Constants.logFileCountLimit = logFileCountLimit;
            MMLibW.Variables.applicationKeyword = inApplicationKeyword;
            MMLibW.Variables.executableKeyword = inExecutableKeyword;
            MMLibL.Variables.executableKeyword = inExecutableKeyword; // do this for the logToFile module
            // The start file name is the executable keyword followed by MM.Variables.startupExt,
            // so each executable keyword reads its own start file.
            MM.Variables.startupFile = inExecutableKeyword + MM.Variables.startupExt;

            // Initialize session identification info
            SessionIdentification.Establish();

            // TraceLastStep is set only here in this driver, so it reads "Start" whatever the
            // outcome.
            startReturn.TraceLastStep = "Start";

            MMLibL.LogToFile.LogStart();

            // start waves ...
            Waves aWave = new Waves();
            // Every exit path below calls aWave.Kill before returning; any new return added to
            // this method has to do the same or the notice stays up.
            aWave.Pop("Starting the application...");
            // end of waves

            // Load command line and determine if we should continue
            StartupLoadCommandLine loadCommand = new StartupLoadCommandLine();
            // A false result from Read stops startup before the single-instance check, so none of
            // the shared state below gets filled.
            if (!loadCommand.Read(parent)) {
                message = "The command line is invalid and cannot continue!";
                MMLibL.LogToFile.LogActivity(message);
                MessageBox.Show(parent, message);
                startReturn.FailedLocation = myClass;
                startReturn.FailedMessage = message;
                aWave.Kill();
                return (startReturn);
            }
            MMLibL.LogToFile.LogActivity("Command line parameters read");


            // Determine if another instance of this application is already running
            string appPath = Assembly.GetEntryAssembly().Location;
            string appName = Path.GetFileNameWithoutExtension(appPath);
            // Counts every process on this machine whose name matches the entry assembly's file
            // name without extension. The current process is one of them, so a count above 1 means
            // another copy is running.
            int procCount = Process.GetProcessesByName(appName).Count();
            if (procCount > 1) {
                message = "Another instance of this application is already running!";
                MMLibL.LogToFile.LogActivity(message);
                MessageBox.Show(parent, message);
                startReturn.FailedLocation = myClass;
                startReturn.FailedMessage = message;
                aWave.Kill();
                return (startReturn);
            }

            MMLibL.LogToFile.LogActivity("Application version " + Constants.versionReleaseShort + " session is starting...");

            // loadStartupFile, Edit is done in load
            StartupLoadStartupFile loadStartup = new StartupLoadStartupFile();
            // On failure, four message boxes can appear in turn: the reader's own message, a fixed
            // notice, the message again, and any debug text. debugLocation from the reader becomes
            // FailedLocation.
            if (!loadStartup.Read(inStartFileVersion, out string debugLocation, out message, out debugMsg, adminBypass)) {
                MMLibL.LogToFile.LogActivity(message);
                MessageBox.Show(message);
                MMLibL.LogToFile.LogActivity("Start file is in error cannot continue!");
                MessageBox.Show(parent, "Start file is in error cannot continue!");
                startReturn.FailedLocation = debugLocation;
                startReturn.FailedMessage = message;
                MessageBox.Show(message);
                startReturn.FailedDebugMsg = debugMsg;
                if (debugMsg != "") MessageBox.Show(debugMsg);
                aWave.Kill();
                return (startReturn);
            }
            MMLibL.LogToFile.LogActivity("Start file loaded successfully");

            // Check each database to ensure it exists
            for (int i = 0; i < MM.Variables.databases.Count;  i++) {
                // Only entries whose AccessMethod is exactly "sqlserver" or "mysql" are probed;
                // any other method is skipped unchecked. A failed probe gets one retry after
                // pumping window messages and waiting 300 ms, and a second failure stops startup.
                if (MM.Variables.databases[i].AccessMethod != "sqlserver" &&
                    MM.Variables.databases[i].AccessMethod != "mysql") continue;
                if (MM.Variables.databases[i].AccessMethod == "sqlserver" && 
                    DBFunctions.CheckDatabase(MM.Variables.databases[i].ConnectionString, false)) continue;
                if (MM.Variables.databases[i].AccessMethod == "mysql" &&
                    DBFunctions.CheckMySQLDatabase(MM.Variables.databases[i].ConnectionString, false)) continue;
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(300);
                if (MM.Variables.databases[i].AccessMethod == "sqlserver" && 
                    DBFunctions.CheckDatabase(MM.Variables.databases[i].ConnectionString, false)) continue;
                if (MM.Variables.databases[i].AccessMethod == "mysql" &&
                    DBFunctions.CheckMySQLDatabase(MM.Variables.databases[i].ConnectionString, false)) continue;
                // The reported index is one-based: a failure on databases[0] logs and returns
                // "(MM2301)-(1)".
                MMLibL.LogToFile.LogActivity("Database error (MM2301)-(" + (i+1).ToString() + ")");
                string std1 = "The Database is not available, so this App will";
                string std2 = "close. Correct the problem, then restart the App.";
                string std3 = "This application program will not open and run!";
                string std4 = "Possible causes are:";
                string std5 = "1) The database is Stopped; your Admin must Start"; string std6 = "the Database";
                string std7 = "2) If this is a network database, the network is"; string std8 = "unavailablecorrect; fix the Network connection";
                string std9 = "3) Application files are inproperly modified;"; string std10 = "your Admin must restore them";
                string std11 = std1 + " " + std2 + " " + std3 + " " + 
                    std4 + "\n" + std5 + " " + std6 + "\n" + std7 + " " + std8 + "\n" + std9 + " " + std10;
                MessageBox.Show(std11);
                startReturn.FailedLocation = "(MM2301)-(" + (i+1).ToString() + ")";
                // The caller gets the database error text shown above.
                startReturn.FailedMessage = std11;
                aWave.Kill(); 
                return (startReturn);
            }
            // Set only after every probed database answered, so later code can read it as proof
            // the check ran.
            MM.Variables.databaseChecked = true;

            // loadApplication
            StartupLoadApplication loadApplication = new StartupLoadApplication();
            // Fills applicationId, executableId and the names from the keywords set above. The
            // application options query filters on those ids, so this step has to run first.
            if (!loadApplication.Get(out message, out debugMsg)) {
                startReturn.FailedLocation = loadApplication.FailedLocation;
                startReturn.FailedMessage = "Application get error";
                LogMessageModel logMessage = new LogMessageModel();
                logMessage.Location = "LetsGo";
                logMessage.Message = startReturn.FailedMessage;
                LogMessage.Log(logMessage);
                if (message != "") {
                    MMLibL.LogToFile.LogActivity(message);
                    MessageBox.Show(message);
                }
                startReturn.FailedDebugMsg = debugMsg;
                if (debugMsg != "") MessageBox.Show(debugMsg);
                aWave.Kill();
                return (startReturn);
            }
            MMLibL.LogToFile.LogActivity("Starting '" + MMLibW.Variables.executableName + "' application");

            // loadPreferences
            StartupLoadPreferences loadPreferences = new StartupLoadPreferences();
            if (!loadPreferences.Load(out int preferenceErrorCount, out message, out debugMsg)) {
                startReturn.FailedLocation = loadPreferences.FailedLocation;
                startReturn.FailedMessage = "Preferences load error";
                LogMessageModel logMessage = new LogMessageModel();
                logMessage.Location = "LetsGo";
                logMessage.Message = startReturn.FailedMessage;
                LogMessage.Log(logMessage);
                if (message != "") {
                    MMLibL.LogToFile.LogActivity(message);
                    MessageBox.Show(message);
                }
                startReturn.FailedDebugMsg = debugMsg;
                if (debugMsg != "") MessageBox.Show(debugMsg);
                aWave.Kill();
                return (startReturn);
            }
            // A non-empty debugMsg after a successful load means some preferences failed; the user
            // gets a general warning and startup carries on.
            if (debugMsg != "") MessageBox.Show("There were preferences loading errors");

            // loadApplicationOptions
            StartupLoadAppOptions loadAppOptions = new StartupLoadAppOptions();
            if (!loadAppOptions.Get(out message, out debugMsg)) {
                startReturn.FailedLocation = loadAppOptions.FailedLocation;
                startReturn.FailedMessage = "App Options get error";
                LogMessageModel logMessage = new LogMessageModel();
                logMessage.Location = "LetsGo";
                logMessage.Message = startReturn.FailedMessage;
                LogMessage.Log(logMessage);
                if (message != "") {
                    MMLibL.LogToFile.LogActivity(message);
                    MessageBox.Show(message);
                }
                startReturn.FailedDebugMsg = debugMsg;
                if (debugMsg != "") MessageBox.Show(debugMsg);
                aWave.Kill();
                return (startReturn);
            }

            // licenseId is still -1 from the reset unless one of the earlier steps set it; any
            // negative value stops startup with MM2602.
            if (MM.Variables.licenseId < 0) {
                startReturn.FailedLocation = "(MM2602)";
                startReturn.FailedMessage = "License not found (MM2602)";
                LogMessageModel logMessage = new LogMessageModel();
                logMessage.Location = "LetsGo";
                logMessage.Message = startReturn.FailedMessage;
                LogMessage.Log(logMessage);
                MMLibL.LogToFile.LogActivity(startReturn.FailedMessage);
                MessageBox.Show(startReturn.FailedMessage);
                aWave.Kill();
                return (startReturn);
            }

            // Load registration, license and product information
            startReturn.AccountData = Account.Get(inAccountVersion);
            // The structure is kept in startReturn for the caller, but the copies and indicator
            // checks below read the static Account.AccountData.
            if (!startReturn.AccountData.ReturnStatus) {
                startReturn.FailedLocation = startReturn.AccountData.FailedLocation;
                startReturn.FailedMessage = "Account data error " ;
                MessageBox.Show(parent, "Software installation is in error!  " + startReturn.FailedLocation);
                LogMessageModel logMessage = new LogMessageModel();
                logMessage.Location = "LetsGo";
                logMessage.Message = startReturn.FailedMessage;
                LogMessage.Log(logMessage);
                if (message != "") MessageBox.Show(message);
                startReturn.FailedDebugMsg = debugMsg;
                if (debugMsg != "") MessageBox.Show(debugMsg);
                aWave.Kill();
                return (startReturn);
            }
            MM.Variables.licenseCode = Account.AccountData.License;
            MM.Variables.registration = Account.AccountData.Registration;
            MM.Variables.registrationId = Account.AccountData.RegistrationId;
            // Only the exact value "N" in either indicator stops startup; any other value,
            // including empty, passes.
            if (Account.AccountData.LocationInstalledInd == "N" || Account.AccountData.LicenseInstalledInd == "N") {
                startReturn.FailedLocation = "(MM2702)";
                startReturn.FailedMessage = "Software installation is incomplete!";
                MessageBox.Show(parent, "Software installation is incomplete!  " + startReturn.FailedLocation);
                LogMessageModel logMessage = new LogMessageModel();
                logMessage.Location = "LetsGo";
                logMessage.Message = startReturn.FailedMessage;
                LogMessage.Log(logMessage);
                aWave.Kill();
                return (startReturn);
            }
            // Only "Y" counts as locked; the lock reason is appended to the message box text on a
            // new line.
            if (Account.AccountData.LicenseLockedInd == "Y") {
                startReturn.FailedLocation = "(MM2603)";
                startReturn.FailedMessage = "This software license is locked!";
                MessageBox.Show(parent, "This software license is locked!  " + startReturn.FailedLocation + "\n" + Account.AccountData.LicenseLockedReason);
                LogMessageModel logMessage = new LogMessageModel();
                logMessage.Location = "LetsGo";
                logMessage.Message = startReturn.FailedMessage;
                LogMessage.Log(logMessage);
                aWave.Kill();
                return (startReturn);
            }

            // Make sure we have a company
            if (MM.Variables.companyId < 0) {
                // companyId is still -1 unless an earlier step set it. From here on, failures only
                // write to the LogMessage log and show no message box.
                startReturn.FailedLocation = "(MM2502)";
                startReturn.FailedMessage = "Company is missing";
                LogMessageModel logMessage = new LogMessageModel();
                logMessage.Location = "LetsGo";
                logMessage.Message = startReturn.FailedMessage;
                LogMessage.Log(logMessage);
                aWave.Kill();
                return (startReturn);
            }

            // findCompany
            if (!DBFunctions.FindCompany()) {
                startReturn.FailedLocation = "(MM2501)";
                startReturn.FailedMessage = "Company not found";
                LogMessageModel logMessage = new LogMessageModel();
                logMessage.Location = "LetsGo";
                logMessage.Message = startReturn.FailedMessage;
                LogMessage.Log(logMessage);
                aWave.Kill();
                return (startReturn);
            }

            // Make sure the license agreement is current
            StartupLicenseAgreement licenseAgreement = new StartupLicenseAgreement();
            // A false status from the license agreement check stops startup with MM2604.
            if (!licenseAgreement.GetStatus()) {
                startReturn.FailedLocation = "(MM2604)";
                startReturn.FailedMessage = "License get error";
                LogMessageModel logMessage = new LogMessageModel();
                logMessage.Location = "LetsGo";
                logMessage.Message = startReturn.FailedMessage;
                LogMessage.Log(logMessage);
                aWave.Kill();
                return (startReturn);
            }

            MMLibL.LogToFile.LogActivity("Startup successful");
            MMLibL.LogToFile.LogActivity(" ");

            // The shared startupSuccessful flag and ReturnStatus are set only here, after every
            // check has passed.
            MM.Variables.startupSuccessful = true;
            startReturn.ReturnStatus = true;
            aWave.Kill();
            return (startReturn);

        }

    }
}
