/*
 * Loads the start file from JSON into a StartupFileModel and copies its databases into a separate
 * list, each stamped with its position. On any failure Read returns false and leaves an error code
 * and a message in a fresh model, so callers check the return value or startupSuccess before using
 * the data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace MMLibJ
{
    /// <summary>
    /// Reads the start file: a JSON file of StartupFileModel's fields with its list of databases,
    /// found beside the program unless the name holds a path.
    /// </summary>
    public class StartupReadFile
    {
        /// <summary>
        /// Error codes left in ErrorCode: the file is not there, the file cannot be parsed or holds
        /// nothing, or its Version differs from the one asked for.
        /// </summary>
        public const int errorFileMissing = 2401;
        public const int errorFileUnreadable = 2402;
        public const int errorFileVersion = 2403;

        public bool Read(int ver, string fileName, out StartupFileModel model, out List<DatabaseModel> databases, int adminBypass = 0)
        {
            model = new StartupFileModel();
            databases = new List<DatabaseModel>();
            // Path.Combine returns fileName itself when fileName is rooted, so a full path
            // bypasses the program's folder.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
            if (!File.Exists(path))
                return Fail(model, errorFileMissing, "StartupReadFile: start file '" + path + "' is missing");

            StartupFileModel read;
            try
            {
                read = JsonConvert.DeserializeObject<StartupFileModel>(File.ReadAllText(path));
            }
            catch (Exception ex)
            {
                return Fail(model, errorFileUnreadable, "StartupReadFile: start file '" + path + "' is unreadable: " + ex.Message);
            }
            if (read == null)
                return Fail(model, errorFileUnreadable, "StartupReadFile: start file '" + path + "' is empty");
            // The version must match exactly; a start file of version 3 read with ver 4 fails with
            // errorFileVersion.
            if (read.Version != ver)
                return Fail(model, errorFileVersion, "StartupReadFile: start file version " + read.Version + " is not " + ver);

            // The parsed model replaces the fresh one only after every check passes, so the error
            // details of a failed read are always on a model with startupSuccess false.
            model = read;
            for (int i = 0; i < model.Databases.Count; i++)
            {
                model.Databases[i].Ix = i;
                databases.Add(model.Databases[i]);
            }
            model.startupSuccess = true;
            return true;
        }

        /// <summary>
        /// Records the code and message on the model and returns false, so each failing check is a
        /// single return statement.
        /// </summary>
        private static bool Fail(StartupFileModel model, int errorCode, string debugMsg)
        {
            model.ErrorCode = errorCode;
            model.DebugMsg = debugMsg;
            return false;
        }
    }
}
