/*
 * Holds one database entry of the start file, which MMLibJ reads from JSON through a derived class
 * of the same name, numbering each entry by its list position.
 */
namespace MMLibD
{
    /// <summary>
    /// One database of the start file, as the application uses it.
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
        /// <summary>
        /// Set by StartupReadFile.Read to the entry's zero-based position in the start file's list;
        /// for example, the third entry gets 2.
        /// </summary>
        public int Ix { get; set; } = 0;
        public int Sequence { get; set; } = 0;
        public bool Selected { get; set; } = false;
    }
}
