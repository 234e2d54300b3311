using System;

namespace MMLibW
{
    public static class Constants
    {
        /// <summary>
        /// The vendor's web service address. The environment variable MMLIBW_WEB_ENDPOINT, read
        /// once at start, points it elsewhere, such as the stand-in in stubs/WebService.
        /// </summary>
        public static string webEndpoint =
            Environment.GetEnvironmentVariable("MMLIBW_WEB_ENDPOINT") ?? "https://vendor-site.example/WebService";
    }
}
