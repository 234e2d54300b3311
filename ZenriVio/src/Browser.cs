/*
 * Opens a url or path by handing it to Process.Start, so the operating system picks the program
 * that handles it. Any exception is swallowed, so the caller gets no sign of failure.
 */
using System;
using System.Diagnostics;

namespace ZenriVio
{
    // *********************************************************************************
    static public class Browser
    {
        private static string myClass = "Browser";

        // *********************************************************************************
        static public void Start(string url)
        {
            try
            {
                Process.Start(url);
            }
            catch (Exception )
            {
                // intentionally discarded at this time
            }
        }
    }
}
