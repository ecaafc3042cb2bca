/*
 * Turns a command name string into a new ITV2 command object. The name is upper-cased with the
 * invariant culture and matched against a fixed set of labels. Each match builds a fresh command
 * carrying the protocol version given to the constructor, so every command from one factory shares
 * that version. Many configuration section names lead to one section-read class, and two names
 * lead to the section-write class. Unknown names are logged; they yield null, as null or empty
 * names do, so callers must check the result.
 */
using System;
using ProtocolInterface;
using ITV2ProtocolLibrary.Commands;
using ITV2ProtocolLibrary.Helper;

namespace ITV2ProtocolLibrary
{
    /// <summary>
    /// Holds no state except the version, so one instance can serve any number of GetCommand calls.
    /// </summary>
    class Itv2ProtocolCommandFactory : IProtocolCommandFactory
    {
        /// <summary>
        /// The Unknown initializer is always overwritten, since the only constructor assigns the
        /// argument.
        /// </summary>
        private readonly Itv2ProtocolVersion _protocolVersion = Itv2ProtocolVersion.Unknown;

        public Itv2ProtocolCommandFactory(Itv2ProtocolVersion protocolVersion)
        {
            _protocolVersion = protocolVersion;
        }

        /// <summary>
        /// For example, "handshake" and "HandShake" both become "HANDSHAKE" and return a
        /// HandshakeCommand. Each call builds a new instance and never reuses an earlier one.
        /// </summary>
        public IProtocolCommand GetCommand(string commandName)
        {
            // Null or empty names skip the switch and reach the null return without being logged.
            // A string of spaces is not empty, so it reaches the default branch and is logged.
            if (!string.IsNullOrEmpty(commandName))
            {
                // Invariant upper-casing keeps matching independent of the current culture, so
                // every case label must be written in upper case to ever match.
                switch (commandName.ToUpperInvariant())
                {
                    #region Configuration Commands

                    case "HANDSHAKE":
                        return new HandshakeCommand(_protocolVersion);

                    case "POLLMESSAGE":
                        return new PollCommand(_protocolVersion);

                    case "REQUESTACCESS":
                        return new RequestAccessCommand(_protocolVersion);

                    case "ENDSESSIONCOMMAND":
                        return new EndSessionCommand(_protocolVersion);

                    case "TIMEDATEREADCOMMAND":
                        return new TimeDateReadCommand(_protocolVersion);

                    case "LATETOOPENCONTROLCOMMAND":
                        return new LateToOpenControlReadCommand(_protocolVersion);

                    // Labels are compared exactly after upper-casing, so a caller must send the
                    // spelling COMANDREQUEST to get a CommandRequestCommand.
                    case "COMANDREQUEST":
                        return new CommandRequestCommand(_protocolVersion);

                    case "BYPASSZONESREAD":
                        return new BypassZonesReadCommand(_protocolVersion);

                    case "ENTERCONFIG":
                        return new EnterConfigurationModeReadWriteCommand(_protocolVersion);

                    case "EXITCONFIG":
                        return new ExitConfigurationModeCommand(_protocolVersion);

                    // Nothing here passes the matched name on, so the object returned is built the
                    // same way whichever of these section names was given.
                    case "PANELTYPE":
                    case "SYSTEMTIMER":
                    case "ZONEATTRIBUTE":
                    case "PANELFIRMWARE":
                    case "PARTITIONREAD":
                    case "KEYPADBOOTVERSION":
                    case "ZONEASSIGNMENTS":
                    case "PARTITIONLABELS":
                    case "OUTPUTATTRIBUTE":
                    case "ZONELABELS":
                    case "OUTPUTTYPE":
                    case "MACADDRESS":
                    case "KEYPADTYPE":
                    case "ZONEDEFINITION":
                    case "KEYPADFIRMWARE":
                    case "OUTPUTASSIGNMENT":
                    case "PANELBOOTVERSION":
                    case "COMMUNICATORTYPE":
                    case "ZONEFOLLOWER":
                    case "KEYPADLANGUAGEVERSION":
                    case "VIRTUALZONEDEFINITION":
                    case "MARKETID":
                    case "COMMUNICATORFIRMWARE":
                        return new SectionReadCommand(_protocolVersion);

                    case "ARM":
                        return new ArmAreaCommand(_protocolVersion);

                    case "DISARM":
                        return new DisarmAreaCommand(_protocolVersion);

                    case "SILENCETROUBLES":
                        return new SilenceTroublesCommand(_protocolVersion);

                    case "BYPASSZONESWRITE":
                        return new BypassZonesWriteCommand(_protocolVersion);

                    case "LATETOOPENTIME":
                        return new LateToOpenTimeReadCommand(_protocolVersion);

                    case "LATETOOPENCONTROLUSERWRITE":
                        return new LateToOpenControlUserWriteCommand(_protocolVersion);

                    case "LATETOOPENTIMEUSERWRITE":
                        return new LateToOpenTimeUserWriteCommand(_protocolVersion);

                    case "PARTITIONQUICKEXIT":
                        return new PartitionQuickExitCommand(_protocolVersion);

                    case "GETEVENTBUFFER":
                        return new GetEventBufferInfoCommand(_protocolVersion);

                    case "SECTIONWRITE":
                        return new SectionWriteCommand(_protocolVersion);

                    case "EVENTBUFFERREAD":
                        return new EventBufferReadCommand(_protocolVersion);

                    case "FIRMWAREAVAILABLE":
                        return new FirmwareAvailableCommand(_protocolVersion);

                    // FIRMWARECANCELDOWNLOAD and FIRMWAREDOWNLOADCOMPLETE below map to classes
                    // whose names lack the Firmware prefix, so search by label when tracing one of
                    // these names.
                    case "FIRMWARESTARTDOWNLOADRESPONSE":
                        return new FirmwareStartDownloadResponseCommand(_protocolVersion);

                    case "FIRMWAREDATAPACKET":
                        return new FirmwareDataPacketCommand(_protocolVersion);

                    case "FIRMWARECANCELDOWNLOAD":
                        return new CancelDownloadCommand(_protocolVersion);

                    case "FIRMWAREDOWNLOADCOMPLETE":
                        return new DownloadCompleteCommand(_protocolVersion);

                    case "COMMANDRESPONSE":
                        return new CommandResponseCommand(_protocolVersion);

                    // The label SYSTEMTESTING and the class SetPartitionModeCommand share no
                    // wording, so only this line links them.
                    case "SYSTEMTESTING":
                        return new SetPartitionModeCommand(_protocolVersion);

                    case "USERTIMEDATEWRITECOMMAND":
                        return new TimeDateWriteCommand(_protocolVersion);
                    case "USERREADACCESSCODES":
                        return new UserReadAccessCodesCommand(_protocolVersion);

                    case "USERWRITEUSERATTRIBUTE":
                        return new AccessCodesAttributeWriteCommand(_protocolVersion);

                    case "USERWRITEACCESSCODES":
                        return new AccessCodesWriteCommand(_protocolVersion);

                    case "USERWRITEACCESSCODESASSIGNMENT":
                        return new AccessCodesAssignmentWriteCommand(_protocolVersion);

                    case "USERREADACCESSCODESASSIGNMENT":
                        return new AccessCodesAssignmentReadCommand(_protocolVersion);

                    case "USERREADACCESSCODESATTRIBUTES":
                        return new UserReadAccessCodesAttributesCommand(_protocolVersion);

                    case "VIRTUALKEYPADCONTROL":
                        return new VirtualKeypadControlCommand(_protocolVersion);

                    case "KEYPRESSED":
                        return new KeyPressedCommand(_protocolVersion);

                    case "USERACTIVITY":
                        return new UserActivityCommand(_protocolVersion);

                    case "COMMANDOUTPUTMESSAGE":
                        return new CommandOutputCommand(_protocolVersion);

                    case "SINGLEBYPASSZONESWRITE":
                        return new SingleBypassZoneWriteCommand(_protocolVersion);

                    case "PASSTHROUGHITV2":
                        return new PassThroughItv2Command(_protocolVersion);

                    case "VIRTUALZONESTATUS":
                        return new VirtualZoneStatusCommand(_protocolVersion);

                    // This shares SectionWriteCommand with SECTIONWRITE, so both names yield the
                    // same kind of object.
                    case "VIRTUALZONEWRITECOMMAND":
                        return new SectionWriteCommand(_protocolVersion);

                    case "EVENTREPORTINGCONFIGURATIONWRITECOMMAND":
                        return new EventReportingConfigurationWriteCommand(_protocolVersion);

                    case "EVENTREPORTINGCONFIGURATIONREADCOMMAND":
                        return new EventReportingConfigurationReadCommand(_protocolVersion);

                    #endregion Configuration Commands

                    default:
                        // The name is logged as the caller passed it, before upper-casing, so the
                        // trace shows the exact input.
                        LogHelper.WriteTraceLog(string.Format("ITV2 Protocol does not support any command with name '{0}'", commandName));
                        // The break leaves the switch and falls to the shared null return below.
                        break;
                }
            }

            // Reached only for null, empty or unrecognized names, because every recognized label
            // returns inside the switch.
            return null;
        }
    }
}
