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
    /// One database entry of the start file: the fields of the application's database model.
    /// </summary>
    public class DatabaseModel : MMLibD.DatabaseModel
    {
    }
}
