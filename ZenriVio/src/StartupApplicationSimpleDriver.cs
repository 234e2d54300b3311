/*
 * Minimal startup for an application with no start file. It resets the shared variables, sets
 * appWithStartup false, starts logging, and refuses a second running copy unless inDuplicateOK is
 * true. It then takes the application and executable names straight from the caller and reports
 * success. No database, application row, options, license or company step runs.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.IO;
using MM = ZenriVio;

namespace ZenriVio {

    public class StartupApplicationSimpleDriver {

        private const string myClass = "StartupApplicationSimpleDriver";
        private StartupAppReturn startReturn = new StartupAppReturn();

        /// <summary>
        /// inApplicationName and inExecutableName stand in for the database lookup the other
        /// drivers perform.
        /// </summary>
        public StartupAppReturn LetsGo(Window parent, string inApplicationKeyword, string inExecutableKeyword,
            string inApplicationName, string inExecutableName, bool inDuplicateOK) {

            string message = "";
            string debugMsg = "";
            MMLibW.Variables.applicationName = "";
            MMLibW.Variables.applicationId = -1;
            MMLibW.Variables.executableName = "";
            MMLibW.Variables.executableId = -1;
            // False here, unlike the other two drivers, which set it true before reading a start
            // file.
            MM.Variables.appWithStartup = false;
            MM.Variables.licenseCode = "";
            MM.Variables.licenseId = -1;
            MM.Variables.companyId = -1;
            MM.Variables.serviceAccess = -1;
            MM.Variables.registration = "";
            MM.Variables.registrationId = -1;
            MM.Variables.accountPlan = "";
            MM.Variables.nonUserApplication = false;
            MMLibW.Variables.applicationKeyword = inApplicationKeyword;
            MMLibW.Variables.executableKeyword = inExecutableKeyword;
            MMLibL.Variables.executableKeyword = inExecutableKeyword; // do this for the logToFile module
            MM.Variables.startupFile = inExecutableKeyword + MM.Variables.startupExt;

            // Initialize session identification info
            SessionIdentification.Establish();

            startReturn.TraceLastStep = "Start";

            MMLibL.LogToFile.LogStart();

            // Determine if another instance of this application is already running
            string appPath = Assembly.GetEntryAssembly().Location;
            string appName = Path.GetFileNameWithoutExtension(appPath);
            int procCount = Process.GetProcessesByName(appName).Count();
            // The process count includes this process; with inDuplicateOK true, the count is taken
            // but ignored.
            if (!inDuplicateOK && procCount > 1) {
                message = "Another instance of this application is already running!";
                MMLibL.LogToFile.LogActivity(message);
                MessageBox.Show(parent, message);
                startReturn.FailedLocation = myClass;
                startReturn.FailedMessage = message;
                return (startReturn);
            } 

            MMLibL.LogToFile.LogActivity("Application version " + Constants.versionReleaseShort + " session is starting...");


            // Only the names are set; applicationId and executableId stay at the -1 from the reset
            // above.
            MMLibW.Variables.applicationName = inApplicationName;
            MMLibW.Variables.executableName = inExecutableName;
            MMLibL.LogToFile.LogActivity("Starting '" + MMLibW.Variables.executableName + "' application");

            MMLibL.LogToFile.LogActivity("Startup successful");
            MMLibL.LogToFile.LogActivity(" ");

            // Reached on every run that passes the duplicate check; nothing else can fail.
            MM.Variables.startupSuccessful = true;
            startReturn.ReturnStatus = true;
            return (startReturn);

        }

    }
}
