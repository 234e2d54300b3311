/*
 * Holds the pack URI of the application icon for windows to reference.
 */
using System;

using MMLibD;

namespace ZenriVio
{
    public static class Icons
    {
        public static Uri iconMM = new Uri("pack://application:,,,/Images/DalraDor.ico", UriKind.RelativeOrAbsolute);
    }
}
