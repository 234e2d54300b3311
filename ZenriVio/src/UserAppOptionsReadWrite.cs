/*
 * Keeps user application options in the UserApplicationOptions table and in the in-memory list
 * Variables.appOptions in step. Find searches only the in-memory list. Save and MultiSave upsert
 * rows: they first count matches on company, application, executable, keyword and sequence, then
 * run an insert or an update. Delete and MultiDelete remove rows by the same key. Each write runs
 * in one transaction, and the in-memory list changes only after Commit succeeds. Every exception
 * is caught and logged under the class name, and the method reports false with a message.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using MMLibD;

namespace ZenriVio {

    public class UserAppOptionsReadWrite {

        const string myClass = "UserAppOptionsReadWrite";

        /// <summary>
        /// Scans every cached option for keyword and sequence and returns its index, with its value
        /// in value, or -1 and an empty string when none matches. The scan stops at the first match
        /// whose ExecutableId equals a non-negative executableId; otherwise the last match wins.
        /// E.g. matches at 2 (executable 5) and 7 (executable 9) return 2 for executableId 5 and 7
        /// for -1.
        /// </summary>
        public int Find(string keyword, int sequence, out string value, int executableId = -1) {
            int answer = -1;
            value = "";
            for (int i = 0; i < Variables.appOptions.Count; i++)
                if (Variables.appOptions[i].Keyword == keyword && Variables.appOptions[i].Sequence == sequence) {
                    answer = i;
                    value = Variables.appOptions[i].Value;
                    if (executableId >= 0 && Variables.appOptions[i].ExecutableId == executableId) break;
                }
            return answer;
        }

        private readonly string insertQuery = "INSERT INTO [dbo].[UserApplicationOptions] ([CompanyId], [ApplicationId], [ExecutableId], [Keyword], " + 
            "[Sequence], [Value], [DisabledInd], [CreateId], [CreateDate], [UpdateId], [UpdateDate]) VALUES " +
            "(@CompanyId, @ApplicationId, @ExecutableId, @Keyword, @Sequence, @Value, 0, @UpdateId, GETUTCDATE(), @UpdateId, GETUTCDATE()); ";
        /// <summary>
        /// An update also re-enables the row by setting DisabledInd back to 0.
        /// </summary>
        private readonly string updateQuery = "UPDATE [dbo].[UserApplicationOptions] " + 
            "SET [Value] = @Value, [DisabledInd] = 0, [UpdateId] = @UpdateId, [UpdateDate] = GETUTCDATE() WHERE " +
            "[CompanyId] = @CompanyId AND [ApplicationId] = @ApplicationId AND [ExecutableId] = @ExecutableId AND " +
            "[Keyword] = @Keyword AND [Sequence] = @Sequence; ";
        private readonly string deleteQuery = "DELETE FROM [dbo].[UserApplicationOptions] WHERE " +
            "[CompanyId] = @CompanyId AND [ApplicationId] = @ApplicationId AND [ExecutableId] = @ExecutableId AND " +
            "[Keyword] = @Keyword AND [Sequence] = @Sequence; ";
        /// <summary>
        /// Counts rows with the full key; the save methods insert when the count is 0 and update
        /// otherwise.
        /// </summary>
        private readonly string countQuery = "SELECT COUNT(1) FROM [dbo].[UserApplicationOptions] WHERE " +
            "[CompanyId] = @CompanyId AND [ApplicationId] = @ApplicationId AND [ExecutableId] = @ExecutableId AND " +
            "[Keyword] = @Keyword AND [Sequence] = @Sequence; ";

        /// <summary>
        /// Writes one option for the current company and application, under the application's
        /// executable or under executableId when it is zero or more, then updates the cache.
        /// Returns true on success; on any exception it logs ex.Message and returns false with a
        /// fixed message.
        /// </summary>
        public bool Save(string keyword, int sequence, string value, out string message, int executableId = -1) {
            message = "";
            using SqlConnection MyConnection = new(Variables.mainConnectionString);
            try {
                MyConnection.Open();
                SqlCommand MyCommand = MyConnection.CreateCommand();
                SqlTransaction MyTransaction = MyConnection.BeginTransaction("UpdateOptions");
                MyCommand.Connection = MyConnection;
                MyCommand.Transaction = MyTransaction;

                MyCommand.CommandText = countQuery;
                // Every parameter is added once, including @Value and @UpdateId, which the count
                // does not use, so the same command carries them into the insert or update that
                // follows.
                MyCommand.Parameters.AddWithValue("@CompanyId", Variables.companyId);
                MyCommand.Parameters.AddWithValue("@ApplicationId", MMLibW.Variables.applicationId);
                // A negative executableId selects the application's own executable id.
                if (executableId < 0)
                    MyCommand.Parameters.AddWithValue("@ExecutableId", MMLibW.Variables.executableId);
                else
                    MyCommand.Parameters.AddWithValue("@ExecutableId", executableId);
                MyCommand.Parameters.AddWithValue("@Keyword", keyword);
                MyCommand.Parameters.AddWithValue("@Sequence", sequence);
                MyCommand.Parameters.AddWithValue("@Value", value);
                MyCommand.Parameters.AddWithValue("@UpdateId", Variables.userId);
                // The count is read into n, and the reader must be closed before the same
                // connection can run the next command.
                SqlDataReader MyReader = MyCommand.ExecuteReader();
                int n = 0;
                while (MyReader.Read()) {
                    n = MyReader.GetInt32(0);
                }
                MyReader.Close();

                if (n == 0) MyCommand.CommandText = insertQuery; else MyCommand.CommandText = updateQuery;
                n = MyCommand.ExecuteNonQuery();

                // Commit comes before any cache change, so an exception before this point leaves
                // Variables.appOptions as it was.
                MyTransaction.Commit();
                MyConnection.Close();

                int i;
                // The cache is matched on keyword and sequence only, not on executable; the first
                // match gets the new value, and if there is none, a new entry holding just these
                // three fields is appended.
                for (i = 0; i < Variables.appOptions.Count; i++)
                    if (keyword == Variables.appOptions[i].Keyword && sequence == Variables.appOptions[i].Sequence) {
                        Variables.appOptions[i].Value = value;
                        break;
                    }
                if (i >= Variables.appOptions.Count) {
                    ApplicationOptionsModel myOption = new() {
                        Keyword = keyword,
                        Sequence = sequence,
                        Value = value
                    };
                    Variables.appOptions.Add(myOption);
                }

                return true;
            }
            catch (Exception ex) {
                message = "Saving of this option failed!";
                LogMessageModel myLogMessage = new() {
                    Location = myClass,
                    Message = ex.Message
                };
                LogMessage.Log(myLogMessage);
                return false;
            }
        }

        /// <summary>
        /// Saves keyword[i], sequence[i] and value[i] as parallel lists in one transaction, so on
        /// an exception nothing is committed. Lists of unequal length throw inside the try, so they
        /// also return false with the save message rather than propagating.
        /// </summary>
        public bool MultiSave(List<string> keyword, List<int> sequence, List<string> value, out string message, int executableId = -1) {
            message = "";
            using SqlConnection MyConnection = new(Variables.mainConnectionString);
            try {
                MyConnection.Open();
                SqlCommand MyCommand = MyConnection.CreateCommand();
                SqlTransaction MyTransaction = MyConnection.BeginTransaction("UpdateOptions");
                MyCommand.Connection = MyConnection;
                MyCommand.Transaction = MyTransaction;

                if (keyword.Count != sequence.Count || keyword.Count != value.Count) throw new ArgumentException("Multi Save request is out of balance");

                for (int i=0; i<keyword.Count; i++) {

                    MyCommand.CommandText = countQuery;
                    // The parameters are cleared on each pass, because adding the same names again
                    // would leave duplicates on the command.
                    MyCommand.Parameters.Clear();
                    MyCommand.Parameters.AddWithValue("@CompanyId", Variables.companyId);
                    MyCommand.Parameters.AddWithValue("@ApplicationId", MMLibW.Variables.applicationId);
                    if (executableId < 0)
                        MyCommand.Parameters.AddWithValue("@ExecutableId", MMLibW.Variables.executableId);
                    else
                        MyCommand.Parameters.AddWithValue("@ExecutableId", executableId);
                    MyCommand.Parameters.AddWithValue("@Keyword", keyword[i]);
                    MyCommand.Parameters.AddWithValue("@Sequence", sequence[i]);
                    MyCommand.Parameters.AddWithValue("@Value", value[i]);
                    MyCommand.Parameters.AddWithValue("@UpdateId", Variables.userId);
                    SqlDataReader MyReader = MyCommand.ExecuteReader();
                    int n = 0;
                    while (MyReader.Read()) {
                        n = MyReader.GetInt32(0);
                    }
                    MyReader.Close();

                    if (n == 0) MyCommand.CommandText = insertQuery; else MyCommand.CommandText = updateQuery;
                    n = MyCommand.ExecuteNonQuery();
                }

                MyTransaction.Commit();
                MyConnection.Close();

                // Each saved pair updates the cache the same way as Save; a key repeated in the
                // lists ends with its last value, both in the cache and in the table, since the
                // second count sees the row inserted earlier in the same transaction.
                for (int k = 0; k < keyword.Count; k++) {
                    int i;
                    for (i = 0; i < Variables.appOptions.Count; i++)
                        if (keyword[k] == Variables.appOptions[i].Keyword && sequence[k] == Variables.appOptions[i].Sequence) {
                            Variables.appOptions[i].Value = value[k];
                            break;
                        }
                    if (i >= Variables.appOptions.Count) {
                        ApplicationOptionsModel myOption = new() {
                            Keyword = keyword[k],
                            Sequence = sequence[k],
                            Value = value[k]
                        };
                        Variables.appOptions.Add(myOption);
                    }
                }

                return true;
            }
            catch (Exception ex) {
                message = "Saving of this option failed!";
                LogMessageModel myLogMessage = new() {
                    Location = myClass,
                    Message = ex.Message
                };
                LogMessage.Log(myLogMessage);
                return false;
            }
        }

        /// <summary>
        /// Removes the row for the key from the table and the first cached entry with the same
        /// keyword and sequence. Deleting zero rows is not treated as an error, so a key with no
        /// row still returns true.
        /// </summary>
        public bool Delete(string keyword, int sequence, out string message, int executableId = -1) {
            message = "";
            using (SqlConnection MyConnection = new(Variables.mainConnectionString))
                try {
                    MyConnection.Open();
                    SqlCommand MyCommand = MyConnection.CreateCommand();
                    SqlTransaction MyTransaction = MyConnection.BeginTransaction("DeleteOption");
                    MyCommand.Connection = MyConnection;
                    MyCommand.Transaction = MyTransaction;
                    MyCommand.Parameters.AddWithValue("@CompanyId", Variables.companyId);
                    MyCommand.Parameters.AddWithValue("@ApplicationId", MMLibW.Variables.applicationId);
                    if (executableId < 0)
                        MyCommand.Parameters.AddWithValue("@ExecutableId", MMLibW.Variables.executableId);
                    else
                        MyCommand.Parameters.AddWithValue("@ExecutableId", executableId);
                    MyCommand.Parameters.AddWithValue("@Keyword", keyword);
                    MyCommand.Parameters.AddWithValue("@Sequence", sequence);

                    // The parameters are bound before the command text is set; the delete uses
                    // only the key parameters.
                    MyCommand.CommandText = deleteQuery;
                    MyCommand.ExecuteNonQuery();

                    MyTransaction.Commit();
                    MyConnection.Close();

                    int i;
                    // The search stops at the first keyword and sequence match; if i reaches
                    // Count, no cached entry exists and nothing is removed.
                    for (i = 0; i < Variables.appOptions.Count; i++)
                        if (keyword == Variables.appOptions[i].Keyword && sequence == Variables.appOptions[i].Sequence) {
                            break;
                        }
                    if (i < Variables.appOptions.Count) Variables.appOptions.RemoveAt(i);

                    return true;
                }
                catch (Exception ex) {
                    message = "Deleteing of this option failed!";
                    LogMessageModel myLogMessage = new() {
                        Location = myClass,
                        Message = ex.Message
                    };
                    LogMessage.Log(myLogMessage);
                    return false;
                }
        }

        /// <summary>
        /// Deletes each keyword[i] and sequence[i] pair in one transaction, with the same length
        /// check and failure handling as MultiSave.
        /// </summary>
        public bool MultiDelete(List<string> keyword, List<int> sequence, out string message, int executableId = -1) {
            message = "";
            using SqlConnection MyConnection = new(Variables.mainConnectionString);
            try {
                MyConnection.Open();
                SqlCommand MyCommand = MyConnection.CreateCommand();
                SqlTransaction MyTransaction = MyConnection.BeginTransaction("DeleteOption");
                MyCommand.Connection = MyConnection;
                MyCommand.Transaction = MyTransaction;

                if (keyword.Count != sequence.Count) throw new ArgumentException("Multi Delete request is out of balance");

                for (int i = 0; i < keyword.Count; i++) {
                    MyCommand.Parameters.Clear();
                    MyCommand.Parameters.AddWithValue("@CompanyId", Variables.companyId);
                    MyCommand.Parameters.AddWithValue("@ApplicationId", MMLibW.Variables.applicationId);
                    if (executableId < 0)
                        MyCommand.Parameters.AddWithValue("@ExecutableId", MMLibW.Variables.executableId);
                    else
                        MyCommand.Parameters.AddWithValue("@ExecutableId", executableId);
                    MyCommand.Parameters.AddWithValue("@Keyword", keyword[i]);
                    MyCommand.Parameters.AddWithValue("@Sequence", sequence[i]);

                    MyCommand.CommandText = deleteQuery;
                    MyCommand.ExecuteNonQuery();
                }

                MyTransaction.Commit();
                MyConnection.Close();

                // Each pair removes at most one cached entry, the first match, even when several
                // entries share that keyword and sequence.
                for (int k = 0; k < keyword.Count; k++) {
                    int i;
                    for (i = 0; i < Variables.appOptions.Count; i++)
                        if (keyword[k] == Variables.appOptions[i].Keyword && sequence[k] == Variables.appOptions[i].Sequence) {
                            break;
                        }
                    if (i < Variables.appOptions.Count) Variables.appOptions.RemoveAt(i);
                }

                return true;
            }
            catch (Exception ex) {
                message = "Deleteing of this option failed!";
                LogMessageModel myLogMessage = new() {
                    Location = myClass,
                    Message = ex.Message
                };
                LogMessage.Log(myLogMessage);
                return false;
            }
        }

    }
}
