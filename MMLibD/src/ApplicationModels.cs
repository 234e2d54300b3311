/*
 * Plain data classes that carry application options, application-executable joins, sounds and
 * About box texts, with no logic of their own. Their string properties start as empty strings
 * rather than null, so readers never meet an unset null text. Most ids start at -1 until a caller
 * fills them.
 */
namespace MMLibD
{
    public class ApplicationOptionsModel
    {
        /// <summary>
        /// ApplicationId and ExecutableId start at -1, so an option that is never filled carries no
        /// real-looking id of 0.
        /// </summary>
        public int ApplicationId { get; set; } = -1;
        public int ExecutableId { get; set; } = -1;
        public string Keyword { get; set; } = "";
        public int Sequence { get; set; } = 0;
        public string Value { get; set; } = "";
    }

    /// <summary>
    /// An application joined with one of its executables (RefApplication, RefApplicationExecutable).
    /// </summary>
    public class RefApplicationJoinModel
    {
        public int ApplicationId { get; set; } = -1;
        public int ExecutableId { get; set; } = -1;
        public string ApplicationName { get; set; } = "";
        public string ApplicationKeyword { get; set; } = "";
        public string ApplicationDescription { get; set; } = "";
        public bool ApplicationDisabledInd { get; set; }
        public string ExecutableName { get; set; } = "";
        public string ShortName { get; set; } = "";
        public string ExecutableKeyword { get; set; } = "";
        public string ExecutableDescription { get; set; } = "";
        public string FileOrURL { get; set; } = "";
        public bool WebsiteInd { get; set; }
        public bool BatchFriendlyInd { get; set; }
        public bool AssistAvailInd { get; set; }
        public bool ExecutableDisabledInd { get; set; }
    }

    public class RefSoundModel
    {
        /// <summary>
        /// SoundId has no initializer, so it starts at the int default of 0, unlike the -1 of the
        /// other models' ids.
        /// </summary>
        public int SoundId { get; set; }
        public string SoundName { get; set; } = "";
        public string SoundKeyword { get; set; } = "";
        public string SoundFile { get; set; } = "";
        public bool DisabledInd { get; set; }
    }

    /// <summary>
    /// What the About box shows.
    /// </summary>
    public class AboutBoxModel
    {
        public string Title { get; set; } = "";
        public string Description { get; set; } = "";
        public string Version { get; set; } = "";
        public string Copyright { get; set; } = Constants.copyright;
    }
}
