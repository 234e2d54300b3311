/*
 * Loads preference settings at startup into the shared Preferences fields. Load first resets every
 * field to a built-in default. It then reads all preference entries into
 * Preferences.preferencesList and applies each keyword and value through UpdatePreferences. A
 * value that fails to parse is logged, replaced by its default and counted as an error without
 * failing the load. Only a failed read of the preference data makes Load return false with a user
 * message.
 */
using System;

namespace ZenriVio
{

    internal class StartupLoadPreferences
    {

        private const string myName = "StartupLoadPreferences";

        /// <summary>
        /// Holds the error tag of the fatal failure, if any, and is appended to the user message
        /// that Load returns.
        /// </summary>
        public string FailedLocation = "";
        /// <summary>
        /// Instance counters that Load does not reset, so a second Load on the same object adds to
        /// the earlier counts.
        /// </summary>
        int errorCount = 0;
        int fatalCount = 0;

        /// <summary>
        /// Fallback values, used both before reading and whenever a stored value fails to parse.
        /// </summary>
        int defaultErrorLimit = 500;
        int defaultRetryLimit = 0;
        int defaultEventDelay = 200;
        int defaultDBControlledTimeout = 0;
        int defaultDBExtendedTimeout = 0;
        int defaultBackupCount = 10;


        //***************************************************************************
        // FUNCTION:  Result Load(errors, message, debugMsg);
        //
        // PURPOSE:   Loads preferences data
        //***************************************************************************
        public bool Load(out int errors, out string message, out string debugMsg)
        {
            message = debugMsg = "";
            errors = 0;

            // Resetting everything first means a keyword missing from the preference data keeps
            // its default rather than a value from an earlier load.
            Preferences.ErrorLimit = defaultErrorLimit;
            Preferences.DefaultDateTime = MMLibD.Constants.emptyDate;   // set to zero so it is not used
            Preferences.RetryLimit = defaultRetryLimit;
            Preferences.EventDelay = defaultEventDelay;
            Preferences.RootFolder = "";
            Preferences.ImportFileFolder = "";
            Preferences.ImportFileArchiveFolder = "";
            Preferences.ExportFileFolder = "";
            Preferences.ExportFileArchiveFolder = "";
            Preferences.FileNameDateMask = "";
            Preferences.DBControlledTimeout = defaultDBControlledTimeout;
            Preferences.DBExtendedTimeout = defaultDBExtendedTimeout;
            Preferences.BackupCount = defaultBackupCount;
            Preferences.BackupDelete = "";

            UserPreferencesReadWrite ld = new UserPreferencesReadWrite();

            // On a failed read, the loop below still applies whatever the list holds, and the
            // failure is reported only after that.
            bool returnStatus = ld.ReadStart(ref Preferences.preferencesList, out debugMsg);    // gets the preference data (all of it)
            if (returnStatus == false)
            {
                FailedLocation = ErrorCodes.Msg_ErrorCode_MM2801;
                fatalCount++;
            }

            // Entries are applied in list order, so if a keyword appears twice, the later value
            // wins.
            foreach (PreferencesModel ppm in Preferences.preferencesList)
                UpdatePreferences(ppm.Keyword, ppm.Value, out _);

            // errors counts values that were replaced by defaults; these are logged once as a
            // summary but do not make Load fail.
            errors = errorCount;
            if (errorCount > 0)
            {
                MMLibD.LogMessageModel lm = new MMLibD.LogMessageModel();
                lm.Location = "StartupLoadPreferencesPreferencesLoad";
                lm.Message = "There were errors in the preferences data";
                LogMessage.Log(lm);
            }

            // Success needs both a successful read and no fatal count; bad values alone still
            // return true.
            if (fatalCount == 0 && returnStatus == true)
                return true;

            message = "Application installation error! Contact your administrator.  " + FailedLocation;

            MMLibD.LogMessageModel lm1 = new MMLibD.LogMessageModel();
            lm1.Location = "StartupLoadPreferencesPreferencesLoad";
            lm1.Message = "There were fatal errors reading the preferences data";
            LogMessage.Log(lm1);

            return false;
        }


        //***************************************************************************
        // FUNCTION:  Result UpdatePreferences(keyword, value, debugMsg);
        //
        // PURPOSE:   Update the local preferences object
        //***************************************************************************
        private void UpdatePreferences(string keyword, string value, out string debugMsg)
        {
            debugMsg = "";
            string fullError = "";

            // Keywords match case-sensitively, and any keyword not listed here is ignored without
            // counting an error.
            switch (keyword)
            {
                case "BackupCount":
                    // int.TryParse writes 0 into the target when parsing fails, so the default is
                    // put back explicitly. For example, a BackupCount of "ten" is logged, reset to
                    // 10 and counted as one error. Parsed numbers are not range-checked, so a
                    // negative count is kept.
                    if (int.TryParse(value, out Preferences.BackupCount) == false)
                    {
                        fullError = "Bad " + keyword + ": " + value;
                        MMLibD.LogMessageModel lm1 = new MMLibD.LogMessageModel();
                        lm1.Location = myName;
                        lm1.Message = fullError;
                        LogMessage.Log(lm1);
                        Preferences.BackupCount = defaultBackupCount;
                        errorCount++;
                    }
                    break;
                case "BackupDelete":
                    Preferences.BackupDelete = value;
                    // Only the exact lowercase values delete, ask and none are kept; anything
                    // else, including "Ask" or an empty string, becomes delete without counting an
                    // error.
                    if (Preferences.BackupDelete != "delete" && Preferences.BackupDelete != "ask" && Preferences.BackupDelete != "none")
                        Preferences.BackupDelete = "delete";    // default
                    break;
                case "DBControlledTimeout":
                    if (int.TryParse(value, out Preferences.DBControlledTimeout) == false)
                    {
                        fullError = "Bad " + keyword + ": " + value;
                        MMLibD.LogMessageModel lm1 = new MMLibD.LogMessageModel();
                        lm1.Location = myName;
                        lm1.Message = fullError;
                        LogMessage.Log(lm1);
                        Preferences.DBControlledTimeout = defaultDBControlledTimeout;
                        errorCount++;
                    }
                    break;
                case "DBExtendedTimeout":
                    if (int.TryParse(value, out Preferences.DBExtendedTimeout) == false)
                    {
                        fullError = "Bad " + keyword + ": " + value;
                        MMLibD.LogMessageModel lm1 = new MMLibD.LogMessageModel();
                        lm1.Location = myName;
                        lm1.Message = fullError;
                        LogMessage.Log(lm1);
                        Preferences.DBExtendedTimeout = defaultDBExtendedTimeout;
                        errorCount++;
                    }
                    break;
                // Folder and mask values are stored as given, with no check that they exist or are
                // well formed.
                case "RootFolder":
                    Preferences.RootFolder = value;
                    break;
                case "ImportFileFolder":
                    Preferences.ImportFileFolder = value;
                    break;
                // The stored keyword ImportArchiveFolder sets ImportFileArchiveFolder, and the
                // ExportArchiveFolder keyword below follows the same pattern.
                case "ImportArchiveFolder":
                    Preferences.ImportFileArchiveFolder = value;
                    break;
                case "ExportFileFolder":
                    Preferences.ExportFileFolder = value;
                    break;
                case "ExportArchiveFolder":
                    Preferences.ExportFileArchiveFolder = value;
                    break;
                case "FileNameDateMask":
                    Preferences.FileNameDateMask = value;
                    break;
                case "DefaultDateTime":
                    // DateTime.TryParse leaves DateTime.MinValue in the target on failure, so the
                    // empty date is restored afterwards.
                    if (DateTime.TryParse(value, out Preferences.DefaultDateTime) == false)
                    {
                        fullError = "Bad " + keyword + ": " + value;
                        MMLibD.LogMessageModel lm1 = new MMLibD.LogMessageModel();
                        lm1.Location = myName;
                        lm1.Message = fullError;
                        LogMessage.Log(lm1);
                        Preferences.DefaultDateTime = MMLibD.Constants.emptyDate;   // set to zero so it is not used
                        errorCount++;
                    }
                    break;
                case "ErrorLimit":
                    if (int.TryParse(value, out Preferences.ErrorLimit) == false)
                    {
                        fullError = "Bad " + keyword + ": " + value;
                        MMLibD.LogMessageModel lm1 = new MMLibD.LogMessageModel();
                        lm1.Location = myName;
                        lm1.Message = fullError;
                        LogMessage.Log(lm1);
                        Preferences.ErrorLimit = defaultErrorLimit;
                        errorCount++;
                    }
                    break;
                case "EventDelay":
                    if (int.TryParse(value, out Preferences.EventDelay) == false)
                    {
                        fullError = "Bad " + keyword + ": " + value;
                        MMLibD.LogMessageModel lm1 = new MMLibD.LogMessageModel();
                        lm1.Location = myName;
                        lm1.Message = fullError;
                        LogMessage.Log(lm1);
                        Preferences.EventDelay = defaultEventDelay;
                        errorCount++;
                    }
                    break;
                case "RetryLimit":
                    if (int.TryParse(value, out Preferences.RetryLimit) == false)
                    {
                        fullError = "Bad " + keyword + ": " + value;
                        MMLibD.LogMessageModel lm1 = new MMLibD.LogMessageModel();
                        lm1.Location = myName;
                        lm1.Message = fullError;
                        LogMessage.Log(lm1);
                        Preferences.RetryLimit = defaultRetryLimit;
                        errorCount++;
                    }
                    break;
            }
        }
    }
}
