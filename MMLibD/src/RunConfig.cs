using System.Collections.Generic;

namespace MMLibD
{
    /// <summary>
    /// The user's run settings beside the window placement, as UserRunConfig reads and saves them.
    /// </summary>
    public static class RunConfig
    {
        /// <summary> Marks a placement value as not set. </summary>
        public const double apiNullValue = -99999;
        public static List<RunConfigModel> otherUserConfig = new List<RunConfigModel>();
        public static string fileDialogPath = "";
    }

    public class RunConfigModel
    {
        public string Keyword { get; set; } = "";
        public string Value { get; set; } = "";
    }
}
