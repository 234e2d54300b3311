/*
 * Reads and writes application log records in the SysLogMessages table. Read builds a filtered,
 * ordered SELECT from a criteria model and appends one report model per row to the caller's list.
 * Write truncates long text, skips a model already in the in-memory recent list, may pop the
 * message up, and sends exceptions to the log file through ErrorToFile before inserting the
 * record. Before the database is checked, Write sends every record to the file instead of the
 * table. Both methods default to Variables.mainConnectionString and scope rows by
 * Variables.companyId.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Data;
using System.Data.SqlClient;

using MMLibD;
using MMLibW;

namespace ZenriVio
{
    public class SysLogMessagesReadWrite
    {
        //-----------------------------------------------------------------------------------------
        private const string myClass = "SysLogMessagesReadWrite";

        //-----------------------------------------------------------------------------------------
        public bool Read(SysLogMessagesCriteriaModel criteria, ref List<SysLogMessagesReportModel> messageLog, out string message)
        {
            // Returns true with rows appended to messageLog, which is not cleared first, or false
            // with the exception text in message.
            message = "";

            // An empty connection string is replaced on the criteria object itself, so the caller
            // sees the default afterwards.
            if (criteria.ConnectionString == "")
                criteria.ConnectionString = Variables.mainConnectionString;

            using (SqlConnection conn = new SqlConnection(criteria.ConnectionString))
            {
                try
                {
                    conn.Open();
                    SqlCommand command = conn.CreateCommand();
                    command.Connection = conn;

                    // The left joins keep log rows whose application or executable has no
                    // reference row, and ISNULL reports those names as N/A. Each optional filter
                    // below appends an AND clause, so every fragment ends with a space.
                    command.CommandText =
                        "SELECT L.[LogMessageId], L.[CreateDate], L.[RunSession], L.[Version], ISNULL(A.[ApplicationName],'N/A') [ApplicationName], ISNULL(E.[ExecutableName],'N/A') [ExecutableName], L.[Location], L.[SubLocation], L.[Message], L.[Query], L.[ExceptionInd], L.[SystemOnlyInd] " +
                        "FROM [dbo].[SysLogMessages] L " +
                        "LEFT OUTER JOIN [dbo].[RefApplication] A ON A.[ApplicationId] = L.[ApplicationId] " +
                        "LEFT OUTER JOIN [dbo].[RefApplicationExecutable] E" +
                        "      ON E.[ApplicationId] = L.[ApplicationId] " +
                        "\t   AND E.[ExecutableId] = L.[ExecutableId] " +
                        "WHERE L.[CompanyId] = @CompanyId " +
                        "AND L.[CreateDate] >= @FromDate AND L.[CreateDate] <= @ToDate ";

                    // Only the clause is conditional. The @Search parameter is always added and
                    // wraps the text in %, so any substring of the message matches.
                    if (criteria.SearchText != "")
                        command.CommandText +=
                        "AND L.[Message] LIKE @Search ";

                    // A positive day count overrides the from date. The to date becomes the
                    // current UTC time when it still equals ultimateDate, and NumberDays 7 then
                    // sets the from date seven days before it. The criteria's dates are changed in
                    // place.
                    if (criteria.NumberDays > 0)
                    {
                        if (criteria.CreateToDate == MMLibD.Constants.ultimateDate)
                            criteria.CreateToDate = DateTime.UtcNow;

                        criteria.CreateFromDate = criteria.CreateToDate.AddDays(criteria.NumberDays * -1);
                    }

                    // Zero or negative ids mean no filter on that column.
                    if (criteria.ApplicationId > 0)
                        command.CommandText += "AND L.[ApplicationId] = @ApplicationId ";
                    if (criteria.ExecutableId > 0)
                        command.CommandText += "AND L.[ExecutableId] = @ExecutableId ";

                    // Each flag adds its own clause. Setting both ExceptionOnlyInd and
                    // ExceptionNoneInd, or both System flags, returns no rows.
                    if (criteria.ExceptionOnlyInd)
                        command.CommandText += "AND L.[ExceptionInd] = 1 ";
                    if (criteria.ExceptionNoneInd)
                        command.CommandText += "AND L.[ExceptionInd] = 0 ";
                    if (criteria.SystemOnlyInd)
                        command.CommandText += "AND L.[SystemOnlyInd] = 1 ";
                    if (criteria.SystemNoneInd)
                        command.CommandText += "AND L.[SystemOnlyInd] = 0 ";

                    // The ascending sort lists the lowest ids first; otherwise the highest come
                    // first.
                    if (criteria.SortAscendingInd)
                        command.CommandText += "ORDER BY [LogMessageId]; ";
                    else
                        command.CommandText += "ORDER BY [LogMessageId] DESC; ";

                    // Every parameter is bound whether or not its clause was appended. The dates
                    // are bound after the day-count adjustment, so the computed range is the one
                    // used.
                    command.Parameters.AddWithValue("@CompanyId", Variables.companyId);
                    command.Parameters.AddWithValue("@Search", "%" + criteria.SearchText + "%");
                    command.Parameters.AddWithValue("@FromDate", criteria.CreateFromDate);
                    command.Parameters.AddWithValue("@ToDate", criteria.CreateToDate);
                    command.Parameters.AddWithValue("@ApplicationId", criteria.ApplicationId);
                    command.Parameters.AddWithValue("@ExecutableId", criteria.ExecutableId);

                    // Columns are read by name. ApplicationName and ExecutableName arrive as N/A
                    // rather than NULL because of ISNULL.
                    SqlDataReader dataTable = command.ExecuteReader();
                    while (dataTable.Read())
                    {
                        SysLogMessagesReportModel dataModel = new SysLogMessagesReportModel();
                        // DatabaseName comes from the criteria, not from a column of the query.
                        dataModel.DatabaseName = criteria.DatabaseName;
                        dataModel.LogMessageId = dataTable.GetInt32(dataTable.GetOrdinal("LogMessageId"));
                        dataModel.RunSession = dataTable.GetDateTime(dataTable.GetOrdinal("RunSession"));
                        dataModel.ApplicationName = dataTable.GetString(dataTable.GetOrdinal("ApplicationName"));
                        dataModel.ExecutableName = dataTable.GetString(dataTable.GetOrdinal("ExecutableName"));
                        dataModel.Version = dataTable.GetString(dataTable.GetOrdinal("Version"));
                        dataModel.Location = dataTable.GetString(dataTable.GetOrdinal("Location"));
                        dataModel.SubLocation = dataTable.GetString(dataTable.GetOrdinal("SubLocation"));
                        dataModel.Message = dataTable.GetString(dataTable.GetOrdinal("Message"));
                        dataModel.Query = dataTable.GetString(dataTable.GetOrdinal("Query"));
                        dataModel.ExceptionInd = dataTable.GetBoolean(dataTable.GetOrdinal("ExceptionInd"));
                        dataModel.SystemOnlyInd = dataTable.GetBoolean(dataTable.GetOrdinal("SystemOnlyInd"));
                        dataModel.CreateDate = dataTable.GetDateTime(dataTable.GetOrdinal("CreateDate"));
                        messageLog.Add(dataModel);
                    }
                    dataTable.Close();

                    conn.Close();
                    return true;
                }
                catch (Exception error)
                {
                    // Failures are logged through LogMessage under this class's name, and the
                    // error text also goes back through message.
                    LogMessageModel logModel = new LogMessageModel();
                    logModel.Location = myClass;
                    logModel.Message = message = error.Message;
                    LogMessage.Log(logModel);
                    return false;
                }
            }
        }

        //-----------------------------------------------------------------------------------------
        public void Write(LogMessageModel model)
        {
            // Each flag records whether its text was cut, and is stored with the row.
            bool
                    messageTrimmedInd = false,
                    queryTrimmedInd = false;

            // With a debugger attached, an over-long message is shown and execution breaks before
            // the message is cut.
            if (model.Message.Length > 4000 && System.Diagnostics.Debugger.IsAttached)
            {
                MessageBox.Show(model.Message);
                System.Diagnostics.Debugger.Break();
            }
            // Message and Query are each cut to their first 4000 characters. A 4500-character
            // message keeps 4000 and sets MessageTrimmedInd.
            if (model.Message.Length > 4000)
            {
                model.Message = model.Message.Substring(0, 4000);
                messageTrimmedInd = true;
            }
            if (model.Query.Length > 4000)
            {
                model.Query = model.Query.Substring(0, 4000);
                queryTrimmedInd = true;
            }

            // A model already present in the recent list, as compared by ==, is skipped entirely:
            // no popup, no file entry and no insert.
            for (int x = 0; x < Variables.logMessageList.Count; x++)
            {
                if (model == Variables.logMessageList[x]) return;
            }

            // The list holds the last 100 models, and adding one more drops the oldest first.
            if (Variables.logMessageList.Count >= 100) Variables.logMessageList.RemoveAt(0);
            Variables.logMessageList.Add(model);

            // Popups appear unless silent mode or the model's SilentInd is set. DebugPopInd shows
            // one even then.
            if (!Variables.runSilentRunDeep && !model.SilentInd) MessageBox.Show(model.Message);
            else if (model.DebugPopInd) MessageBox.Show(model.Message);

            // Until Variables.databaseChecked is set, every record goes only to the log file.
            // Afterwards, exceptions go to both the file and the table.
            if (!Variables.databaseChecked) { ErrorToFile(model); return; }
            if (model.ExceptionInd) ErrorToFile(model);

            using (SqlConnection Conn = new SqlConnection(Variables.mainConnectionString))
            {
                try
                {
                    Conn.Open();
                    SqlCommand Command = Conn.CreateCommand();
                    Command.Connection = Conn;

                    // CreateDate comes from the server's GETUTCDATE. CreateId is filled from the
                    // @UpdateId parameter, which is bound to Variables.userId.
                    Command.CommandText =
                        "INSERT INTO [dbo].[SysLogMessages] ([RunSession], [CompanyId], [ApplicationId], [ExecutableId], [Version], [Location], [SubLocation], [Message], [MessageTrimmedInd], [Query], [QueryTrimmedInd], [ExceptionInd], [SystemOnlyInd], [CreateId], [CreateDate]) " +
                        "VALUES (@RunSession, @CompanyId, @ApplicationId, @ExecutableId, @Version, @Location, @SubLocation, @Message, @MessageTrimmedInd, @Query, @QueryTrimmedInd, @ExceptionInd, @SystemOnlyInd, @UpdateId, GETUTCDATE()); ";

                    // The run session and the application and executable ids come from library
                    // variables, not from the model.
                    Command.Parameters.AddWithValue("@RunSession", MMLibD.Variables.runSession);
                    Command.Parameters.AddWithValue("@CompanyId", Variables.companyId);
                    Command.Parameters.AddWithValue("@ApplicationId", MMLibW.Variables.applicationId);
                    Command.Parameters.AddWithValue("@ExecutableId", MMLibW.Variables.executableId);
                    Command.Parameters.AddWithValue("@Version", Constants.versionReleaseShort);
                    Command.Parameters.AddWithValue("@Location", model.Location);
                    Command.Parameters.AddWithValue("@SubLocation", model.SubLocation);
                    Command.Parameters.AddWithValue("@Message", model.Message);
                    Command.Parameters.AddWithValue("@MessageTrimmedInd", messageTrimmedInd);
                    Command.Parameters.AddWithValue("@Query", model.Query);
                    Command.Parameters.AddWithValue("@QueryTrimmedInd", queryTrimmedInd);
                    Command.Parameters.AddWithValue("@ExceptionInd", model.ExceptionInd);
                    Command.Parameters.AddWithValue("@SystemOnlyInd", model.SystemOnlyInd);
                    Command.Parameters.AddWithValue("@UpdateId", Variables.userId);

                    Command.ExecuteNonQuery();
                    Conn.Close();
                }
                catch (Exception error)
                {
                    // A failed insert is reported by popup, which MessageBox skips in silent mode,
                    // and noted in the log file. The row is not retried and nothing is rethrown.
                    MessageBox.Show("Logging failure = " + error.Message);

                    if (model.ExceptionInd)
                        MMLibL.LogToFile.LogActivity("Error when logging exception!");
                    else
                        MMLibL.LogToFile.LogActivity("Error when logging message!");

                    Conn.Close();
                }
            }
        }

        //-----------------------------------------------------------------------------------------
        private void ErrorToFile(LogMessageModel model)
        {
            // Writes a blank line, a header, the message and another blank line. For example,
            // Location Shutdown with an empty SubLocation and SystemOnlyInd set gives the header
            // "Exception @ Shutdown (sys)".
            MMLibL.LogToFile.LogActivity(" ");

            string exceptionMessage = "Exception @ " + model.Location;
            if (model.SubLocation != "") exceptionMessage = exceptionMessage + " and " + model.SubLocation;
            if (model.SystemOnlyInd) exceptionMessage += " (sys)";

            MMLibL.LogToFile.LogActivity(exceptionMessage);
            MMLibL.LogToFile.LogActivity(model.Message);
            MMLibL.LogToFile.LogActivity(" ");
        }
    }
}
