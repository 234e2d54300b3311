/*
 * Fills the shared session record with license, company, application, run time, machine, user,
 * downloads folder and public IP values. License, company, service access, application and
 * executable ids are copied on every call. The other fields are filled only while their source
 * variable is still empty, so repeated calls keep the first values found.
 */
using System.Threading;

namespace ZenriVio
{
    // *********************************************************************************
    static public class SessionIdentification
    {
        private static string myClass = "SessionIdentification";

        // *********************************************************************************
        static public void Establish()
        {
            // Copied on every call, so later changes to these variables reach the session record.
            Variables.sessionCommon.LicenseId = Variables.licenseId;
            Variables.sessionCommon.CompanyId = Variables.companyId;
            Variables.sessionCommon.ServiceAccess = Variables.serviceAccess;

            Variables.sessionCommon.ApplicationId = MMLibW.Variables.applicationId;
            Variables.sessionCommon.ExecutableId = MMLibW.Variables.executableId;

            // Only the first call sets the run time. Later calls keep it and don't reassign
            // RunSession.
            if (MMLibD.Variables.runSession == MMLibD.Constants.emptyDate)
            {
                MMLibD.Variables.runSession = System.DateTime.Now;
                Variables.sessionCommon.RunSession = MMLibD.Variables.runSession;
            }

            if (Variables.machineName == "")
            {
                Variables.machineName = System.Environment.MachineName;
                Variables.sessionCommon.MachineName = Variables.machineName;
            }

            if (Variables.currentUser == "")
            {
                Variables.currentUser = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                Variables.sessionCommon.CurrentUser = Variables.currentUser;
            }

            // Prefers C:\Downloads, then a Downloads folder relative to the working directory. If
            // neither exists, the value stays empty, and the next call checks again.
            if (Variables.downloadsDirectory == "")
            {
                if (System.IO.Directory.Exists(@"C:\Downloads"))
                    Variables.downloadsDirectory = @"C:\Downloads";
                else if (System.IO.Directory.Exists(@"Downloads"))
                    Variables.downloadsDirectory = @"Downloads";

                Variables.sessionCommon.DownloadsDirectory = Variables.downloadsDirectory;
            }

            // Up to three tries with a 500 ms pause after each failed try, so at most one second
            // of waiting on top of the request time.
            if (Variables.ipAddress == "")
            {
                Variables.ipAddress = GetIPAddress();

                if (Variables.ipAddress == "")
                {
                    Thread.Sleep(500);

                    Variables.ipAddress = GetIPAddress();
                }

                if (Variables.ipAddress == "")
                {
                    Thread.Sleep(500);

                    Variables.ipAddress = GetIPAddress();
                }

                Variables.sessionCommon.IPAddress = Variables.ipAddress;
            }
        }

// *********************************************************************************
        static private string GetIPAddress()
        {
            try

            {
                string ipAddress;
                // icanhazip.com replies with the caller's public IP address as plain text followed
                // by a newline.
                using (var client = new System.Net.WebClient()) ipAddress = client.DownloadString("http://icanhazip.com");
                ipAddress = ipAddress.Replace("\n", "");

                // Trims the reply to 255 characters, so an unexpected reply is shortened rather
                // than stored whole.
                if (ipAddress.Length > 255)
                    ipAddress = ipAddress.Substring(0, 255);

                return ipAddress;
            }

            catch
            {
                // Any failure returns an empty string, and the caller takes that as a reason to
                // retry.
                return "";
            }
        }
    }
}
