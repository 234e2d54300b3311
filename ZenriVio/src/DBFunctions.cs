/*
 * Static helpers for the app's SQL Server and MySQL databases: availability probes, a
 * table-existence check, the server's UTC time, the company logo, connection killing, and lookups
 * for connection strings and display descriptions. Most methods read shared settings from
 * Variables (main server and database name, main connection string, company id, the configured
 * database list) rather than taking them as arguments. Each method opens its own connection inside
 * a using block, so calls share no connection state. Failures are reported in different ways: the
 * availability probes write to the activity log, the table check uses LogMessage, the logo load
 * shows a message box, and the connection kill writes only to the console.
 */
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Data.SqlClient;
using System.Windows.Media.Imaging;
using System.IO;
using MySql.Data.MySqlClient;
using System.Windows;
using MMLibL;
using MMLibD;

namespace ZenriVio
{
    public static class DBFunctions
    {
        /// <summary>
        /// Location tag written into the LogMessageModel entry that CheckTableExistance logs on
        /// failure.
        /// </summary>
        private const string myName = "DBFunctions";

        /// <summary>
        /// Kill all current database connections so new records can be inserted and locks removed.
        /// </summary>
        public static void KillAllDBConnections()
        {
            string databaseName;
            Server server;
            Database dbToDrop;
            try
            {
                // The server and database both come from Variables, so this always acts on the
                // main database.
                databaseName = Variables.mainDatabaseName;

                server = new Server(Variables.mainDatabaseServer);

                dbToDrop = new Database(server, databaseName);

                // Refresh loads the database's current state from the server before Alter sends
                // changes back.
                dbToDrop.Refresh();

                // Terminates every server process attached to this database, which releases the
                // locks those processes hold.
                server.KillAllProcesses(databaseName);

                // RollbackTransactionsImmediately makes Alter roll back open transactions instead
                // of waiting for them to finish.
                dbToDrop.Alter(TerminationClause.RollbackTransactionsImmediately);
            }
            catch (Exception ex)
            {
                // Failures go only to the console, and the method returns void, so callers get no
                // signal that the kill did not happen.
                System.Console.WriteLine("KillAllDBConnections: Database Exception Type: {0}", ex.GetType());
                System.Console.WriteLine("KillAllDBConnections:   Message: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Check whether a database exists and is available
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="silent"></param>
        /// <returns></returns>
        public static bool CheckDatabase(string connectionString, bool silent)
        {
            // Success means the connection opened and a trivial GETUTCDATE query ran; the value
            // read is discarded.
            try
            {
                using (SqlConnection conn = new SqlConnection(connectionString))
                {
                    conn.Open();

                    SqlCommand cmd = conn.CreateCommand();
                    cmd.Connection = conn;
                    cmd.CommandText = "SELECT GETUTCDATE(); ";

                    SqlDataReader rdr = cmd.ExecuteReader();

                    rdr.Read();
                    rdr.Close();
                    conn.Close();

                    return true;
                }
            }
            catch (Exception ex)
            {
                // With silent set, the caller gets false and nothing is logged.
                if (silent)
                {
                    return false;
                }

                // Otherwise a banner and the full exception text go to the activity log, but the
                // method still only returns false, so closing the app is left to the caller.
                string warnLn01 = "The Database is not available, so this App will close. ";
                string warnLn02 = "Correct the problem, then restart the App.";
                string warnLn03 = "This application program will not open and run!";
                string warnLn04 = "V V V V V V V V V V V V V V V V V V V V V V V V V";
                string warnLn05 = "* * * * * * * * * * * * * * * * * * * * * * * * *";

                LogToFile.LogActivity(warnLn04); 
                LogToFile.LogActivity(warnLn01); 
                LogToFile.LogActivity(warnLn02); 
                LogToFile.LogActivity(warnLn03); 
                LogToFile.LogActivity(warnLn05);
                LogToFile.LogActivity("Error Message: " + ex.ToString());

                return false;
            }
        }

        /// <summary>
        /// Check whether a database exists and is available
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="silent"></param>
        /// <returns></returns>
        public static bool CheckMySQLDatabase(string connectionString, bool silent)
        {
            // Holds the exception text from either catch so the shared logging below can report
            // it.
            string msgInfo = "";

            try
            {
                using (MySqlConnection conn = new MySqlConnection(connectionString))
                {
                    conn.Open();

                    // UTC_TIMESTAMP serves as the MySQL counterpart of the GETUTCDATE probe used
                    // for SQL Server.
                    string mySQLUTCDateTimeQuery = "SELECT UTC_TIMESTAMP; ";
                    MySqlCommand commandUTCDateTimeQuery = new MySqlCommand(mySQLUTCDateTimeQuery, conn);
                    MySqlDataReader utcDateTimeRead = commandUTCDateTimeQuery.ExecuteReader();

                    utcDateTimeRead.Read();
                    utcDateTimeRead.Close();

                    return true;
                }
            }
            catch (MySqlException ex)
            {
                msgInfo = ex.ToString();
            }
            catch (Exception ex)
            {
                msgInfo = ex.ToString();
            }

            // Reached only after an exception, because the success path returns from inside the
            // using block.
            if (silent)
            {
                return false;
            }

            string warnLn01 = "The Database is not available, so this App will close. ";
            string warnLn02 = "Correct the problem, then restart the App.";
            string warnLn03 = "This application program will not open and run!";
            string warnLn04 = "V V V V V V V V V V V V V V V V V V V V V V V V V";
            string warnLn05 = "* * * * * * * * * * * * * * * * * * * * * * * * *";

            LogToFile.LogActivity(warnLn04);
            LogToFile.LogActivity(warnLn01);
            LogToFile.LogActivity(warnLn02);
            LogToFile.LogActivity(warnLn03);
            LogToFile.LogActivity(warnLn05);
            LogToFile.LogActivity("Error Message: " + msgInfo);

            return false;
        }

        /// <summary>
        /// Check the database table exists in the database,
        /// </summary>
        /// <param name="connectionString"></param>
        /// <param name="databaseName"></param>
        /// <param name="tableName"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public static bool CheckTableExistance(string connectionString, string databaseName, string tableName, out string message)
        {
            bool findResult;

            // message stays empty both on success and on a not-found result; it is set only when
            // an exception occurs.
            message = "";
            int tableCnt = 0;

            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                try
                {
                    conn.Open();

                    SqlCommand cmd = conn.CreateCommand();
                    cmd.Connection = conn;

                    // The database name can't be a parameter, so it is bracket-quoted with any ']'
                    // doubled, e.g. 'My]Db' becomes '[My]]Db]'. The table name is a parameter but
                    // is compared with LIKE, so '%' or '_' in it act as wildcards and can match
                    // several tables.
                    cmd.CommandText = "SELECT COUNT(1) FROM [" + (databaseName ?? "").Replace("]", "]]") + "].SYS.OBJECTS WHERE TYPE_DESC = 'USER_TABLE' AND NAME LIKE @TableName; ";
                    cmd.Parameters.AddWithValue("@TableName", (object)tableName ?? DBNull.Value);

                    SqlDataReader rdr = cmd.ExecuteReader();

                    // COUNT returns exactly one row, so this loop reads it once.
                    while (rdr.Read())
                        tableCnt = rdr.GetInt32(0);

                    rdr.Close();
                    conn.Close();

                    // Any count above zero counts as found; a pattern matching three tables still
                    // returns true.
                    if (tableCnt == 0)
                    {
                        findResult = false;
                    }
                    else
                        findResult = true;

                    return findResult;
                }
                catch (Exception ex)
                {
                    // Errors also return false, so a caller can only tell a failed query from a
                    // missing table by checking whether message is non-empty.
                    conn.Close();
                    message = "A fatal error was encountered: " + ex.Message;

                    LogMessageModel log = new LogMessageModel();

                    log.Location = myName;
                    log.Message = ex.Message;

                    LogMessage.Log(log);

                    return false;
                }
            }
        }

        /// <summary>
        /// Return the UTC DateTime from database
        /// </summary>
        /// <returns></returns>
        public static DateTime GetDatabaseUTCDateTime()
        {
            // Fallback returned when the query fails: the shared empty date constant.
            DateTime clientDateTime = MMLibD.Constants.emptyDate;

            using (SqlConnection conn = new SqlConnection(Variables.mainConnectionString))
            {
                // Open sits outside the try, so a connection failure propagates to the caller
                // instead of returning the fallback.
                conn.Open();

                SqlCommand cmd = conn.CreateCommand();
                // Once a connection has an open transaction, SqlClient requires each command on it
                // to have Transaction set, hence the assignment below.
                SqlTransaction tran = conn.BeginTransaction("GetDatabaseUTCDateTime");

                cmd.Connection = conn;
                cmd.Transaction = tran;

                try
                {
                    cmd.CommandText = "SELECT GETUTCDATE(); ";
                    SqlDataReader rdr = cmd.ExecuteReader();

                    rdr.Read();

                    // Reads the database server's clock rather than the local machine's.
                    clientDateTime = rdr.GetDateTime(0);

                    rdr.Close();
                    conn.Close();

                    return clientDateTime;
                }
                catch (Exception)
                {
                    return clientDateTime;
                }
            }
        }

        /// <summary>
        /// Company business settings are always treated as available
        /// </summary>
        /// <returns></returns>
        public static bool FindCompany()
        {
            // Returns true without querying anything.
            return true;
        }

        /// <summary>
        /// Fetch the logo image for current company
        /// </summary>
        /// <returns></returns>
        public static BitmapImage GetCompanyLogo()
        {
            // ISNULL turns a NULL logo into an empty value, so a company without a logo yields a
            // zero-length array rather than DBNull.
            string imageQuery = "SELECT ISNULL([LogoImage],'') AS [LogoImage] FROM [dbo].[UserCompany] WHERE [CompanyId] = @Comp; ";

            using (SqlConnection conn = new SqlConnection(Variables.mainConnectionString))
            {
                SqlCommand image = new SqlCommand(imageQuery, conn);

                image.Parameters.AddWithValue("@Comp", Variables.companyId);

                try
                {
                    conn.Open();
                    // ExecuteScalar returns null when no row matches the company id, and the cast
                    // keeps that null for the check below.
                    byte[] logoImage = (byte[])image.ExecuteScalar();

                    conn.Close();

                    // Both the no-row and the no-logo case return null without any message.
                    if (logoImage == null || logoImage.Length == 0)
                    {
                        return null;
                    }

                    // StreamSource must be set between BeginInit and EndInit for BitmapImage to
                    // decode the bytes.
                    MemoryStream ms = new MemoryStream(logoImage);
                    BitmapImage bitLogoImage = new BitmapImage();

                    bitLogoImage.BeginInit();
                    bitLogoImage.StreamSource = ms;
                    bitLogoImage.EndInit();

                    return bitLogoImage;
                }
                catch (Exception ex)
                {
                    System.Console.WriteLine("GetCompanyLogo: Select Exception Type: {0}", ex.GetType());
                    System.Console.WriteLine("GetCompanyLogo:   Message: {0}", ex.Message);

                    // A read or decode failure also shows a message box before returning null,
                    // unlike the empty-logo case.
                    MessageBox.Show("GetCompanyLogo: Select Failed: " + ex.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// Using the database purpose and name a description will be built
        /// </summary>
        /// <param name="databasePurpose"></param>
        /// <param name="databaseName"></param>
        /// <returns></returns>
        public static string GetDBDescription(string databasePurpose, string databaseName)
        {
            // Each part stays empty when its input matches no case, including null.
            string desc1 = "";
            string desc2 = "";
            string result;

            switch (databasePurpose)
            {
                case "DEV":
                    desc1 = "Development";
                    break;

                case "UAT":
                    desc1 = "User Acceptance";
                    break;

                case "PROD":
                    desc1 = "Production";
                    break;

                case "ADMIN":
                    desc1 = "Administration";
                    break;
            }

            switch (databaseName)
            {
                case "MMMain":
                    desc2 = "Master Database";
                    break;

                case "MMBatch":
                    desc2 = "Batch Database";
                    break;

                case "MMAutomation":
                    desc2 = "Automation Database";
                    break;

                case "MMHistory":
                    desc2 = "History Database";
                    break;
            }

            result = "";

            // Joins whichever parts are known: ('PROD','MMBatch') gives 'Production Batch
            // Database', ('QA','MMMain') gives 'Master Database', and two unknown inputs give an
            // empty string.
            if (desc1 != "" && desc2 != "")
                result = desc1 + " " + desc2;
            else if (desc1 != "")
                result = desc1;
            else if (desc2 != "")
                result = desc2;

            return result;
        }

        /// <summary>
        /// Get the server and database connection string from variables.
        /// </summary>
        /// <param name="keyword"></param>
        public static string GetConnectionString(string keyword, string purpose = "")
        {
            int i;
            string result = "";

            // Scans the configured databases in list order and returns the first with an exact
            // Keyword match and, when a purpose is given, a matching DatabasePurpose; an empty
            // purpose accepts any. No match returns an empty string.
            for (i = 0; i < Variables.databases.Count; i++)
            {
                if (Variables.databases[i].Keyword == keyword)
                {
                    if (purpose == "" || Variables.databases[i].DatabasePurpose == purpose)
                    {
                        result = Variables.databases[i].ConnectionString;
                        break;
                    }
                }
            }

            return result;
        }
    }
}
