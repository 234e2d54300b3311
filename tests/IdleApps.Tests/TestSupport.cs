using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

// The suite's libraries keep their state in static fields, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IdleApps.Tests
{
    internal static class TestSupport
    {
        public static string Folder => AppDomain.CurrentDomain.BaseDirectory;

        /// <summary> All that the activity logs of a program hold. </summary>
        public static string Log(string keyword)
        {
            string logs = Path.Combine(Folder, "Logs");
            if (!Directory.Exists(logs)) return "";
            return string.Concat(Directory.GetFiles(logs, keyword + "_*.log").OrderBy(f => f).Select(File.ReadAllText));
        }

        /// <summary>
        /// Ends the open log run and names the next one after a name of its own, which it returns.
        /// </summary>
        public static string NewLog(string name)
        {
            MMLibL.LogToFile.LogEnd(0);
            string keyword = name + Guid.NewGuid().ToString("N").Substring(0, 8);
            MMLibL.Variables.executableKeyword = keyword;
            MMLibL.Variables.logFile = "";
            return keyword;
        }

        /// <summary> Starts the web service stand-in on a free loopback port and points the endpoint at it. </summary>
        public static WebService.StandInServer StartWebService(string dataFile = null)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var server = new WebService.StandInServer(dataFile ?? Path.Combine(Folder, "webservice-data.json"));
            server.Start(port);
            MMLibW.Constants.webEndpoint = "http://127.0.0.1:" + port;
            return server;
        }
    }
}
