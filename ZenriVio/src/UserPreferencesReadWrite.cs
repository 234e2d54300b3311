/*
 * Reads and writes preferences that combine reference defaults in RefPreferences with company
 * overrides in UserPreferences. Each read unions enabled reference rows (Sort 1) with the
 * company's user rows joined to a matching enabled reference row (Sort 2), then keeps rows whose
 * application and executable ids are 0 or the requested ones, so 0 means the row applies to all.
 * ReadStart and ReadAll append every matching row for the caller to resolve; ReadPreference folds
 * one keyword's rows into a single result. Write inserts or updates user rows in one transaction,
 * choosing by the UserExists flag the reads set.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using MMLibD;
using MMLibW;

namespace ZenriVio
{
    public class UserPreferencesReadWrite
    {
        string myClass = "UserPreferencesReadWrite";

        // Read all preferences for a user
        // Return false if user's preferences could not be read
        public bool ReadStart(ref List<PreferencesModel> preferencesList, out string message)
        {
            message = "";
 
            // The connection comes from Variables.mainConnectionString and the company filter from
            // Variables.companyId, so both need values before any call.
            using (SqlConnection con = new SqlConnection(Variables.mainConnectionString))
            {
                try
                {
                    con.Open();
                    // User must be logged in and business identified, database is always company database

                    SqlCommand cmd2 = con.CreateCommand();
                    cmd2.Connection = con;
                    // Rows come back ordered by Keyword then Sort, so within a keyword the default
                    // rows precede the user rows, and keeping the last row per keyword gives the
                    // user value when one exists. A user row repeats once for each reference row
                    // it joins to, for example when a keyword has reference rows at application 0
                    // and at the current application.
                    cmd2.CommandText =
                        "SELECT [Keyword], [Value], [Sort], [ApplicationId], [ExecutableId] " +
                        "FROM ( " +
                        "SELECT [ApplicationId], [ExecutableId], [Keyword], [Value], 1 [Sort] " +
                        "FROM [dbo].[RefPreferences] " +
                        "WHERE [DisabledInd] = 0 " +
                        "UNION ALL " +
                        "SELECT U.[ApplicationId], U.[ExecutableId], U.[Keyword], U.[Value], 2 [Sort] " +
                        "FROM [dbo].[UserPreferences] U " +
                        "INNER JOIN [dbo].[RefPreferences] R  " +
                        "      ON R.[ApplicationId] IN (0, U.[ApplicationId]) " +
                        "     AND R.[ExecutableId] IN (0, U.[ExecutableId]) " +
                        "     AND R.[Keyword] = U.[Keyword] " +
                        "WHERE U.[CompanyId] = @CompanyId " +
                        "AND U.[DisabledInd] = 0" +
                        "AND R.[DisabledInd] = 0) X " +
                        "WHERE [ApplicationId] IN (0, @ApplicationId) " +
                        "AND [ExecutableId] IN (0, @ExecutableId) " +
                        "ORDER BY [Keyword], [Sort], [ApplicationId], [ExecutableId]; ";

                    // With the current MMLibW application 3 and executable 5, rows for application
                    // 0 or 3 and executable 0 or 5 are kept.
                    cmd2.Parameters.AddWithValue("@CompanyId", Variables.companyId);
                    cmd2.Parameters.AddWithValue("@ApplicationId", MMLibW.Variables.applicationId);
                    cmd2.Parameters.AddWithValue("@ExecutableId", MMLibW.Variables.executableId);
                    SqlDataReader reader2 = cmd2.ExecuteReader();

                    // preferencesList is not cleared, so repeated calls add the same rows again;
                    // only the four basic fields are filled, the rest keep whatever a new
                    // PreferencesModel holds.
                    while (reader2.Read())
                    {
                        PreferencesModel newP = new PreferencesModel();

                        // GetInt16 requires smallint id columns; a type mismatch or a NULL throws,
                        // and the call returns false with the error text in message.
                        newP.ApplicationId = reader2.GetInt16(reader2.GetOrdinal("ApplicationId"));
                        newP.ExecutableId = reader2.GetInt16(reader2.GetOrdinal("ExecutableId"));
                        newP.Keyword = reader2.GetString(reader2.GetOrdinal("Keyword"));
                        newP.Value = reader2.GetString(reader2.GetOrdinal("Value"));
                        preferencesList.Add(newP);
                    }
                    reader2.Close();
                    con.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    // Rows read before a failure stay in the list.
                    LogMessageModel log = new LogMessageModel();
                    log.Location = myClass + "-LoadFromDefault";
                    log.Message = ex.Message;
                    LogMessage.Log(log);
                    message = ex.Message;
                    return false;
                }
            }
        }

        // Read an individual preference
        // If user's value is different from ref then use the user's preference
        // Preference stays empty if it is not found
        public bool ReadPreference(out PreferencesModel preference, out string message,
            string keyword, int applicationId = -1, int executableId = -1)
        {
            message = "";
            preference = new PreferencesModel();

            using (SqlConnection con = new SqlConnection(Variables.mainConnectionString))
            {
                try
                {
                    con.Open();
                    // User must be logged in and business identified, database is always company database


                    SqlCommand cmd2 = con.CreateCommand();
                    cmd2.Connection = con;
                    // Unlike ReadStart, this query keeps disabled user rows and returns their
                    // DisabledInd, and the reference join matches executables by @ExecutableId
                    // rather than by the user row's executable.
                    cmd2.CommandText =
                        "SELECT [Keyword], [Value], [Sort], [ApplicationId], [ExecutableId], " +
                        "[PreferenceSubjectId], [PreferenceSubjectId2], [PreferenceSubjectId3], " +
                        "[PreferenceName], [ShortName], [Description], [DataTypeId], [SortSeq], " +
                        "[SystemOnlyInd], [DisabledInd], [UserExists] " +
                        "FROM ( " +
                        "SELECT [ApplicationId], [ExecutableId], [Keyword], [Value], 1 [Sort], " +
                        "[PreferenceSubjectId], [PreferenceSubjectId2], [PreferenceSubjectId3], " +
                        "[PreferenceName], [ShortName], [Description], [DataTypeId], [SortSeq], " +
                        "[SystemOnlyInd], [DisabledInd], CAST(0 AS BIT) [UserExists] " +
                        "FROM [dbo].[RefPreferences] " +
                        "WHERE [DisabledInd] = 0 " +
                        "UNION ALL " +
                        "SELECT U.[ApplicationId], U.[ExecutableId], U.[Keyword], U.[Value], 2 [Sort], " +
                        "R.[PreferenceSubjectId], R.[PreferenceSubjectId2], R.[PreferenceSubjectId3], " +
                        "R.[PreferenceName], R.[ShortName], R.[Description], R.[DataTypeId], R.[SortSeq], " +
                        "R.[SystemOnlyInd], U.[DisabledInd], CAST(1 AS BIT) [UserExists] " +
                        "FROM [dbo].[UserPreferences] U " +
                        "INNER JOIN [dbo].[RefPreferences] R  " +
                        "      ON R.[ApplicationId] IN (0, U.[ApplicationId]) " +
                        "     AND R.[ExecutableId] IN (0, @ExecutableId) " +
                        "     AND R.[Keyword] = U.[Keyword] " +
                        "WHERE U.[CompanyId] = @CompanyId " +
                        "AND R.[DisabledInd] = 0) X " +
                        "WHERE [ApplicationId] IN (0, @ApplicationId) " +
                        "AND [ExecutableId] IN (0, @ExecutableId) " +
                        "AND [Keyword] = @Keyword " +
                        "ORDER BY [ApplicationId], [ExecutableId], [Sort]; ";

                    cmd2.Parameters.AddWithValue("@CompanyId", Variables.companyId);
                    // The -1 defaults are sent unchanged, not replaced with the current ids, so a
                    // call without ids matches only rows whose ids are 0 or -1.
                    cmd2.Parameters.AddWithValue("@ApplicationId", applicationId);
                    cmd2.Parameters.AddWithValue("@ExecutableId", executableId);
                    cmd2.Parameters.AddWithValue("@Keyword", keyword);
                    SqlDataReader reader2 = cmd2.ExecuteReader();

                    // Each row overwrites preference, so the last row in ApplicationId,
                    // ExecutableId, Sort order wins. For reference and user rows at (0,0) plus a
                    // reference row at application 3, the application 3 default is returned; with
                    // only the (0,0) pair, the user row wins.
                    while (reader2.Read())
                    {
                        // In user rows the descriptive columns come from the joined reference row,
                        // while Value and DisabledInd come from the user row.
                        preference.ApplicationId = reader2.GetInt16(reader2.GetOrdinal("ApplicationId"));
                        preference.ExecutableId = reader2.GetInt16(reader2.GetOrdinal("ExecutableId"));
                        preference.Keyword = reader2.GetString(reader2.GetOrdinal("Keyword"));
                        preference.Value = reader2.GetString(reader2.GetOrdinal("Value"));
                        preference.PreferenceSubjectId = reader2.GetInt16(reader2.GetOrdinal("PreferenceSubjectId"));
                        preference.PreferenceSubjectId2 = reader2.GetInt16(reader2.GetOrdinal("PreferenceSubjectId2"));
                        preference.PreferenceSubjectId3 = reader2.GetInt16(reader2.GetOrdinal("PreferenceSubjectId3"));
                        preference.PreferenceName = reader2.GetString(reader2.GetOrdinal("PreferenceName"));
                        preference.ShortName = reader2.GetString(reader2.GetOrdinal("ShortName"));
                        preference.Description = reader2.GetString(reader2.GetOrdinal("Description"));
                        preference.DataTypeId = reader2.GetInt16(reader2.GetOrdinal("DataTypeId"));
                        preference.SortSeq = reader2.GetInt16(reader2.GetOrdinal("SortSeq"));
                        preference.SystemOnlyInd = reader2.GetBoolean(reader2.GetOrdinal("SystemOnlyInd"));
                        preference.DisabledInd = reader2.GetBoolean(reader2.GetOrdinal("DisabledInd"));
                        // Write reads this flag to choose between updating the existing user row
                        // and inserting a new one.
                        preference.UserExists = reader2.GetBoolean(reader2.GetOrdinal("UserExists"));
                    }
                    reader2.Close();
                    con.Close();
                    // When no row matches, preference stays as newly constructed and the result is
                    // still true, so callers must check its fields to detect not found.
                    return true;
                }
                catch (Exception ex)
                {
                    LogMessageModel log = new LogMessageModel();
                    log.Location = myClass + "-LoadFromDefault";
                    log.Message = ex.Message;
                    LogMessage.Log(log);
                    message = ex.Message;
                    return false;
                }
            }
        }

        // Read all preferences for a user
        // Return false if user's preferences could not be read
        // Optional values for applicationId and executableId
        public bool ReadAll(ref List<PreferencesModel> preferencesList, out string message,
            int applicationId = -1, int executableId = -1)
        {
            message = "";
            using (SqlConnection con = new SqlConnection(Variables.mainConnectionString))
            {
                try
                {
                    con.Open();
                    // User must be logged in and business identified, database is always company database

                    SqlCommand cmd2 = con.CreateCommand();
                    cmd2.Connection = con;
                    // The same union as ReadPreference without the keyword filter; the outer WHERE
                    // is appended below according to the optional ids.
                    cmd2.CommandText =
                        "SELECT [Keyword], [Value], [Sort], [ApplicationId], [ExecutableId], " +
                        "[PreferenceSubjectId], [PreferenceSubjectId2], [PreferenceSubjectId3], " +
                        "[PreferenceName], [ShortName], [Description], [DataTypeId], [SortSeq], " +
                        "[SystemOnlyInd], [DisabledInd], [UserExists] " +
                        "FROM ( " +
                        "SELECT [ApplicationId], [ExecutableId], [Keyword], [Value], 1 [Sort], " +
                        "[PreferenceSubjectId], [PreferenceSubjectId2], [PreferenceSubjectId3], " +
                        "[PreferenceName], [ShortName], [Description], [DataTypeId], [SortSeq], " +
                        "[SystemOnlyInd], [DisabledInd], CAST(0 AS BIT) [UserExists] " +
                        "FROM [dbo].[RefPreferences] " +
                        "WHERE [DisabledInd] = 0 " +
                        "UNION ALL " +
                        "SELECT U.[ApplicationId], U.[ExecutableId], U.[Keyword], U.[Value], 2 [Sort], " +
                        "R.[PreferenceSubjectId], R.[PreferenceSubjectId2], R.[PreferenceSubjectId3], " +
                        "R.[PreferenceName], R.[ShortName], R.[Description], R.[DataTypeId], R.[SortSeq], " +
                        "R.[SystemOnlyInd], U.[DisabledInd], CAST(1 AS BIT) [UserExists] " +
                        "FROM [dbo].[UserPreferences] U " +
                        "INNER JOIN [dbo].[RefPreferences] R  " +
                        "      ON R.[ApplicationId] IN (0, U.[ApplicationId]) " +
                        "     AND R.[ExecutableId] IN (0, @ExecutableId) " +
                        "     AND R.[Keyword] = U.[Keyword] " +
                        "WHERE U.[CompanyId] = @CompanyId " +
                        "AND R.[DisabledInd] = 0) X ";
                    // A negative id keeps the shared 0 rows plus the current application; a
                    // non-negative id must match exactly, so passing 3 drops application 0 rows
                    // and passing 0 returns only shared rows.
                    if(applicationId < 0)
                        cmd2.CommandText += "WHERE [ApplicationId] IN (0, @ApplicationId) ";
                    else
                        cmd2.CommandText += "WHERE [ApplicationId] = @ApplicationId ";
                    if (executableId < 0)
                        cmd2.CommandText += "AND [ExecutableId] IN (0, @ExecutableId) ";
                    else
                        cmd2.CommandText += "AND [ExecutableId] = @ExecutableId ";
                    // Ordering matches ReadStart, so defaults precede user rows within each
                    // keyword.
                    cmd2.CommandText += "ORDER BY [Keyword], [Sort], [ApplicationId], [ExecutableId]; ";

                    cmd2.Parameters.AddWithValue("@CompanyId", Variables.companyId);
                    // A negative argument is replaced by the current MMLibW id here, and that
                    // value also feeds the @ExecutableId used in the reference join.
                    if (applicationId < 0)
                        cmd2.Parameters.AddWithValue("@ApplicationId", MMLibW.Variables.applicationId);
                    else
                        cmd2.Parameters.AddWithValue("@ApplicationId", applicationId);
                    if (executableId < 0)
                        cmd2.Parameters.AddWithValue("@ExecutableId", MMLibW.Variables.executableId);
                    else
                        cmd2.Parameters.AddWithValue("@ExecutableId", executableId);

                    SqlDataReader reader2 = cmd2.ExecuteReader();

                    while (reader2.Read())
                    {
                        PreferencesModel newP = new PreferencesModel();

                        newP.ApplicationId = reader2.GetInt16(reader2.GetOrdinal("ApplicationId"));
                        newP.ExecutableId = reader2.GetInt16(reader2.GetOrdinal("ExecutableId"));
                        newP.Keyword = reader2.GetString(reader2.GetOrdinal("Keyword"));
                        newP.Value = reader2.GetString(reader2.GetOrdinal("Value"));
                        newP.PreferenceSubjectId = reader2.GetInt16(reader2.GetOrdinal("PreferenceSubjectId"));
                        newP.PreferenceSubjectId2 = reader2.GetInt16(reader2.GetOrdinal("PreferenceSubjectId2"));
                        newP.PreferenceSubjectId3 = reader2.GetInt16(reader2.GetOrdinal("PreferenceSubjectId3"));
                        newP.PreferenceName = reader2.GetString(reader2.GetOrdinal("PreferenceName"));
                        newP.ShortName = reader2.GetString(reader2.GetOrdinal("ShortName"));
                        newP.Description = reader2.GetString(reader2.GetOrdinal("Description"));
                        newP.DataTypeId = reader2.GetInt16(reader2.GetOrdinal("DataTypeId"));
                        newP.SortSeq = reader2.GetInt16(reader2.GetOrdinal("SortSeq"));
                        newP.SystemOnlyInd = reader2.GetBoolean(reader2.GetOrdinal("SystemOnlyInd"));
                        newP.DisabledInd = reader2.GetBoolean(reader2.GetOrdinal("DisabledInd"));
                        newP.UserExists = reader2.GetBoolean(reader2.GetOrdinal("UserExists"));
                        // Appended without clearing, as in ReadStart.
                        preferencesList.Add(newP);
                    }
                    reader2.Close();
                    con.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    LogMessageModel log = new LogMessageModel();
                    log.Location = myClass + "-LoadFromDefault";
                    log.Message = ex.Message;
                    LogMessage.Log(log);
                    message = ex.Message;
                    return false;
                }
            }
        }

        // Update user and reference preferences records
        public bool Write(List<PreferencesModel> preferencesList, out string message)
        {
            message = "";
            // Insert for preferences with no user row yet; @UpdateId fills both the creator and
            // updater columns, and both dates use the server's UTC time.
            string sqlCommand1 =
                "INSERT INTO [dbo].[UserPreferences] " +
                "( [CompanyId], [ApplicationId], [ExecutableId], [Keyword], [Value] " +
                ", [DisabledInd], [CreateId], [CreateDate], [UpdateId], [UpdateDate] ) " +
                "VALUES ( @CompanyId, @ApplicationId, @ExecutableId, @Keyword, @Value " +
                ", @DisabledInd, @UpdateId, GETUTCDATE(), @UpdateId, GETUTCDATE() ); ";

            // Only rows whose value or disabled flag changed are updated, so unchanged preferences
            // keep their UpdateId and UpdateDate; zero affected rows is not treated as an error.
            string sqlCommand2 =
                "UPDATE [dbo].[UserPreferences] " +
                "SET [Value] = @Value " +
                ", [DisabledInd] = @DisabledInd " +
                ", [UpdateId] = @UpdateId " +
                ", [UpdateDate] = GETUTCDATE() " +
                "WHERE [CompanyId] = @CompanyId " +
                "AND [ApplicationId] = @ApplicationId " +
                "AND [ExecutableId] = @ExecutableId " +
                "AND [Keyword] = @Keyword " +
                "AND ([Value] != @Value " +
                "  OR [DisabledInd] != @DisabledInd); ";

            using (SqlConnection con = new SqlConnection(Variables.mainConnectionString))
            {
                // Open sits outside the try, so a connection failure throws to the caller instead
                // of returning false.
                con.Open();
                SqlCommand cmd1 = con.CreateCommand();
                // All rows share one transaction, so either every insert and update commits or
                // none do.
                SqlTransaction transaction1 = con.BeginTransaction("WritePreference");
                try
                {
                    cmd1.Connection = con;
                    cmd1.Transaction = transaction1;

                    for (int i = 0; i < preferencesList.Count; i++)
                    {
                        // A preference read only from defaults has UserExists false and gets a new
                        // user row; one read from a user row is updated in place.
                        if (preferencesList[i].UserExists)
                            cmd1.CommandText = sqlCommand2;
                        else
                            cmd1.CommandText = sqlCommand1;
                        // One command serves every row, so its parameters are cleared before each
                        // new set is added.
                        cmd1.Parameters.Clear();
                        cmd1.Parameters.AddWithValue("@CompanyId", Variables.companyId);
                        cmd1.Parameters.AddWithValue("@ApplicationId", preferencesList[i].ApplicationId);
                        cmd1.Parameters.AddWithValue("@ExecutableId", preferencesList[i].ExecutableId);
                        cmd1.Parameters.AddWithValue("@Keyword", preferencesList[i].Keyword);
                        cmd1.Parameters.AddWithValue("@Value", preferencesList[i].Value);
                        cmd1.Parameters.AddWithValue("@DisabledInd", preferencesList[i].DisabledInd);
                        // CompanyId and UpdateId come from Variables.companyId and
                        // Variables.userId, not from the model.
                        cmd1.Parameters.AddWithValue("@UpdateId", Variables.userId);
                        cmd1.ExecuteNonQuery();
                    }
                    // An empty list commits an empty transaction and returns true.
                    transaction1.Commit();
                    con.Close();
                    return true;
                }
                catch (Exception e)
                {
                    // Attempt to roll back the transaction.
                    try
                    {
                        // A failed statement undoes the whole batch; the original error is logged
                        // only when the rollback succeeds, otherwise only the rollback error is
                        // logged.
                        transaction1.Rollback();

                        LogMessageModel logMessage = new LogMessageModel();
                        logMessage.Location = myClass;
                        logMessage.Message = e.Message;
                        LogMessage.Log(logMessage);
                    }
                    catch (Exception ex2)
                    {
                        // A failing rollback, for example on a broken connection, is caught here
                        // so Write still returns false rather than throwing.
                        LogMessageModel logMessage = new LogMessageModel();
                        logMessage.Location = myClass;
                        logMessage.Message = ex2.Message;
                        LogMessage.Log(logMessage);
                    }
                    // message stays empty on these failures, so callers learn of them only from
                    // the false result and the log.
                    return false;
                }
            }
        }
    }
}
