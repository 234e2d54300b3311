/*
 * Records whether the license agreement has been accepted, both on the object and in the database.
 * GetStatus combines GetApplicationStatus and GetLicenseStatus and reports false if either does.
 * SetStatus writes the accepted flag to three user tables inside one transaction on the main
 * connection string. StartupLoadStartupFile.Read chooses that connection string, so the startup
 * file must be read before SetStatus is called.
 */
using System;
using System.Data.SqlClient;
using MMLibW;

namespace ZenriVio
{
    internal class StartupLicenseAgreement
    {

        private const string myName = "StartupLicenseAgreement";

        /// <summary>
        /// Instance flag set by GetStatus and SetStatus; SetStatus changes it before the database
        /// writes, so it holds the requested value even when the transaction later fails.
        /// </summary>
        private bool LicenseAgreementAccepted = false;


        //**********************************************************************************************************
        // FUNCTION: bool GetStatus()
        //
        // PURPOSE:  Returns whether or not the current user [location] has or has not accepted the License
        //**********************************************************************************************************
        public bool GetStatus()
        {
            LicenseAgreementAccepted = true;

            // Both checks run before returning, even when the first one already reports false.
            bool status = true;

            if (GetApplicationStatus() == false)
                status = false;

            if (GetLicenseStatus() == false)
                status = false;

            return status;
        }


        //**********************************************************************************************************
        // FUNCTION: bool GetApplicationStatus()
        //
        // PURPOSE:  Returns whether or not the current user company has or has not accepted the License
        //**********************************************************************************************************
        public bool GetApplicationStatus()
        {
            return true;
        }


        //**********************************************************************************************************
        // FUNCTION: bool GetLicenseStatus()
        //
        // PURPOSE:  Returns whether or not the current license has or has not accepted the License
        //**********************************************************************************************************
        public bool GetLicenseStatus()
        {
            return true;
        }


        //**********************************************************************************************************
        // FUNCTION: bool SetStatus(accepted, msg, debugMsg);
        //
        // PURPOSE:  Sets the current user, company, and license ids have/have not accepted the License
        //**********************************************************************************************************
        public bool SetStatus(bool accepted, out string message, out string debugMsg)
        {
            message = debugMsg = "";

            // The using block disposes the connection on every path, including the returns inside
            // the try and any exception thrown before it.
            using (SqlConnection conn = new SqlConnection(Variables.mainConnectionString))
            {
                // Open and BeginTransaction sit outside the try, so a connection or transaction
                // failure is thrown to the caller instead of being turned into a false return.
                conn.Open();

                SqlCommand com = conn.CreateCommand();
                SqlTransaction tra = conn.BeginTransaction("AgreementTransaction");
                com.Connection = conn;
                // The command must carry the transaction, because SQL Server refuses to run a
                // command without it on a connection that has a pending local transaction.
                com.Transaction = tra;

                try
                {
                    // Parameters are added once and reused by all three statements below, which
                    // only change CommandText.
                    com.Parameters.AddWithValue("@App", MMLibW.Variables.applicationId);
                    com.Parameters.AddWithValue("@Comp", Variables.companyId);
                    com.Parameters.AddWithValue("@Lic", Variables.licenseId);

                    // The flag is stored as 1 for accepted and 0 for declined.
                    if (accepted == true)
                    {
                        com.Parameters.AddWithValue("@Ind", 1);
                        LicenseAgreementAccepted = true;
                    }
                    else
                    {
                        com.Parameters.AddWithValue("@Ind", 0);
                        LicenseAgreementAccepted = false;
                    }

                    // The LicenseAcceptedInd != @Ind filter limits the update to enabled rows
                    // whose flag differs. LicenseAcceptedDate is therefore stamped only when the
                    // flag actually changes, and setting the same value twice keeps the first
                    // date.
                    com.CommandText =
                        "UPDATE [dbo].[UserApplication] SET " +
                        "[LicenseAcceptedInd] = @Ind, [LicenseAcceptedDate] = GETUTCDATE() " +
                        "WHERE [DisabledInd] = 0 " +
                        "AND [LicenseAcceptedInd] != @Ind " +
                        "AND [ApplicationId] = @App " +
                        "AND [LicenseId] = @Lic; ";

                    com.ExecuteNonQuery();

                    // Same flag change, applied to UserLocation rows.
                    com.CommandText =
                        "UPDATE [dbo].[UserLocation] SET " +
                        "[LicenseAcceptedInd] = @Ind, [LicenseAcceptedDate] = GETUTCDATE() " +
                        "WHERE [DisabledInd] = 0 " +
                        "AND [LicenseAcceptedInd] != @Ind " +
                        "AND [LocationId] = @Loc; ";

                    com.ExecuteNonQuery();

                    // Same flag change, applied to UserLicense rows matching the license id.
                    com.CommandText =
                        "UPDATE [dbo].[UserLicense] SET " +
                        "[LicenseAcceptedInd] = @Ind, [LicenseAcceptedDate] = GETUTCDATE() " +
                        "WHERE [DisabledInd] = 0 " +
                        "AND [LicenseAcceptedInd] != @Ind " +
                        "AND [LicenseId] = @Lic; ";

                    com.ExecuteNonQuery();

                    // Commit happens only after all three updates succeed; any exception before
                    // this point lands in the catch, where the updates are rolled back together.
                    tra.Commit();

                    Console.WriteLine("StartupLicenseAgreement - Application/Company: Record(s) are written to database.");

                    conn.Close();
                    return true;
                }
                catch (Exception e)
                {
                    Console.WriteLine("StartupLicenseAgreement - Application/Company: Update/Commit Exception Type: {0}", e.GetType());
                    Console.WriteLine("StartupLicenseAgreement - Application/Company:   Message: {0}", e.Message);

                    debugMsg = "StartupLicenseAgreement - Application/Company: Update/Commit Failed: " + e.Message;
                    // The user sees only this generic text with its tag; the exception detail goes
                    // to debugMsg and the console.
                    message = "Application installation error! Contact your administrator.  (MM2606)";

                    // Rollback is attempted in its own try, so a rollback exception is logged and
                    // the method still returns false instead of throwing.
                    try
                    {
                        tra.Rollback();

                        Console.WriteLine("StartupLicenseAgreement - Application/Company: Rollback Exception Type: {0}", e.GetType());
                        Console.WriteLine("StartupLicenseAgreement - Application/Company:   Message: {0}", e.Message);
                        debugMsg = "StartupLicenseAgreement - Application/Company: Rollback Failed: " + e.Message;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("StartupLicenseAgreement - Application/Company: Rollback Exception Type: {0}", ex.GetType());
                        Console.WriteLine("StartupLicenseAgreement - Application/Company:   Message: {0}", ex.Message);
                        debugMsg = "StartupLicenseAgreement - Application/Company: Rollback Failed: " + ex.Message;
                    }

                    return false;
                }
            }
        }
    }
}
