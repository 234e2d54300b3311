/*
 * Reads the enabled application option rows for the current company, application and executable
 * from UserApplicationOptions, and appends them to the shared MM.Variables.appOptions list. Get
 * returns true even when no rows match. It returns false with MM2403 when opening the connection,
 * running the query or reading a row throws.
 */
using System;
using System.Data.SqlClient;
using System.Windows;
using MM = ZenriVio;

using ApplicationOptionsModel = MMLibD.ApplicationOptionsModel;

namespace ZenriVio {
    internal class StartupLoadAppOptions {

        private const string myName = "StartupLoadAppOptions";

        /// <summary>
        /// Stays "" until Get fails, then holds "(MM2403)".
        /// </summary>
        public string FailedLocation = "";

        public bool Get(out string message, out string debugMsg) {

            message = debugMsg = "";

            // Rows with ExecutableId 0 are taken along with those for this executable. The
            // ordering puts every ExecutableId 0 row ahead of the executable's own rows, then
            // orders by keyword and sequence within each group.
            string sqlStmt =
                "SELECT [ApplicationId], [ExecutableId], [Keyword], [Sequence], [Value] " +
                "FROM [dbo].[UserApplicationOptions] " +
                "WHERE [CompanyId] = @CompanyId AND [ApplicationId] = @ApplicationId " +
                "AND [ExecutableId] IN (0, @ExecutableId) " +
                "AND [DisabledInd] = 0 " +
                "ORDER BY [ApplicationId], [ExecutableId], [Keyword], [Sequence]; ";

            using (SqlConnection cn = new SqlConnection(MM.Variables.mainConnectionString)) {
                SqlCommand cmd = new SqlCommand(sqlStmt, cn);
                // The ids come from shared state filled by earlier startup steps; with an id still
                // at -1, the query matches nothing and Get still returns true.
                cmd.Parameters.AddWithValue("@CompanyId", MM.Variables.companyId);
                cmd.Parameters.AddWithValue("@ApplicationId", MMLibW.Variables.applicationId);
                cmd.Parameters.AddWithValue("@ExecutableId", MMLibW.Variables.executableId);
                try {
                    cn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read()) {
                        ApplicationOptionsModel appOption = new ApplicationOptionsModel();
                        // GetInt16 needs smallint columns and GetString non-null text; a different
                        // type or a NULL throws and lands in the catch with MM2403.
                        appOption.ApplicationId = reader.GetInt16(reader.GetOrdinal("ApplicationId"));
                        appOption.ExecutableId = reader.GetInt16(reader.GetOrdinal("ExecutableId"));
                        appOption.Keyword = reader.GetString(reader.GetOrdinal("Keyword"));
                        appOption.Sequence = reader.GetInt16(reader.GetOrdinal("Sequence"));
                        appOption.Value = reader.GetString(reader.GetOrdinal("Value"));
                        // Rows are appended; the list is not cleared here, so a second call adds
                        // the same rows again.
                        MM.Variables.appOptions.Add(appOption);
                    }
                    reader.Close();
                    cn.Close();
                    return true;
                }
                catch (Exception ex) {
                    FailedLocation = "(MM2403)";
                    Console.WriteLine("StartupLoadAppOptions: Select Exception Type: {0}", ex.GetType());
                    Console.WriteLine("StartupLoadAppOptions:   Message: {0}", ex.Message);
                    message = "Application installation error! Contact your administrator.  " + FailedLocation;
                    debugMsg = "StartupLoadAppOptions: Select Failed: " + ex.Message;
                    return false;
                }
            }
        }
    }
}
