using System;

namespace MMLibD
{
    /// <summary>
    /// Values shared by the data models and every library of the suite.
    /// </summary>
    public static class Constants
    {
        /// <summary> Stands for "no date"; the earliest date a SQL Server datetime holds. </summary>
        public static readonly DateTime emptyDate = new DateTime(1753, 1, 1);
        /// <summary> Stands for "no end date"; the last day a SQL Server datetime holds. </summary>
        public static readonly DateTime ultimateDate = new DateTime(9999, 12, 31);

        public const string copyright = "Copyright © DalraDor LLC";
    }
}
