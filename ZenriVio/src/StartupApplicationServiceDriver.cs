/*
 * Runs the same startup chain as the interactive driver for a program without a user. It reads no
 * command line, shows no Waves object and no message boxes, and reports only through the log file,
 * the LogMessage log and the returned StartupAppReturn. LetsGo resets the shared variables to
 * sentinels and marks the run as non-user and silent. It then runs the start file, database,
 * application, preferences, options, license, account and company steps in order, returning at the
 * first failure with ReturnStatus false. Many failures set only FailedLocation, so callers should
 * rely on that field rather than FailedMessage.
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
    public class StartupApplicationServiceDriver {

        /// <summary>
        /// Used as FailedLocation only for the duplicate-instance failure.
        /// </summary>
        private const string myClass = "StartupApplicationServiceDriver";
        private StartupAppReturn startReturn = new StartupAppReturn();

        /// <summary>
        /// There is no parent window or adminBypass here: the start file reader always gets 0, and
        /// silent mode and the log file limit are fixed inside the method.
        /// </summary>
        public StartupAppReturn LetsGo(string inApplicationKeyword, string inExecutableKeyword,
            int inStartFileVersion, int inAccountVersion) {

            string message = "";
            string debugMsg = "";
            MMLibW.Variables.applicationName = "";
            MMLibW.Variables.applicationId = -1;
            MMLibW.Variables.executableName = "";
            MMLibW.Variables.executableId = -1;
            // -1 ids and empty strings mark unfilled values. The licenseId and companyId checks
            // below and StartupLoadApplication's missing-row test rely on this reset.
            MM.Variables.appWithStartup = true;
            MM.Variables.licenseCode = "";
            MM.Variables.licenseId = -1;
            MM.Variables.companyId = -1;
            MM.Variables.serviceAccess = -1;
            MM.Variables.registration = "";
            MM.Variables.registrationId = -1;
            MM.Variables.accountPlan = "";
            MM.Variables.nonUserApplication = true;     // this program doesn't have a user
            MM.Variables.runSilentRunDeep = true;
            // The log module keeps a fixed limit of 20 here, in place of the caller-supplied value
            // the interactive driver takes.
            MMLibL.Constants.logFileCountLimit = 20;
            MMLibW.Variables.applicationKeyword = inApplicationKeyword;
            MMLibW.Variables.executableKeyword = inExecutableKeyword;
            MMLibL.Variables.executableKeyword = inExecutableKeyword; // do this for the logToFile module
            MM.Variables.startupFile = inExecutableKeyword + MM.Variables.startupExt;

            // Initialize session identification info
            SessionIdentification.Establish();

            MMLibL.LogToFile.LogStart();
            // Determine if another instance of this application is already running
            string appPath = Assembly.GetEntryAssembly().Location;
            string appName = Path.GetFileNameWithoutExtension(appPath);
            // The count includes this process, so more than 1 means another copy with the same
            // file name is running.
            int procCount = Process.GetProcessesByName(appName).Count();
            if (procCount > 1) {
                message = "Another instance of this application is already running!";
                MMLibL.LogToFile.LogActivity(message);
                startReturn.FailedLocation = myClass;
                startReturn.FailedMessage = message;
                return (startReturn);
            }

            MMLibL.LogToFile.LogActivity("Application version " + Constants.versionReleaseShort + " session is starting...");

            // loadStartupFile, Edit is done in load
            StartupLoadStartupFile loadStartup = new StartupLoadStartupFile();
            // On failure, the reader's message is replaced by a fixed text, so the detail survives
            // only in debugMsg and debugLocation.
            if (!loadStartup.Read(inStartFileVersion, out string debugLocation, out message, out debugMsg, 0)) {
                message = "Start file is in error cannot continue!";
                MMLibL.LogToFile.LogActivity(message);
                MMLibL.LogToFile.LogActivity("Start file is in error cannot continue!");
                startReturn.FailedLocation = debugLocation;
                startReturn.FailedMessage = message;
                startReturn.FailedDebugMsg = debugMsg;
                return (startReturn);
            }
            MMLibL.LogToFile.LogActivity("Start file loaded successfully");

            // Check each database to ensure it exists
            for (int i = 0; i < MM.Variables.databases.Count; i++) {
                // Only "sqlserver" and "mysql" entries are probed, each retried once after a 300
                // ms pause. A second failure sets FailedMessage to empty and FailedLocation to a
                // one-based index, e.g. "(MM2301)-(2)" for databases[1].
                if (MM.Variables.databases[i].AccessMethod != "sqlserver" &&
                    MM.Variables.databases[i].AccessMethod != "mysql") continue;
                if (MM.Variables.databases[i].AccessMethod == "sqlserver" &&
                    DBFunctions.CheckDatabase(MM.Variables.databases[i].ConnectionString, false)) continue;
                if (MM.Variables.databases[i].AccessMethod == "mysql" &&
                    DBFunctions.CheckMySQLDatabase(MM.Variables.databases[i].ConnectionString, false)) continue;
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(300);
                if (MM.Variables.databases[i].AccessMethod == "sqlserver" &&
                    !DBFunctions.CheckDatabase(MM.Variables.databases[i].ConnectionString, false)) {
                    MMLibL.LogToFile.LogActivity("SQL Database error (MM2301)");
                    startReturn.FailedLocation = "(MM2301)-(" + (i + 1).ToString() + ")";
                    startReturn.FailedMessage = "";
                    return (startReturn);
                }
                if (MM.Variables.databases[i].AccessMethod == "mysql" &&
                    !DBFunctions.CheckMySQLDatabase(MM.Variables.databases[i].ConnectionString, false)) {
                    MMLibL.LogToFile.LogActivity("MySQL Database error (MM2301)");
                    startReturn.FailedLocation = "(MM2301)-(" + (i + 1).ToString() + ")";
                    startReturn.FailedMessage = "";
                    return (startReturn);
                }
            }
            // Set only once every probed database has answered.
            MM.Variables.databaseChecked = true;

            // loadApplication
            StartupLoadApplication loadApplication = new StartupLoadApplication();
            // Must run before the application options step, whose query filters on the ids this
            // fills.
            if (!loadApplication.Get(out message, out debugMsg)) {
                startReturn.FailedLocation = loadApplication.FailedLocation;
                // The "Application get error" text goes only to the LogMessage log; FailedMessage
                // stays empty on this path.
                LogMessageModel logMessage = new LogMessageModel();
                logMessage.Location = "LetsGo";
                logMessage.Message = "Application get error";
                LogMessage.Log(logMessage);
                if (message != "") MMLibL.LogToFile.LogActivity(message);
                startReturn.FailedDebugMsg = debugMsg;
                return (startReturn);
            }
            MMLibL.LogToFile.LogActivity("Starting '" + MMLibW.Variables.executableName + "' application");

            // loadPreferences
            StartupLoadPreferences loadPreferences = new StartupLoadPreferences();
            // On success, any debugMsg from the preferences load is not checked, unlike the
            // interactive driver's warning.
            if (!loadPreferences.Load(out int preferenceErrorCount, out message, out debugMsg)) {
                startReturn.FailedLocation = loadPreferences.FailedLocation;
                startReturn.FailedMessage = "Preferences load error";
                LogMessageModel logMessage = new LogMessageModel();
                logMessage.Location = "LetsGo";
                logMessage.Message = startReturn.FailedMessage;
                LogMessage.Log(logMessage);
                if (message != "") MMLibL.LogToFile.LogActivity(message);
                startReturn.FailedDebugMsg = debugMsg;
                return (startReturn);
            }

            // loadApplicationOptions
            StartupLoadAppOptions loadAppOptions = new StartupLoadAppOptions();
            if (!loadAppOptions.Get(out message, out debugMsg)) {
                startReturn.FailedLocation = loadAppOptions.FailedLocation;
                startReturn.FailedMessage = "App Options get error";
                LogMessageModel logMessage = new LogMessageModel();
                logMessage.Location = "LetsGo";
                logMessage.Message = startReturn.FailedMessage;
                LogMessage.Log(logMessage);
                if (message != "") MMLibL.LogToFile.LogActivity(message);
                startReturn.FailedDebugMsg = debugMsg;
                return (startReturn);
            }

            // A negative licenseId means no earlier step replaced the -1 set by the reset.
            if (MM.Variables.licenseId < 0) {
                startReturn.FailedLocation = "(MM2602)";
                startReturn.FailedMessage = "License not found (MM2602)";
                LogMessageModel logMessage = new LogMessageModel();
                logMessage.Location = "LetsGo";
                logMessage.Message = startReturn.FailedMessage;
                LogMessage.Log(logMessage);
                MMLibL.LogToFile.LogActivity(startReturn.FailedMessage);
                return (startReturn); 
            }

            // Load registration, license and product information
            startReturn.AccountData = Account.Get(inAccountVersion);
            // From the account step on, failures set only FailedLocation; the text goes to the
            // LogMessage log and FailedMessage stays empty.
            if (!startReturn.AccountData.ReturnStatus) {
                startReturn.FailedLocation = startReturn.AccountData.FailedLocation;
                LogMessageModel logMessage = new LogMessageModel();
                logMessage.Location = "LetsGo";
                logMessage.Message = "Account data error";
                LogMessage.Log(logMessage);
                return (startReturn);
            }
            // These copies read the static Account.AccountData, not the structure stored in
            // startReturn.
            MM.Variables.licenseCode = Account.AccountData.License;
            MM.Variables.registration = Account.AccountData.Registration;
            MM.Variables.registrationId = Account.AccountData.RegistrationId;
            // Only the exact value "N" in either indicator stops startup.
            if (Account.AccountData.LocationInstalledInd == "N" || Account.AccountData.LicenseInstalledInd == "N") {
                startReturn.FailedLocation = "(MM2702)";
                LogMessageModel logMessage = new LogMessageModel();
                logMessage.Location = "LetsGo";
                logMessage.Message = "Software installation is incomplete!";
                LogMessage.Log(logMessage);
                return(startReturn);
            }
            // Only "Y" counts as locked.
            if (Account.AccountData.LicenseLockedInd == "Y") {
                startReturn.FailedLocation = "(MM2603)";
                LogMessageModel logMessage = new LogMessageModel();
                logMessage.Location = "LetsGo";
                logMessage.Message = "This software license is locked!";
                LogMessage.Log(logMessage);
                return(startReturn);
            }

            // Make sure we have a company
            if (MM.Variables.companyId < 0) {
                // companyId is still -1 unless an earlier step set it.
                startReturn.FailedLocation = "(MM2502)";
                LogMessageModel logMessage = new LogMessageModel();
                logMessage.Location = "LetsGo";
                logMessage.Message = "Company is missing";
                LogMessage.Log(logMessage);
                return (startReturn);
            }

            // findCompany
            if (!DBFunctions.FindCompany()) {
                startReturn.FailedLocation = "(MM2501)";
                LogMessageModel logMessage = new LogMessageModel();
                logMessage.Location = "LetsGo";
                logMessage.Message = "Company not found";
                LogMessage.Log(logMessage);
                return (startReturn);
            }

            // Make sure the license agreement is current
            StartupLicenseAgreement licenseAgreement = new StartupLicenseAgreement();
            if (!licenseAgreement.GetStatus()) {
                startReturn.FailedLocation = "(MM2604)";
                LogMessageModel logMessage = new LogMessageModel();
                logMessage.Location = "LetsGo";
                logMessage.Message = "License get error";
                LogMessage.Log(logMessage);
                return (startReturn);
            }

            MMLibL.LogToFile.LogActivity("Startup successful");
            MMLibL.LogToFile.LogActivity(" ");

            // The shared startupSuccessful flag and ReturnStatus are set only after every step has
            // passed.
            MM.Variables.startupSuccessful = true;
            startReturn.ReturnStatus = true;
            return (startReturn);

        }

    }
}
