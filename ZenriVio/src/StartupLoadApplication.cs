/*
 * Looks up the enabled application and executable rows matching the shared keywords, and copies
 * their names, descriptions and ids into MMLibW.Variables. Get returns false with MM2401 when no
 * usable row was read and MM2402 when the query throws; otherwise it returns true.
 */
using System;
using System.Data.SqlClient;
using MM = ZenriVio;

namespace ZenriVio {
    internal class StartupLoadApplication {
       
        private const string myName = "StartupLoadApplication";

        /// <summary>
        /// Stays "" on success; set to "(MM2401)" or "(MM2402)" on failure.
        /// </summary>
        public string FailedLocation = "";

        public bool Get(out string message, out string debugMsg) {

            message = debugMsg = "";

            // Both the application and its executable must match their keywords and be enabled;
            // the join yields one row per matching executable.
            string sqlStmt =
                "SELECT A.[ApplicationId], A.[ApplicationName], A.[Description] AS [ApplicationDescription], " +
                "E.[ExecutableId], E.[ExecutableName], E.[Description] AS [ExecutableDescription] " +
                "FROM [dbo].[RefApplication] A " +
                "INNER JOIN [dbo].[RefApplicationExecutable] E ON E.[ApplicationId] = A.[ApplicationId] " +
                "WHERE A.[ApplicationKeyword] = @ApplicationKeyword AND A.[DisabledInd] = 0 " +
                "AND E.[ExecutableKeyword] = @ExecutableKeyword AND E.[DisabledInd] = 0 " +
                "ORDER BY A.[ApplicationName], E.[ExecutableName]; ";

            using (SqlConnection cn = new SqlConnection(MM.Variables.mainConnectionString)) {
                SqlCommand cmd = new SqlCommand(sqlStmt, cn);
                cmd.Parameters.AddWithValue("@ApplicationKeyword", MMLibW.Variables.applicationKeyword);
                cmd.Parameters.AddWithValue("@ExecutableKeyword", MMLibW.Variables.executableKeyword);
                try {
                    cn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    // Each row overwrites the shared values, so with several matches the last row
                    // in application-name then executable-name order wins.
                    while (reader.Read()) {
                        MMLibW.Variables.applicationName = reader.GetString(reader.GetOrdinal("ApplicationName"));
                        MMLibW.Variables.applicationDescription = reader.GetString(reader.GetOrdinal("ApplicationDescription"));
                        // GetInt16 needs smallint id columns; another type throws and ends in the
                        // catch with MM2402.
                        MMLibW.Variables.applicationId = reader.GetInt16(reader.GetOrdinal("ApplicationId"));
                        MMLibW.Variables.executableName = reader.GetString(reader.GetOrdinal("ExecutableName"));
                        MMLibW.Variables.executableDescription = reader.GetString(reader.GetOrdinal("ExecutableDescription"));
                        MMLibW.Variables.executableId = reader.GetInt16(reader.GetOrdinal("ExecutableId"));
                    }
                    reader.Close();
                    cn.Close();
                    // When no row matches, the ids are left untouched; this test only catches that
                    // because the drivers reset them to -1 first.
                    if (MMLibW.Variables.applicationId < 0 || MMLibW.Variables.executableId < 0) {
                        FailedLocation = "(MM2401)";
                        message = "Application installation error! Contact your administrator.  " + FailedLocation;
                        debugMsg = "StartupLoadApplication: Application/Executable row is missing!";
                        return false;
                    }
                    return true;
                }
                catch (Exception ex) {
                    FailedLocation = "(MM2402)";
                    Console.WriteLine("StartupLoadApplication: Select Exception Type: {0}", ex.GetType());
                    Console.WriteLine("StartupLoadApplication:   Message: {0}", ex.Message);
                    message = "Application installation error! Contact your administrator.  " + FailedLocation;
                    debugMsg = "StartupLoadApplication: Select Failed: " + ex.Message;
                    return false;
                }
            }
        }
    }
}
