namespace CommunicationManager
{
    /// <summary>
    /// Intrusion Commands to be handled by the Local and CS Commnications Layers
    /// </summary>
    public enum IntrusionCommands
    {
        /// <summary>
        /// Handshake Command between the Device and the Panel
        /// </summary>
        HANDSHAKE,

        /// <summary>
        /// Get Serial Number, Capabilities, and Status
        /// </summary>
        GETSTATUSINFO,

        /// <summary>
        /// Synchronize the Area struct with the panel
        /// </summary>
        SYNCHRONIZEAREAS,

        /// <summary>
        /// Terminate session with the panel
        /// </summary>
        ENDSESSIONCOMMAND,

        /// <summary>
        /// Get the status of the device
        /// </summary>
        STATUSREQUEST,

        /// <summary>
        /// Syncrhonize the outputs with the panel
        /// </summary>
        SYNCHRONIZEOUTPUTS,

        /// <summary>
        /// Enter the configuration mode
        /// </summary>
        ENTERCONFIGURATIONMODE,

        /// <summary>
        /// Enter the configuration write mode
        /// </summary>
        ENTERCONFIGURATIONWRITEMODE,

        /// <summary>
        /// Exit the configuration mode
        /// </summary>
        EXITCONFIGURATIONMODE,

        /// <summary>
        /// Read a section of the configuration
        /// </summary>
        SECTIONREADCOMMAND,

        /// <summary>
        /// Write a section of the configuration
        /// </summary>
        SECTIONWRITECOMMAND,

        /// <summary>
        /// Used to request and end timer mode
        /// </summary>
        COMMANDREQUESTCOMMAND,

        /// <summary>
        /// Used to write user times/dates
        /// </summary>
        USERTIMEDATEWRITECOMMAND,

        /// <summary>
        /// Used to write an on/off timer for the late to open time
        /// </summary>
        LATETOOPENTIMEUSERWRITE,

        /// <summary>
        /// Used to write an on/off timer for the late to open control
        /// </summary>
        LATETOOPENCONTROLUSERWRITE,

        /// <summary>
        /// Used to write bypass zone information
        /// </summary>
        USERWRITEBYPASSZONESWRITECOMMAND,

        /// <summary>
        /// Used to write user code information
        /// </summary>
        USERWRITEACCESSCODEWRITECOMMAND,

        /// <summary>
        /// Used to write auto arm program time
        /// </summary>
        USERWRITEAUTOARMTIMEPROGRAMWRITECOMMAND,

        /// <summary>
        /// Used to write a single partition bypass zones
        /// </summary>
        USERWRITESINGLEBYPASSZONESWRITECOMMAND,

        /// <summary>
        /// Used to write group bypass information
        /// </summary>
        USERWRITEGROUPBYPASSWRITECOMMAND,

        /// <summary>
        /// Used to get the time and date on the panel
        /// </summary>
        TIMEDATEREADCOMMAND,

        /// <summary>
        /// Used to get the late to open control
        /// </summary>
        LATETOOPENCONTROLCOMMAND,

        /// <summary>
        /// Used to get the late to open time
        /// </summary>
        LATETOOPENTIME,

        /// <summary>
        /// Used to get bypass zones per area
        /// </summary>
        BYPASSZONESREAD,

        /// <summary>
        /// Used to read the auto arm times
        /// </summary>
        USERREADAUTOARMTIMEREADCOMMAND,

        /// <summary>
        /// Assign zone to an area
        /// </summary>
        ASSIGNZONETOPARTITION,

        /// <summary>
        /// Arm the given area
        /// </summary>
        ARM,

        /// <summary>
        /// Disarm the given area
        /// </summary>
        DISARM,

        /// <summary>
        /// Keypress command
        /// </summary>
        KEYPRESSED,

        /// <summary>
        /// FirmwareImage is available on the cloud
        /// </summary>
        FIRMWAREAVAILABLE,

        /// <summary>
        /// Start downloading the firmware image
        /// </summary>
        STARTDOWNLOAD,

        /// <summary>
        /// Signal that the next packet is ready as apart of the firmware image being  sent to the panel
        /// </summary>
        FIRMWAREDATAPACKET,

        /// <summary>
        /// Cancel the firmware download due to error
        /// </summary>
        FIRMWARECANCELDOWNLOAD,

        /// <summary>
        /// Critical failure to download the firmware image
        /// </summary>
        FIRMWARECRITICALDOWNLOAD,

        /// <summary>
        /// Tell the panel that the update is complete and reset
        /// </summary>
        FIRMWAREDOWNLOADCOMPLETE,

        /// <summary>
        /// Command to turn the outputs on/off
        /// </summary>
        COMMANDOUTPUT,

        /// <summary>
        /// Silence all troubles
        /// </summary>
        SILENCETROUBLES,

        /// <summary>
        /// Enter walk-test mode
        /// </summary>
        SYSTEMTESTING,

        /// <summary>
        /// Request access to access codes
        /// </summary>
        REQUESTACCESS,

        /// <summary>
        /// Command to write the bypass zones
        /// </summary>
        BYPASSZONESWRITE,

        /// <summary>
        /// Standard response message from the panel
        /// </summary>
        COMMANDRESPONSE,

        /// <summary>
        /// Standard response message from device when panel is asking for authentication
        /// </summary>       
        USERWRITEACCESSCODES,

        /// <summary>
        /// Message to write the user attribure data
        /// </summary>
        USERWRITEUSERATTRIBUTE,
       
        /// <summary>
        /// Message sent to the panel to read access codes
        /// </summary>
        USERREADACCESSCODES,

        /// <summary>
        /// Message sent to the panel to read access codes and user attributes
        /// </summary>
        USERREADACCESSCODESATTRIBUTES,

        /// <summary>
        /// Application level message for client applications to use
        /// </summary>
        COMMANDOUTPUTMESSAGE,

        /// <summary>
        /// Triggers a streaming command from protocol layer
        /// </summary>
        CUSTOM,

        /// <summary>
        /// Command to connect to panel
        /// </summary>
        CONNECT_TO_PANEL,

        /// <summary>
        /// Command to request for panel software version
        /// </summary>
        REQUEST_FOR_PANEL_SOFTWARE_VERSION,

        /// <summary>
        /// Command to execute Fletcher Checksum Operation
        /// </summary>
        FLETCHER_CHECKSUM_OPERATION,

        /// <summary>
        /// Command to request for panel Mac address and Serial Number
        /// </summary>
        REQUEST_FOR_PANEL_MAC_ADDRESS_AND_SERIAL_NUMBER,

        /// <summary>
        /// Command to get Feature Enabled Disabled Status
        /// </summary>
        REQUEST_FOR_FEATURE_ENABLED_DISABLED_STATUS,

        /// <summary>
        /// Command to set up advanced request events
        /// </summary>
        ADVANCED_REQUEST_EVENTS_SETUP,

        /// <summary>
        /// Command to get output status
        /// </summary>
        OUTPUT_STATUS_REQUEST,

        /// <summary>
        /// Command to get area status
        /// </summary>
        AREA_STATUS_REQUEST,

        /// <summary>
        /// Command to get zone status
        /// </summary>
        ZONE_STATUS_REQUEST,

        /// <summary>
        /// Command to request system status
        /// </summary>
        SYSTEM_STATUS_REQUEST,

        /// <summary>
        /// Command to program Area Information
        /// </summary>
        AREA_INFORMATION_PROGRAMMING,

        /// <summary>
        /// Command to program Output Information
        /// </summary>
        OUTPUT_INFORMATION_PROGRAMMING,

        /// <summary>
        /// Command to program Zone Information
        /// </summary>
        ZONE_INFORMATION_PROGRAMMING,

        /// <summary>
        /// Command to program User Codes
        /// </summary>
        USER_CODES_PROGRAMMING,

        /// <summary>
        /// Command to program User Profiles
        /// </summary>
        USER_PROFILES_PROGRAMMING,

        /// <summary>
        /// Command to arm system
        /// </summary>
        ARM_SYSTEM_COMMAND,

        /// <summary>
        /// Command to disarm system
        /// </summary>
        DISARM_SYSTEM_COMMAND,

        /// <summary>
        /// Command to bypass zone
        /// </summary>
        BYPASS_ZONE_COMMAND,

        /// <summary>
        /// Command to clear bypassed zones
        /// </summary>
        RESET_BYPASSED_ZONE_COMMAND,

        /// <summary>
        /// Command to control outputs
        /// </summary>
        OUTPUTS_ON_OFF_COMMAND

    }
}
