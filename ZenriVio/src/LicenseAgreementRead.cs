/*
 * Fetches the license agreement and returns it as a list of display lines. Read serializes a
 * request naming the LicenseAgreement document and the current application and executable ids,
 * sends it as a GET query to the setup documents endpoint, and splits the returned text into lines
 * under a title line. The zzzRead pair builds the same kind of list from a local text file,
 * stopping at an MMVER marker line. Every path reports failure through the bool result plus
 * errorNumber and message rather than by throwing.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;
using MMLibW;

namespace ZenriVio
{
    public class LicenseAgreementRead
    {
        private const string myName = "LicenseAgreementRead";

        // Read the license agreement from the setup documents web service
        // Returns license agreement as a list of strings if found
        // Returns false if license agreement is not found
        public bool Read(out List<string> licenseAgreementLines, out int errorNumber, out string message)
        {
            licenseAgreementLines = new List<string>();
            errorNumber = 0;
            message = "";
            try
            {
                // Request the license agreement document from the web service
                MMLibD.SetupDocumentsModel model = new MMLibD.SetupDocumentsModel();
                {
                    model.DocumentKeyword = "LicenseAgreement";
                    model.ApplicationId = MMLibW.Variables.applicationId;
                    model.ExecutableId = MMLibW.Variables.executableId;
                }

                string jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(model);
                WebServiceRestClient client = new WebServiceRestClient();
                client.endPoint = MMLibW.Constants.webEndpoint;
                // The serialized model travels in the Json query parameter, so the request itself
                // carries no body.
                client.endPoint += "/SetupDocuments?Json=" + jsonString;

                string jsonReturn = client.GetRequest("", "", out bool error, out message);
                // A transport error or an empty reply returns false with errorNumber left at 0;
                // message holds whatever GetRequest reported.
                if (error || jsonReturn == "")
                    return false;

                // Convert back to a class
                MMLibD.SetupDocumentsModel modelReturn = new MMLibD.SetupDocumentsModel();
                modelReturn = Newtonsoft.Json.JsonConvert.DeserializeObject<MMLibD.SetupDocumentsModel>(jsonReturn);

                // Whitespace-only text counts as not found (2615). A null DocumentText, or a reply
                // that deserializes to null, throws here and ends in the catch with 2614.
                if (modelReturn.DocumentText.Trim() == "")
                {
                    errorNumber = 2615;
                    return false;
                }

                // Environment.NewLine contains no regex metacharacters, so the pattern matches the
                // literal separator; with NewLine as CRLF, "A\r\nB" gives ["A", "B"].
                string[] lines = Regex.Split(modelReturn.DocumentText, System.Environment.NewLine);
                // The list starts with the title, carrying its own trailing newline, then a blank
                // entry, so document text begins at index 2.
                licenseAgreementLines.Add(modelReturn.DocumentTitle + System.Environment.NewLine);
                licenseAgreementLines.Add(Environment.NewLine);

                foreach (string l in lines)
                    licenseAgreementLines.Add(l);

                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("LicenseAgreementRead: License agreement reading exception: {0}", ex.GetType());
                Console.WriteLine("LicenseAgreementRead:   Message: {0}", ex.Message);
                message = ex.Message;
                errorNumber = 2614;
                return false;
            }
        }

        /// <summary>
        /// licenseAgreementOld collects the file lines wrapped to maxLineLength characters; zzzRead
        /// appends to it on each call and does not clear it.
        /// </summary>
        private int maxLineLength = 85;
        private List<string> licenseAgreementOld = new List<string>();

        public bool zzzRead(out List<string> licenseAgreementLines, out int errorNumber, out string message)
        {
            // The relative file name is resolved against the process's current directory.
            return zzzRead("MMLicenseAgreement.txt",
                out licenseAgreementLines, out errorNumber, out message);
        }

        // Read the license agreement from a text file
        // Returns license agreement as a list of strings if found
        // Returns false if license agreement is not found
        public bool zzzRead(string fileName, out List<string> licenseAgreementLines,
            out int errorNumber, out string message)
        {
            licenseAgreementLines = new List<string>();

            errorNumber = 0;
            message = "";
            try
            {
                // Read the license agreement from the file
                string line;
                StreamReader file = new StreamReader(fileName);

                while ((line = file.ReadLine()) != null)
                {
                    // A line of at least 20 characters starting with MMVER ends the agreement and
                    // is added to neither list. Shorter lines are never taken as the marker, and
                    // the length test also keeps Substring from throwing on lines under 5
                    // characters.
                    if (line.Length >= 20 && line.Substring(0, 5) == "MMVER")
                    {
                        // This is the end of file, break out of the loop
                        break;
                    }

                    // Each raw line is also split into pieces of at most maxLineLength for
                    // licenseAgreementOld, while the returned list keeps the unwrapped line.
                    string[] lines = MMLibD.Stringing.StringSplitWrap(line, maxLineLength);
                    foreach (string l in lines)
                        licenseAgreementOld.Add(l);

                    licenseAgreementLines.Add(line);
                }
                file.Close();

                // After a break, line still holds the marker; reaching end of file leaves it null.
                // So a file without the marker returns false with 2611, even though the lines read
                // so far are already in the list.
                if (line == null || line.Length < 20 || line.Substring(0, 5) != "MMVER")
                {
                    errorNumber = 2611;
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("LicenseAgreementRead: License file reading exception: {0}", ex.GetType());
                Console.WriteLine("LicenseAgreementRead:   Message: {0}", ex.Message);
                message = ex.Message;
                // A missing file or a read error ends here with 2614, the same number Read uses
                // for its exceptions.
                errorNumber = 2614;
                return false;
            }
        }
    }
}
