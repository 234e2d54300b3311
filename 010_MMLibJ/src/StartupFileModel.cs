using System.Collections.Generic;

namespace MMLibJ
{
    /// <summary>
    /// What the start file holds, and how reading it went.
    /// </summary>
    public class StartupFileModel
    {
        public bool startupSuccess = false;
        public int ErrorCode = 0;
        public string DebugMsg = "";

        public int Version { get; set; } = 0;
        public string LicenseCode { get; set; } = "";
        public int LicenseId { get; set; } = -1;
        public int CompanyId { get; set; } = -1;
        public int ServiceAccess { get; set; } = -1;
        public string AccountPlan { get; set; } = "";
        public string Option1 { get; set; } = "";
        public string Option2 { get; set; } = "";
        public string Option3 { get; set; } = "";
        public string Option4 { get; set; } = "";
        public string Option5 { get; set; } = "";
        public List<DatabaseModel> Databases { get; set; } = new List<DatabaseModel>();
    }

    /// <summary>
    /// One database entry of the start file.
    /// </summary>
    public class DatabaseModel
    {
        public string Keyword { get; set; } = "";
        public string AccessMethod { get; set; } = "";
        public string DatabasePurpose { get; set; } = "";
        public string DatabaseName { get; set; } = "";
        public string DatabaseServer { get; set; } = "";
        public string ConnectionString { get; set; } = "";
        public string DatabaseDescription { get; set; } = "";
        public string DescriptionFormatted { get; set; } = "";
        public int Ix { get; set; } = 0;
        public int Sequence { get; set; } = 0;
        public bool Selected { get; set; } = false;
    }
}
