/*
 * Static helpers that turn a date into a version and release string plus numeric parts, write a
 * version and release pair as dotted text with only the decimals each value needs, and fetch this
 * machine's public IP address from the ipify web service. The methods share no state and can be
 * called in any order.
 */
using System;
using System.Data.SqlClient;
using MMLibD;
using System.Net;
using Newtonsoft.Json;

namespace ZenriVio
{
    public static class Functions
    {
        /// <summary>
        /// This form is used to return version and release for display
        /// It also pass back the version and release in a usable format
        /// </summary>
        public static string VersionReleaseString(DateTime inDate, out decimal version, out decimal release)
        {
            // ASSIGN THE INTEGER PORTION OF THE VALUES
            version = Convert.ToDecimal(inDate.Year);
            // Month and day pack into one decimal: month 3 and day 7 give 3 + 7/100 = 3.07, which
            // the "00.00" format prints as 03.07, while the year goes out as a four-digit version.
            release = Convert.ToDecimal(inDate.Month) + (Convert.ToDecimal(inDate.Day) / 100);

            string result = "Version " + version.ToString("0000") + " Release " + release.ToString("00.00");
            return result;
        }

        public static string VersionReleaseOlder(decimal inVer, decimal inRel)
        {
            // Each testIfZeroN is what is left after shifting the fraction N places and dropping
            // the whole part; for 1.25 the first is 0.5 and the second 0, so the highest non-zero
            // test picks a format one decimal longer than N. A negative value makes every test
            // negative and falls through to one decimal.
            decimal remainder = inVer - (int)inVer;
            decimal testIfZero1 = remainder * 10 - (int)(remainder * 10);
            decimal testIfZero2 = remainder * 100 - (int)(remainder * 100);
            decimal testIfZero3 = remainder * 1000 - (int)(remainder * 1000);
            decimal testIfZero4 = remainder * 10000 - (int)(remainder * 10000);
            decimal testIfZero5 = remainder * 100000 - (int)(remainder * 100000);
            decimal testIfZero6 = remainder * 1000000 - (int)(remainder * 1000000);

            string build;
            if (testIfZero6 > 0) build = inVer.ToString("0.0000000");
            else if (testIfZero5 > 0) build = inVer.ToString("0.000000");
            else if (testIfZero4 > 0) build = inVer.ToString("0.00000");
            else if (testIfZero3 > 0) build = inVer.ToString("0.0000");
            else if (testIfZero2 > 0) build = inVer.ToString("0.000");
            else if (testIfZero1 > 0) build = inVer.ToString("0.00");
            else build = inVer.ToString("0.0");
            build += ".";
            // The release goes through the same digit test as the version, with its text appended
            // after the dot.
            remainder = inRel - (int)inRel;
            testIfZero1 = remainder * 10 - (int)(remainder * 10);
            testIfZero2 = remainder * 100 - (int)(remainder * 100);
            testIfZero3 = remainder * 1000 - (int)(remainder * 1000);
            testIfZero4 = remainder * 10000 - (int)(remainder * 10000);
            testIfZero5 = remainder * 100000 - (int)(remainder * 100000);
            testIfZero6 = remainder * 1000000 - (int)(remainder * 1000000);
            if (testIfZero6 > 0) build += inRel.ToString("0.0000000");
            else if (testIfZero5 > 0) build += inRel.ToString("0.000000");
            else if (testIfZero4 > 0) build += inRel.ToString("0.00000");
            else if (testIfZero3 > 0) build += inRel.ToString("0.0000");
            else if (testIfZero2 > 0) build += inRel.ToString("0.000");
            else if (testIfZero1 > 0) build += inRel.ToString("0.00");
            else build += inRel.ToString("0.0");
            return build;
        }

        /// <summary>
        /// This will return the IpAddress to the calling 
        /// </summary>
        public static string GetBatchIpAddress()
        {
            string whatsMyIP = "";
            // There is no try block here, so a network or HTTP failure raises out to the caller;
            // the using disposes the WebClient either way, and the result is whatever text the
            // service sends back.
            using (var client = new WebClient()) whatsMyIP = client.DownloadString("https://api.ipify.org");
            return whatsMyIP;
        }
    }
}
