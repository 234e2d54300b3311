/*
 * Data that goes to and from the message log: one message to write, the criteria of a search over
 * logged messages, and one row of that search's report. Every date here starts at a bound that a
 * SQL Server datetime can hold, never at DateTime.MinValue, which such a column cannot store.
 */
namespace MMLibD
{
    /// <summary>
    /// One message for the message log. It is silent unless the caller clears SilentInd.
    /// </summary>
    public class LogMessageModel
    {
        public string Location { get; set; } = "";
        public string SubLocation { get; set; } = "";
        public string Message { get; set; } = "";
        public string Query { get; set; } = "";
        public bool SilentInd { get; set; } = true;
        public bool ExceptionInd { get; set; } = false;
        public bool SystemOnlyInd { get; set; } = false;
        public bool DebugPopInd { get; set; } = false;
    }

    /// <summary>
    /// The criteria's date range starts as wide as a SQL Server datetime allows, emptyDate to
    /// ultimateDate, so a caller narrows it only by setting one or both ends.
    /// </summary>
    public class SysLogMessagesCriteriaModel
    {
        public string ConnectionString { get; set; } = "";
        public string DatabaseName { get; set; } = "";
        public string SearchText { get; set; } = "";
        public int NumberDays { get; set; } = 0;
        public System.DateTime CreateFromDate { get; set; } = Constants.emptyDate;
        public System.DateTime CreateToDate { get; set; } = Constants.ultimateDate;
        /// <summary>
        /// These ids start at 0 here, while the web service and application models start theirs at
        /// -1.
        /// </summary>
        public int ApplicationId { get; set; } = 0;
        public int ExecutableId { get; set; } = 0;
        public bool ExceptionOnlyInd { get; set; } = false;
        public bool ExceptionNoneInd { get; set; } = false;
        public bool SystemOnlyInd { get; set; } = false;
        public bool SystemNoneInd { get; set; } = false;
        public bool SortAscendingInd { get; set; } = false;
    }

    public class SysLogMessagesReportModel
    {
        public string DatabaseName { get; set; } = "";
        public int LogMessageId { get; set; }
        /// <summary>
        /// Report dates start at emptyDate, so a row whose date was never filled still shows a date
        /// a SQL Server datetime can hold.
        /// </summary>
        public System.DateTime CreateDate { get; set; } = Constants.emptyDate;
        public System.DateTime RunSession { get; set; } = Constants.emptyDate;
        public string Version { get; set; } = "";
        public string ApplicationName { get; set; } = "";
        public string ExecutableName { get; set; } = "";
        public string Location { get; set; } = "";
        public string SubLocation { get; set; } = "";
        public string Message { get; set; } = "";
        public string Query { get; set; } = "";
        public bool ExceptionInd { get; set; }
        public bool SystemOnlyInd { get; set; }
    }
}
