/*
 * Request and answer shapes for the vendor's web services: the caller's identity, instructions
 * with their documentation lists, documents and music. The music shapes are sent and received as
 * JSON by MMLibIdle.WebCall, which serializes a SetupMusicModel carrying just the keyword and
 * reads back a WebServiceMusicReturnModel. Ids mostly start at -1, and RunSession starts at
 * emptyDate until a session is established.
 */
using System;
using System.Collections.Generic;

namespace MMLibD
{
    /// <summary>
    /// Who is calling: sent along with the web service requests of a session.
    /// </summary>
    public class WebServiceCommonModel
    {
        /// <summary>
        /// Each id starts at -1, and each text starts as "", until the session's values are filled
        /// in.
        /// </summary>
        public int LicenseId { get; set; } = -1;
        public int CompanyId { get; set; } = -1;
        public int ServiceAccess { get; set; } = -1;
        public int ApplicationId { get; set; } = -1;
        public int ExecutableId { get; set; } = -1;
        public DateTime RunSession { get; set; } = Constants.emptyDate;
        public string MachineName { get; set; } = "";
        public string CurrentUser { get; set; } = "";
        public string DownloadsDirectory { get; set; } = "";
        public string IPAddress { get; set; } = "";
    }

    /// <summary>
    /// One instruction: what the Instructions window shows.
    /// </summary>
    public class SetupInstructionsModel
    {
        public int InstructionsId { get; set; } = 0;
        public string InstructionsKeyword { get; set; } = "";
        public string InstructionsTitle { get; set; } = "";
        public string InstructionsText { get; set; } = "";

        /// <summary>
        /// MemberwiseClone makes a shallow copy; because every member is an int or a string, the
        /// copy shares nothing that can change, so editing it leaves the original as it was. The
        /// result is an object and must be cast back.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    /// <summary>
    /// One entry of an instruction's documentation and references list.
    /// </summary>
    public class SetupInstructionsMoreModel
    {
        public int InstructionsId { get; set; } = 0;
        public int Sequence { get; set; } = 0;
        public string GroupKeyword { get; set; } = "";
        public string WhatIsKeyword { get; set; } = "";
        public string MoreKeyword { get; set; } = "";
        public string Name { get; set; } = "";
        public string Title { get; set; } = "";
        public string ShortName { get; set; } = "";
        public string Location { get; set; } = "";
        public int ApplicationId { get; set; } = -1;
        public int ExecutableId { get; set; } = -1;

        /// <summary>
        /// A shallow copy as well; all members are ints or strings, so the copy is independent of
        /// the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    public class WebServiceInstructionRequestModel
    {
        public int InstructionsId { get; set; } = 0;
        public string InstructionsKeyword { get; set; } = "";
        public int ApplicationId { get; set; } = -1;
        public int ExecutableId { get; set; } = -1;
        public int Sequence { get; set; } = 0;
    }

    public class WebServiceInstructionReturnModel
    {
        /// <summary>
        /// Instructions and MoreEntry have no initializer and stay null unless the answer fills
        /// them, while MoreList starts as an empty list.
        /// </summary>
        public SetupInstructionsModel Instructions { get; set; }
        public List<SetupInstructionsMoreModel> MoreList { get; set; } = new List<SetupInstructionsMoreModel>();
        public SetupInstructionsMoreModel MoreEntry { get; set; }
    }

    public class SetupDocumentsModel
    {
        public string DocumentKeyword { get; set; } = "";
        public string DocumentTitle { get; set; } = "";
        public string DocumentText { get; set; } = "";
        public int ApplicationId { get; set; } = -1;
        public int ExecutableId { get; set; } = -1;
    }

    /// <summary>
    /// A song, or a playlist (PlaylistInd) whose songs come in WebServiceMusicReturnModel.MusicList.
    /// </summary>
    public class SetupMusicModel
    {
        public string MusicKeyword { get; set; } = "";
        public string MusicName { get; set; } = "";
        public string FileOrURL { get; set; } = "";
        public int PlayTime { get; set; } = 0;
        public bool PlaylistInd { get; set; } = false;
    }

    public class WebServiceMusicReturnModel
    {
        /// <summary>
        /// Music starts as an empty model, but a JSON answer can still set it to null; MusicService
        /// treats a null Music as a failure.
        /// </summary>
        public SetupMusicModel Music { get; set; } = new SetupMusicModel();
        public List<SetupMusicModel> MusicList { get; set; } = new List<SetupMusicModel>();
    }
}
