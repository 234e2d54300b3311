/*
 * Process-wide settings kept as public static fields that any code can read or assign. There are
 * also in-memory preference rows of type PreferencesModel, held in the shared preferencesList.
 */
using MMLibD;
using MMLibW;
using System;
using System.Collections.Generic;

namespace ZenriVio
{
    public static class Preferences
    {
        private const string myClass = "Preferences";

        /// <summary>
        /// These fields have no initializer, so the strings start as null and the ints start at 0
        /// until assigned.
        /// </summary>
        public static string RootFolder;
        public static string ImportFileFolder;
        public static string ImportFileArchiveFolder;
        public static string ExportFileFolder;
        public static string ExportFileArchiveFolder;
        public static string FileNameDateMask;
        public static int DBControlledTimeout;
        public static int DBExtendedTimeout;
        public static int BackupCount;
        public static string BackupDelete;

        public static int ErrorLimit = 500;
        /// <summary>
        /// There is a single list instance for the whole process, shared by every caller.
        /// </summary>
        public static List<PreferencesModel> preferencesList = new List<PreferencesModel>();
        public static DateTime DefaultDateTime = MMLibD.Constants.emptyDate;
        public static int RetryLimit = 0;

        public static int EventDelay = 200;
    }

    public class PreferencesModel
    {
        public int ApplicationId { get; set; } = -1;
        public int ExecutableId { get; set; } = -1;
        public string Keyword { get; set; } = "";
        public string Value { get; set; } = "";
        public int PreferenceSubjectId { get; set; } = 0;
        public int PreferenceSubjectId2 { get; set; } = 0;
        public int PreferenceSubjectId3 { get; set; } = 0;
        public string PreferenceName { get; set; } = "";
        public string ShortName { get; set; } = "";
        public string Description { get; set; } = "";
        public int DataTypeId { get; set; } = -1;
        public int SortSeq { get; set; } = 0;
        /// <summary>
        /// Both flags default to true, so a newly created model counts as system-only and disabled
        /// until they are set.
        /// </summary>
        public bool SystemOnlyInd { get; set; } = true;
        public bool DisabledInd { get; set; } = true;
        public bool UserExists { get; set; } = false;
        /// <summary>
        /// MemberwiseClone makes a shallow copy. Every property is a value type or an immutable
        /// string, so the copy can be changed without affecting the original. The result is typed
        /// object, so callers must cast it back.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
