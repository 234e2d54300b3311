using System;
using System.IO;
using System.Net;

namespace MMLibW
{
    /// <summary>
    /// Calls a web service with an HTTP GET of endPoint.
    /// </summary>
    public class WebServiceRestClient
    {
        public string endPoint = "";

        /// <summary>
        /// Returns the body of the answer. On any failure isError is true, status says why and the
        /// body is "". A content type or accept value, when given, goes with the request.
        /// </summary>
        public string GetRequest(string contentType, string accept, out bool isError, out string status)
        {
            isError = false;
            status = "";
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(endPoint);
                request.Method = "GET";
                if (contentType != "") request.ContentType = contentType;
                if (accept != "") request.Accept = accept;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    status = response.StatusCode.ToString();
                    return reader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                isError = true;
                status = ex.Message;
                return "";
            }
        }
    }
}
