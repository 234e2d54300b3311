/*
 * Holds one shared, static account record and hands it out through Get, which checks that the
 * caller asks for the version this code supports. Get resets the status fields on the shared
 * AccountStructure and, on a version mismatch, sets the failure code and user message. It returns
 * the same object either way, so every caller sees and changes one instance.
 */
using System;

namespace ZenriVio
{
    public class Account
    {

        private const string myName = "Account";

        public static AccountStructure AccountData = new AccountStructure();

        /// <summary>
        /// Version that Get accepts; a caller passing any other number, such as 2 against 1, gets
        /// ReturnStatus false and code MM2601.
        /// </summary>
        static int accountVersion = 1;


        /// <summary>
        /// Plain field holder; ReturnStatus and FailedLocation report the outcome of the last Get,
        /// and the other fields keep their initial values unless set elsewhere.
        /// </summary>
        public class AccountStructure
        {
            public bool ReturnStatus = false ;
            public string FailedLocation = "";

            public string LocationName = "";
            public DateTime LastUpgradeDate = MMLibD.Constants.emptyDate;

            public string LocationLockedInd = "";
            public string LocationLockedReason = "";
            public string LocationInstalledInd = "";
            public string LocationHash = "";
            public string LocationSalt = "";

            public string License = "";
            public string Registration = "";
            public int RegistrationId = -1;

            public string LicenseLockedInd = "";
            public string LicenseLockedReason = "";
            public string LicenseInstalledInd = "";
            public string LicenseHash = "";
            public string LicenseSalt = "";

            public string StationName = "";
            public string StationHash = "";
            public string StationSalt = "";

            public string Message = "";
            public string DebugMsg = "";
        }


        //***************************************************************************
        // FUNCTION:  AccountStructure Get(ver);
        //
        // PURPOSE:   Returns the account data
        //***************************************************************************
        public static AccountStructure Get (int ver)
        {
            // Only ReturnStatus and FailedLocation are reset here; Message keeps whatever an
            // earlier failed call wrote.
            AccountData.ReturnStatus = false;
            AccountData.FailedLocation = "";

            if (ver != accountVersion)
            {
                AccountData.FailedLocation = ErrorCodes.Msg_ErrorCode_MM2601;
                AccountData.Message = "Application installation error! Contact your administrator.  " + ErrorCodes.Msg_ErrorCode_MM2601;

                return AccountData;
            }

            AccountData.ReturnStatus = true;

            return AccountData;
        }
    }
}
