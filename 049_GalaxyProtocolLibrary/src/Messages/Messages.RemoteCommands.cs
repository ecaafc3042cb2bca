using GalaxyProtocolLibrary.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalaxyProtocolLibrary.Messages
{
    /// <summary>
    /// Remote command containing information about samples
    /// </summary>
    public class RemoteCommand
    {
        /// <summary>
        /// Status "Y" Bypasses all open zones
        /// </summary>
        public char BypassBadZones
        {
            // A char property defaults to '\0', so an unset flag reads as neither "Y" nor "N".
            get;
            set;
        }
        /// <summary>
        ///  Status "Y" Forced arms the bypassed open zones
        /// </summary>
        public char ForceArmBadZones
        {
            get;
            set;
        }
        /// <summary>
        /// Acknowledgement from Panel "Y" - OK/ "N"- NOT OK
        /// </summary>
        public char Acknowledgement
        {
            get;
            set;
        }
        /// <summary>
        /// List Containing 8 Zone Numbers listing For Numbers 1-8
        /// </summary>
        public string[] ZoneNumberList
        {
            // Array properties start as null. Nothing here enforces the eight entries the
            // summaries describe.
            get;
            set;
        }
        /// <summary>
        /// List Containing 8 Zone Numbers listing For Numbers 0,9-15
        /// </summary>
        public string[] ZoneNumberListLine0
        {
            // The Line0 lists are separate from the 1-8 lists and are not kept in step with them
            // by this class.
            get;
            set;
        }
        /// <summary>
        /// Will be a zero for unsupervised zone.Will be a one for supervised door contact zone of a wired system
        /// </summary>
        public string ZoneSupervisedInfo
{
            get;
            set;
        }
        /// <summary>
        /// List Containing IDs of the zones 
        /// </summary>
        public string[] RiozoneNumberList
        {
            get;
            set;
        }
        /// <summary>
        /// list that contains listing For Numbers 1-8  refer to the Zone Status table
        /// </summary>
        public string[] ZoneStatusList
        {
            get;
            set;
        }
        /// <summary>
        /// list that contains listing For Numbers 0,9-15  refer to the Zone Status table
        /// </summary>
        public string[] ZoneStatusListLine0
        {
            get;
            set;
        }
        /// <summary>
        /// List that contains information about areas
        /// </summary>
        public string[] AreaStatusList
        {
            get;
            set;
        }
        /// <summary>
        /// list that contains status of the Output "Y"=OUTPUT ON "n"=OUTPUT OFF
        /// </summary>
        public string[] OutputStatusList
        {
            get;
            set;
        }
        /// <summary>
        /// list that contains status of the Output at line0 "Y"=OUTPUT ON "n"=OUTPUT OFF
        /// </summary>
        public string[] OutputStatusListline0
        {
            get;
            set;
        }
        /// <summary>
        /// list that contains status of the RIO Switch "Y"=RIO Switch ON  "n"=RIO Switch OFF
        /// </summary>
        public string[] RIOStatusList
        {
            get;
            set;
        }
        /// <summary>
        /// list that contains status of the RIO Switch at line0 "Y"=RIO Switch ON  "n"=RIO Switch OFF
        /// </summary>
        public string[] RIOStatusListLine0
        {
            get;
            set;
        }
        /// <summary>
        /// ASCII Zone Name Strings Associated With The Zone Numbers 1-8
        /// </summary>
        public string[] ZoneNameList
        {
            get;
            set;
        }
        /// <summary>
        /// ASCII RIO Name Strings Asscociated with the RIO Number of 1-8
        /// </summary>
        public string[] RiozoneNameList
        {
            get;
            set;
        }
        /// <summary>
        /// lists that contain number assigned by panel to zone for zone numbers 1-8
        /// </summary>
        public string[] ZoneTypeList
        {
            get;
            set;
        }
        /// <summary>
        /// lists that contain number assigned by panel to zone for RIO switch numbers 1-8
        /// </summary>
        public string[] RiozoneTypeList
        {
            get;
            set;
        }
        /// <summary>
        /// number representing the mode of an output 0..4
        /// </summary>
        public  char OutputMode
        {
            // A char holding the digit, not the number, so the digit '2' is 50 as an int. Cast
            // from the character code only after subtracting '0'.
            get;
            set;
        }
        /// <summary>
        /// list that contains the numbers of the outputs according to panels for 1-8
        /// </summary>
        public string[] OutputNumberList
        {
            get;
            set;
        }
        /// <summary>
        /// list that contains the numbers of the outputs according to panels for 0,9-15
        /// </summary>
        public string[] OutputNumberListLine0
        {
            get;
            set;
        }
        /// <summary>
        ///  ASCII For output name for outputs 1-8
        /// </summary>
        public string[] OutputNameList
        {
            get;
            set;
        }
        /// <summary>
        /// Output Function "4-To Turn the OUTPUT OFF" "5-To Turn the OUTPUT ON"
        /// </summary>
        public int OutputFunction
        {
            // This is an int, while OutputMode is a char; the two must be converted differently.
            get;
            set;
        }
        /// <summary>
        /// 8 values that indicate status of arming for 8 areas
        /// </summary>
        public char[] StatusList
        {
            // These are separate arrays from TypeList, so both have to be filled for the same
            // areas.
            get;
            set;
        }
        /// <summary>
        /// 8 values that indicate substate of arming for 8 areas 
        /// </summary>
        public char[] TypeList
        {
            get;
            set;
        }
        /// <summary>
        /// area Numbers according to the panel
        /// </summary>
        public string[] AreaNumberList
        {
            get;
            set;
        }
        /// <summary>
        /// area names
        /// </summary>
        public string[] AreaNameList
        {
            get;
            set;
        }
        /// <summary>
        /// RIO Numbers according to panel
        /// </summary>
        public string[] RIONumberList
        {
            get;
            set;
        }
        /// <summary>
        /// RIO Numbers according to panel at line0
        /// </summary>
        public string[] RIONumberListLine0
        {
            get;
            set;
        }
        /// <summary>
        /// names of RIOs
        /// </summary>
        public string[] RIONameList
        {
            get;
            set;
        }
        /// <summary>
        ///  TRUE: TWENTY FOUR HOUR ZONE FALSE: NOT A TWENTY FOUR HOUR ZONE
        /// </summary>
        public char TwentyFourHourZone
        {
            get;
            set;
        }
        /// <summary>
        /// indicates the current status of zones
        /// </summary>
        public char[] LateStatusList
        {
            get;
            set;
        }
        /// <summary>
        /// System status
        /// </summary>
        public char[] SystemStatusRequestList
        {
            get;
            set;
        }
        /// <summary>
        /// event transmission with event type
        /// </summary>
        public char EventType
        {
            get;
            set;
        }
        /// <summary>
        /// time of the occurrence of the event
        /// </summary>
        public DateTime PanelDateTime
        {
            // Defaults to DateTime.MinValue when no event time has been set.
            get;
            set;
        }
        /// <summary>
        /// event requested
        /// </summary>
        public string[] EventRecordList
        {
            get;
            set;
        }
        /// <summary>
        /// Synchronization byte
        /// </summary>
        public string SyncByte
        {
            // Stored as a string. No length or format is checked here.
            get;
            set;
        }
    }

    /// <summary>
    /// Object contains Remote Programming strings that comes from panel including the things related to User codes,Arming status of areas etc
    /// </summary>
    public class RemoteProgramming
    {
        /// <summary>
        /// Bit between 0 & 7 for a list of 16 Areas
        /// </summary>
        public string[] ArmDisarmAreaList
        {
            // Null until it is filled in. Its length is not checked against the sixteen areas in
            // the summary.
            get;
            set;
        }
        /// <summary>
        /// User Numbers
        /// </summary>
        public string[] UserNumberList
        {
            get;
            set;
        }
        /// <summary>
        /// User codes assigned to the user
        /// </summary>
        public string[] UserCodeList
        {
            get;
            set;
        }
        /// <summary>
        /// User pin codes
        /// </summary>
        public string[] UserPINCodeList
        {
            get;
            set;
        }
        /// <summary>
        /// user names
        /// </summary>
        public string[] UserNameList
        {
            get;
            set;
        }
        /// <summary>
        /// temp date
        /// </summary>
        public string[] TempDateList
        {
            get;
            set;
        }
        /// <summary>
        /// Message set to panel
        /// </summary>
        public string EventMessage
        {
            // Null until it is set.
            get;
            set;
        }
    }
}
