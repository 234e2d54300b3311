/*
 * Reads application and executable records from the RefApplication and RefApplicationExecutable
 * tables with parameterized SQL queries. One method maps an application keyword and an executable
 * keyword to their numeric ids over a given connection string; the other fills a joined
 * application and executable model for an executable keyword using Variables.mainConnectionString.
 * Both return false only from a caught exception, so a keyword with no matching row still returns
 * true.
 */
using System;
using System.Data.SqlClient;
using MMLibD;

namespace ZenriVio
{
    /// <summary>
    /// This class is designed to provide data for the RefApplication and RefApplicationExecutable tables.
    /// </summary>
    public class RefApplicationRead
    {
        #region variables
        const string
            myClass = "RefApplicationRead";

        #endregion "class variables"


        /// <summary>
        /// This will only return the application and executable ID's if the records exist in the database
        /// </summary>
        public bool GetApplicationId(string connString, string applicationKeyword, string executableKeyword, out int applicationId, out int executableId)
        {
            using (SqlConnection conn = new SqlConnection(connString))
            {
                // The ids are zeroed before the try, so a missing application or a failed query
                // leaves both at 0.
                applicationId = executableId = 0;
                // The left join keeps the application row when no executable matches, and ISNULL
                // turns the missing executable id into 0, so a result of 0 means the application
                // exists without that executable.
                string sql =
                    "SELECT A.[ApplicationId], ISNULL(E.[ExecutableId],0) AS [ExecutableId] FROM [dbo].[RefApplication] A " +
                    "LEFT OUTER JOIN [dbo].[RefApplicationExecutable] E ON E.[ApplicationId] = A.[ApplicationId] " +
                    "AND E.[ExecutableKeyword] = @ExecutableKeyword " +
                    "WHERE A.[ApplicationKeyword] = @ApplicationKeyword; ";
                try
                {
                    conn.Open();
                    SqlCommand com = new SqlCommand(sql, conn);
                    com.Parameters.AddWithValue("@ApplicationKeyword", applicationKeyword);
                    com.Parameters.AddWithValue("@ExecutableKeyword", executableKeyword);
                    SqlDataReader dr = com.ExecuteReader();
                    // If several rows come back the last one wins; with none the ids stay 0 and
                    // true is still returned.
                    while (dr.Read())
                    {
                        // GetInt16 expects smallint columns; any other column type throws here and
                        // the method returns false.
                        applicationId = dr.GetInt16(dr.GetOrdinal("ApplicationId"));
                        executableId = dr.GetInt16(dr.GetOrdinal("ExecutableId"));
                    }
                    dr.Close();
                    conn.Close();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public bool ReadExecutable(string executableKeyword, ref RefApplicationJoinModel model)
        {
            using (SqlConnection conn = new SqlConnection(Variables.mainConnectionString))
            {
                // The inner join returns no row when the executable keyword matches no executable,
                // and the aliases keep both tables' Description and DisabledInd columns apart for
                // GetOrdinal; no application keyword is checked.
                string sql =
                    "SELECT A.[ApplicationId], E.[ExecutableId], A.[ApplicationName], A.[ApplicationKeyword], A.[Description] [ApplicationDescription], A.[DisabledInd] [ApplicationDisabledInd], E.[ExecutableName], E.[ShortName], E.[ExecutableKeyword], E.[Description] [ExecutableDescription], E.[FileOrURL], E.[WebsiteInd], E.[BatchFriendlyInd], E.[AssistAvailInd], E.[DisabledInd] [ExecutableDisabledInd] FROM [dbo].[RefApplication] A " +
                    "INNER JOIN [dbo].[RefApplicationExecutable] E ON E.[ApplicationId] = A.[ApplicationId] " +
                    "AND E.[ExecutableKeyword] = @ExecutableKeyword; ";
                try
                {
                    conn.Open();
                    SqlCommand com = new SqlCommand(sql, conn);
                    com.Parameters.AddWithValue("@ExecutableKeyword", executableKeyword);
                    SqlDataReader dr = com.ExecuteReader();
                    // With no row the model keeps whatever the caller put in it and true is still
                    // returned; with several rows the last row's values remain.
                    while (dr.Read())
                    {
                        model.ApplicationId = dr.GetInt16(dr.GetOrdinal("ApplicationId"));
                        model.ExecutableId = dr.GetInt16(dr.GetOrdinal("ExecutableId"));
                        // GetString throws on a NULL column, which returns false with the fields
                        // read so far already written into the caller's model.
                        model.ApplicationName = dr.GetString(dr.GetOrdinal("ApplicationName"));
                        model.ApplicationKeyword = dr.GetString(dr.GetOrdinal("ApplicationKeyword"));
                        model.ApplicationDescription = dr.GetString(dr.GetOrdinal("ApplicationDescription"));
                        model.ApplicationDisabledInd = dr.GetBoolean(dr.GetOrdinal("ApplicationDisabledInd"));
                        model.ExecutableName = dr.GetString(dr.GetOrdinal("ExecutableName"));
                        model.ShortName = dr.GetString(dr.GetOrdinal("ShortName"));
                        model.ExecutableKeyword = dr.GetString(dr.GetOrdinal("ExecutableKeyword"));
                        model.ExecutableDescription = dr.GetString(dr.GetOrdinal("ExecutableDescription"));
                        model.FileOrURL = dr.GetString(dr.GetOrdinal("FileOrURL"));
                        model.WebsiteInd = dr.GetBoolean(dr.GetOrdinal("WebsiteInd"));
                        model.BatchFriendlyInd = dr.GetBoolean(dr.GetOrdinal("BatchFriendlyInd"));
                        model.AssistAvailInd = dr.GetBoolean(dr.GetOrdinal("AssistAvailInd"));
                        model.ExecutableDisabledInd = dr.GetBoolean(dr.GetOrdinal("ExecutableDisabledInd"));
                    }
                    dr.Close();
                    conn.Close();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

    }
}
