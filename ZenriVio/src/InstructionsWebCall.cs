using MMLibD;
using MMLibJ;
using MMLibL;
using MMLibW;
using System;

namespace ZenriVio
{
    public class InstructionsWebCall
    {
        /// <summary>
        /// Calls webEndpoint + "/" + function + "?Json=" + rawJson, URL-encoded. Returns true only
        /// if no error is reported and the body is non-empty; any exception returns false.
        /// </summary>
        public static bool Service(string function, string rawJson, out string outResponse)
        {
            outResponse = "";

            try
            {
                WebServiceRestClient client = new WebServiceRestClient();
                client.endPoint = MMLibW.Constants.webEndpoint;
                bool isError;
                string status;
                client.endPoint += "/" + function + "?Json=" + Uri.EscapeDataString(rawJson);

                outResponse = client.GetRequest("", "", out isError, out status);

                if (isError || outResponse == "")
                    return false;

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
