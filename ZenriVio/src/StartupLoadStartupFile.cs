/*
 * Reads the startup file named in Variables.startupFile and copies its license, company, option
 * and database settings into the shared Variables fields. Each database entry is validated by
 * purpose, given a description, copied into Variables.databases, and may become the main
 * connection. A second pass then assigns connection details for named roles such as main, gold and
 * history. StartupLicenseAgreement.SetStatus connects with the main connection string chosen here,
 * so Read must run first.
 */
using System.Collections.Generic;

namespace ZenriVio
{
    public class StartupLoadStartupFile
    {

        private const string myName = "StartupLoadStartupFile";

        public bool Read(int ver, out string failedLocation, out string message, out string debugMsg, int adminBypass = 0)
        {
            message = debugMsg = "";

            failedLocation = "";

            MMLibJ.StartupReadFile sf = new MMLibJ.StartupReadFile();

            // Any of three signals counts as failure: a false return, startupSuccess false, or a
            // nonzero ErrorCode. The failure tag is built from the numeric code, so an ErrorCode
            // of 2401 becomes "(MM2401)" in failedLocation and in the message.
            if (sf.Read(1, Variables.startupFile, out MMLibJ.StartupFileModel sfm, out List<MMLibJ.DatabaseModel> databases, adminBypass) == false || sfm.startupSuccess == false || sfm.ErrorCode != 0)
            {
                failedLocation = "(MM" + sfm.ErrorCode.ToString() + ")";
                message = "Application installation error! Contact your administrator.  " + failedLocation;
                debugMsg = sfm.DebugMsg;

                return false;
            }

            // these were contained in the startup file

            Variables.licenseCode = sfm.LicenseCode;
            Variables.licenseId = sfm.LicenseId;
            Variables.companyId = sfm.CompanyId;
            Variables.serviceAccess = sfm.ServiceAccess;
            Variables.accountPlan = sfm.AccountPlan;

            // Options are trimmed, and only non-empty ones are appended to startupOptions; the
            // list is not cleared here, so a second call appends them again.
            Variables.startupOption1 = sfm.Option1.Trim();
            Variables.startupOption2 = sfm.Option2.Trim();
            Variables.startupOption3 = sfm.Option3.Trim();
            Variables.startupOption4 = sfm.Option4.Trim();
            Variables.startupOption5 = sfm.Option5.Trim();

            if (Variables.startupOption1 != "") Variables.startupOptions.Add(Variables.startupOption1);
            if (Variables.startupOption2 != "") Variables.startupOptions.Add(Variables.startupOption2);
            if (Variables.startupOption3 != "") Variables.startupOptions.Add(Variables.startupOption3);
            if (Variables.startupOption4 != "") Variables.startupOptions.Add(Variables.startupOption4);
            if (Variables.startupOption5 != "") Variables.startupOptions.Add(Variables.startupOption5);

            // The shared list is rebuilt from scratch, and the loop adds entries in the same order
            // as databases, so Variables.databases[i] and databases[i] refer to the same entry
            // inside the loop.
            Variables.databases.Clear();

            for (int i = 0; i < databases.Count; i++)
            {
                // Purpose is uppercased before validation, so "prod" is accepted and stored as
                // PROD.
                databases[i].DatabasePurpose = databases[i].DatabasePurpose.ToUpper();

                if (
                    databases[i].DatabasePurpose != "MM" &&
                    databases[i].DatabasePurpose != "DEV" &&
                    databases[i].DatabasePurpose != "UAT" &&
                    databases[i].DatabasePurpose != "PROD" &&
                    databases[i].DatabasePurpose != "ADMIN" &&
                    databases[i].DatabasePurpose != "WEB"
                    ) {

                    // One bad purpose aborts the whole read with MM2104; entries before it have
                    // already been added to Variables.databases, and the main connection may
                    // already be set.
                    failedLocation = ErrorCodes.Msg_ErrorCode_MM2104;
                    message = "Application installation error! Contact your administrator.  " + failedLocation;

                    return false;
                }

                databases[i].DatabaseDescription = DBFunctions.GetDBDescription(databases[i].DatabasePurpose, databases[i].DatabaseName);

                // An empty description leaves DescriptionFormatted unchanged; otherwise a
                // description such as Test becomes (Test).
                if (databases[i].DatabaseDescription != "")
                    databases[i].DescriptionFormatted = "(" + databases[i].DatabaseDescription + ")";

                // Copies the entry field by field into the library's own database model, which is
                // the type Variables.databases holds.
                MMLibD.DatabaseModel db = new MMLibD.DatabaseModel();
                db.Keyword = databases[i].Keyword;
                db.AccessMethod = databases[i].AccessMethod;
                db.DatabasePurpose = databases[i].DatabasePurpose;
                db.DatabaseName = databases[i].DatabaseName;
                db.DatabaseServer = databases[i].DatabaseServer;
                db.ConnectionString = databases[i].ConnectionString;
                db.DatabaseDescription = databases[i].DatabaseDescription;
                db.DescriptionFormatted = databases[i].DescriptionFormatted;
                db.Ix = databases[i].Ix;
                db.Sequence = databases[i].Sequence;
                db.Selected = databases[i].Selected;

                Variables.databases.Add(db);

                // The first entry with a connection string becomes the main connection, but only
                // if none was set before; the keyword pass below can still replace it.
                if (Variables.mainConnectionString == "" && databases[i].ConnectionString != "")
                {
                    Variables.mainConnectionString = Variables.databases[i].ConnectionString;
                    Variables.mainDatabaseServer = Variables.databases[i].DatabaseServer;
                    Variables.mainDatabaseName = Variables.databases[i].DatabaseName;
                    Variables.mainDatabasePurpose = Variables.databases[i].DatabasePurpose;
                }
            }

            // special priority for DalraDor databases

            for (int i = Variables.databases.Count - 1; i >= 0; i--)
            {
                // The pass runs from last to first, so when two entries share a keyword, the one
                // listed first is written last and wins. For example, main entries at positions 0
                // and 2 leave position 0 as the main connection, overriding the pick made above.
                // Only the sqlserver and mysql access methods qualify, and they are compared
                // case-sensitively.
                if (Variables.databases[i].Keyword == "main")
                    if (Variables.databases[i].AccessMethod == "sqlserver" || Variables.databases[i].AccessMethod == "mysql")
                    {
                        Variables.mainConnectionString = Variables.databases[i].ConnectionString;
                        Variables.mainDatabaseServer = Variables.databases[i].DatabaseServer;
                        Variables.mainDatabaseName = Variables.databases[i].DatabaseName;
                        Variables.mainDatabasePurpose = Variables.databases[i].DatabasePurpose;
                    }


                if (Variables.databases[i].Keyword == "gold")
                    if (Variables.databases[i].AccessMethod == "sqlserver" || Variables.databases[i].AccessMethod == "mysql")
                    {
                        Variables.goldConnectionString = Variables.databases[i].ConnectionString;
                        Variables.goldDatabaseServer = Variables.databases[i].DatabaseServer;
                        Variables.goldDatabaseName = Variables.databases[i].DatabaseName;
                        Variables.goldDatabasePurpose = Variables.databases[i].DatabasePurpose;
                    }

                if (Variables.databases[i].Keyword == "history")
                    if (Variables.databases[i].AccessMethod == "sqlserver" || Variables.databases[i].AccessMethod == "mysql")
                    {
                        Variables.historyConnectionString = Variables.databases[i].ConnectionString;
                        Variables.historyDatabaseServer = Variables.databases[i].DatabaseServer;
                        Variables.historyDatabaseName = Variables.databases[i].DatabaseName;
                        Variables.historyDatabasePurpose = Variables.databases[i].DatabasePurpose;
                    }

                if (Variables.databases[i].Keyword == "monitor")
                    if (Variables.databases[i].AccessMethod == "sqlserver" || Variables.databases[i].AccessMethod == "mysql")
                    {
                        Variables.monitorConnectionString = Variables.databases[i].ConnectionString;
                        Variables.monitorDatabaseServer = Variables.databases[i].DatabaseServer;
                        Variables.monitorDatabaseName = Variables.databases[i].DatabaseName;
                        Variables.monitorDatabasePurpose = Variables.databases[i].DatabasePurpose;
                    }

                if (Variables.databases[i].Keyword == "system")
                    if (Variables.databases[i].AccessMethod == "sqlserver" || Variables.databases[i].AccessMethod == "mysql")
                    {
                        Variables.systemConnectionString = Variables.databases[i].ConnectionString;
                        Variables.systemDatabaseServer = Variables.databases[i].DatabaseServer;
                        Variables.systemDatabaseName = Variables.databases[i].DatabaseName;
                        Variables.systemDatabasePurpose = Variables.databases[i].DatabasePurpose;
                    }


                if (Variables.databases[i].Keyword == "integration")
                    if (Variables.databases[i].AccessMethod == "sqlserver" || Variables.databases[i].AccessMethod == "mysql")
                    {
                        Variables.integrationConnectionString = Variables.databases[i].ConnectionString;
                        Variables.integrationDatabaseServer = Variables.databases[i].DatabaseServer;
                        Variables.integrationDatabaseName = Variables.databases[i].DatabaseName;
                        Variables.integrationDatabasePurpose = Variables.databases[i].DatabasePurpose;
                    }

                if (Variables.databases[i].Keyword == "client")
                    if (Variables.databases[i].AccessMethod == "sqlserver" || Variables.databases[i].AccessMethod == "mysql")
                    {
                        Variables.clientConnectionString = Variables.databases[i].ConnectionString;
                        Variables.clientDatabaseServer = Variables.databases[i].DatabaseServer;
                        Variables.clientDatabaseName = Variables.databases[i].DatabaseName;
                        Variables.clientDatabasePurpose = Variables.databases[i].DatabasePurpose;
                    }
            }

            // Roles with no qualifying entry keep whatever values they had before this call.
            return true;
        }
    }
}
