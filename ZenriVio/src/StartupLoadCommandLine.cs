/*
 * Parses the process's command-line switches at startup and stores recognised values in shared
 * Variables fields, logging each step. Read skips the program path, logs the joined arguments, and
 * passes each argument in order to CaptureCommandLineArgument, stopping at the first one that
 * fails. That method strips the leading slash or dash and records the option. It then either sets
 * a mode flag or hands a keyed option such as days=, job= or startup= to a Capture method that
 * validates and stores the value.
 */
using System;
using System.Windows;
using MMLibL;

namespace ZenriVio
{

    internal class StartupLoadCommandLine
    {

        private const string myName = "StartupLoadCommandLine";

        //***************************************************************************
        // FUNCTION:  Result Read(Parent)
        //
        // PURPOSE:   Reads command line arguments from file command line 
        //***************************************************************************
        public bool Read(Window parent)
        {
            // Element 0 of GetCommandLineArgs is the program itself, so a length of 1 means there
            // are no arguments, which counts as success.
            string[] commandArgs = Environment.GetCommandLineArgs();

            if (commandArgs == null || commandArgs.Length <= 1)
                return true;

            string argLine = "";

            // Builds a space-separated copy only for the log; for example, arguments /silent and
            // /days=7 are logged as "/silent /days=7 " with a trailing space.
            for (int i = 1; i < commandArgs.Length; i++)
                argLine = argLine + commandArgs[i] + " ";

            LogToFile.LogActivity("Command line = " + argLine);

            // Arguments are applied left to right, so a later repeat of a keyed option, such as
            // days=3 after days=7, overwrites the earlier value. The first invalid argument aborts
            // parsing, and the arguments after it are never applied.
            for (int i = 1; i < commandArgs.Length; i++)
                if (CaptureCommandLineArgument(commandArgs[i]) == false)
                    return false;

            return true;
        }


        //***************************************************************************
        // FUNCTION:  Bool CaptureCommandLineArgument(arg)
        //
        // PURPOSE:   Capture the command line argument
        //***************************************************************************
        private bool CaptureCommandLineArgument(string arg)
        {
            // An empty argument, a bare prefix or a question mark is ignored; catching the empty
            // case here also keeps the Substring calls below from throwing on a zero-length
            // string.
            if (arg == "" || arg == "/" || arg == "-" || arg == "?")
                return true;

            // Anything that does not start with / or - is rejected, which makes Read return false.
            if (arg.Substring(0, 1) != "/" && arg.Substring(0, 1) != "-")
            {
                InvalidArgument(arg);
                return false;
            }

            arg = arg.Substring(1);

            // Every prefixed argument, known or not, is recorded here with its original case
            // before any keyword is matched.
            Variables.commandLineOptions.Add(arg);

            // Keyword matches lowercase the argument, so /SILENT and -Silent are both accepted.
            if (arg.ToLower() == "silent")
            {
                Variables.runSilentRunDeep = true;
                LogToFile.LogActivity("Application set to 'silent' mode from the command line");
                return true;
            }

            if (arg.ToLower() == "sub")
            {
                Variables.runSubApplication = true;
                LogToFile.LogActivity("Application is a sub application");
                return true;
            }

            if (arg.ToLower() == "debug")
            {
                Variables.applicationDebug = true;
                LogToFile.LogActivity("Application set to 'debug' mode from the command line");
                return true;
            }

            // Each length check comes before Substring, because Substring(0, n) throws when the
            // argument is shorter than n. Only the key is matched case-insensitively; the value
            // passed on keeps its case.
            if (arg.Length >= 5 && arg.ToLower().Substring(0, 5) == "days=")
                return CaptureReportDays(arg);

            if (arg.Length >= 4 && arg.ToLower().Substring(0, 4) == "job=")
                return CaptureJobId(arg);

            if (arg.Length >= 8 && arg.ToLower().Substring(0, 8) == "startup=")
                return CaptureStartupFile(arg);

            if (arg.Length >= 8 && arg.ToLower().Substring(0, 8) == "logfile=")
                return CaptureLogFile(arg);

            if (arg.Length >= 7 && arg.ToLower().Substring(0, 7) == "source=")
                return CaptureSource(arg);

            if (arg.Length >= 7 && arg.ToLower().Substring(0, 7) == "target=")
                return CaptureTarget(arg);

            if (arg.Length >= 5 && arg.ToLower().Substring(0, 5) == "path=")
                return CapturePath(arg);

            // Unrecognised options are accepted without complaint, so a misspelled switch does not
            // stop startup.
            return true;
        }


        //***************************************************************************
        // FUNCTION:  Bool CaptureReportDays(arg)
        //
        // PURPOSE:   Capture the ReportDays argument
        //***************************************************************************
        private bool CaptureReportDays(string arg)
        {
            // Drops the five characters of "days="; an empty remainder leaves reportDays unchanged
            // and still succeeds. For days=7, reportDays becomes 7, while days=seven fails
            // TryParse and rejects the argument.
            string a = arg.Substring(5);

            if (a.Length == 0)
                return true;

            int i;

            if (int.TryParse(a, out i) == false)
            {
                InvalidArgument(arg);
                return false;
            }

            Variables.reportDays = i;

            LogToFile.LogActivity("Application report days set from the command line to '" + a + "'");

            return true;
        }


        //***************************************************************************
        // FUNCTION:  Bool CaptureJobId(arg)
        //
        // PURPOSE:   Capture the Job argument
        //***************************************************************************
        private bool CaptureJobId(string arg)
        {
            // Same rule as CaptureReportDays, with the four-character "job=" key: an empty value
            // keeps jobId, and a non-integer fails.
            string a = arg.Substring(4);

            if (a.Length == 0)
                return true;

            int i;

            if (int.TryParse(a, out i) == false)
            {
                InvalidArgument(arg);
                return false;
            }

            Variables.jobId = i;

            LogToFile.LogActivity("Application job id set from the command line to '" + a + "'");

            return true;
        }


        //***************************************************************************
        // FUNCTION:  Bool CaptureStartupFile(arg)
        //
        // PURPOSE:   Capture the Startup file argument
        //***************************************************************************
        private bool CaptureStartupFile(string arg)
        {
            // The value must be a bare name, since an empty value or one containing any dot is
            // rejected. ".str" is then appended, so startup=site1 gives site1.str, while
            // startup=site1.str fails.
            string a = arg.Substring(8);

            int i = a.IndexOf(".");
            if (a.Length < 1 || i >= 0)
            {
                InvalidArgument(arg);
                return false;
            }

            a = a + ".str";

            Variables.startupFile = a;

            LogToFile.LogActivity("Override Startup File name from command line argument to '" + Variables.startupFile + "'");

            return true;
        }


        //***************************************************************************
        // FUNCTION:  Bool CaptureLogFile(arg)
        //
        // PURPOSE:   Capture the Log file argument
        //***************************************************************************
        private bool CaptureLogFile(string arg)
        {
            // Same bare-name rule as the startup file, with the library's log extension appended
            // to form the log file name.
            string a = arg.Substring(8);

            int i = a.IndexOf(".");
            if (a.Length < 1 || i >= 0)
            {
                InvalidArgument(arg);
                return false;
            }

            a = a + MMLibL.Constants.logExt;

            MMLibL.Variables.logFile = a;

            LogToFile.LogActivity("Override Log File name from command line argument to '" + MMLibL.Variables.logFile + "'");

            return true;
        }


        //***************************************************************************
        // FUNCTION:  Bool CaptureSource(arg)
        //
        // PURPOSE:   Capture the source argument
        //***************************************************************************
        private bool CaptureSource(string arg)
        {
            // Source, target and path values are stored without validation, so an empty value such
            // as source= sets the field to an empty string.
            string a = arg.Substring(7);

            Variables.sourceArg = a;

            LogToFile.LogActivity("Application source argument set from the command line to '" + a + "'");

            return true;
        }


        //***************************************************************************
        // FUNCTION:  Bool CaptureTarget(arg)
        //
        // PURPOSE:   Capture the target argument
        //***************************************************************************
        private bool CaptureTarget(string arg)
        {
            string a = arg.Substring(7);

            Variables.targetArg = a;

            LogToFile.LogActivity("Application target argument set from the command line to '" + a + "'");

            return true;
        }


        //***************************************************************************
        // FUNCTION:  Bool CapturePath(arg)
        //
        // PURPOSE:   Capture the path argument
        //***************************************************************************
        private bool CapturePath(string arg)
        {
            string a = arg.Substring(5);

            Variables.pathArg = a;

            LogToFile.LogActivity("Application path argument set from the command line to '" + a + "'");

            return true;
        }


        //***************************************************************************
        // FUNCTION:  Void InvalidArgument(arg)
        //
        // PURPOSE:   Report an Invalid Argument
        //***************************************************************************
        private void InvalidArgument(string arg)
        {
            // Only logs the argument; the false return that stops parsing comes from the caller.
            LogToFile.LogActivity("Invalid command line argument = " + arg);
        }
    }
}
