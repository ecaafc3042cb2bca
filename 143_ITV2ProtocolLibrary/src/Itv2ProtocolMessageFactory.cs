/*
 * Turns a requested ITV2 message kind and protocol version into a newly constructed message
 * object, returned through the IProtocolMessage interface. The single static GetMessage switches
 * on the message kind and then, inside most cases, on the version. It chooses among classes from
 * the V129, V202 and V223Pro namespaces, plus two unversioned classes in
 * ITV2ProtocolLibrary.Messages. Most kinds resolve to the same V129 class for all three versions,
 * so the few cases that differ are what actually set each version apart. No state is kept between
 * calls and each match allocates a new object. Every unmatched path returns null, but only an
 * unknown kind writes a trace log line first.
 */
using System;
using ITV2ProtocolLibrary.Messages.V129;
using ITV2ProtocolLibrary.Messages.V202;
using ITV2ProtocolLibrary.Helper;
using ProtocolInterface;
using ITV2ProtocolLibrary.Messages.V223Pro;

namespace ITV2ProtocolLibrary
{
    /// <summary>
    /// This class will return message instance for a requested message type.
    /// </summary>
    public class Itv2ProtocolMessageFactory
    {
        /// <summary>
        /// This method will return message instance on the basis of messageName
        /// </summary>
        public static IProtocolMessage GetMessage(Itv2ProtocolMessage messageName, Itv2ProtocolVersion itv2ProtocolVersion)
        {
            // The outer switch selects the message kind, and each case then tests the version in
            // order: V129 first, then V202 together with V223. When every test in a case fails,
            // the case leaves through break and falls to the shared return null. For example,
            // KeyPressedMessage with V129 matches no test, breaks and yields null.
            switch (messageName)
            {
                // An acknowledgement is built from the V129 class whichever of the three versions
                // is passed, so the runtime type of the result says nothing about the session
                // version.
                case Itv2ProtocolMessage.SimpleAckMessage:
                    // V129 has its own arm even though the next arm builds the same class. To give
                    // one version a different class, only that version's arm needs editing, as the
                    // RequestAccessMessage case below shows.
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.SimpleAckMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.SimpleAckMessage();
                    }
                    // Reached only for a version other than V129, V202 or V223. The method then
                    // returns null and, unlike the default branch, writes no trace log.
                    break;
                // The command response here, the error below and the request further down are all
                // built from V129 classes for every supported version.
                case Itv2ProtocolMessage.CommandResponseMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.CommandResponseMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.CommandResponseMessage();
                    }
                    break;
                // This case follows the same two-arm pattern with one V129 class. A version
                // outside the three tested values breaks out and yields null.
                case Itv2ProtocolMessage.CommandErrorMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.CommandErrorMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.CommandErrorMessage();
                    }
                    break;
                // Opening and ending a session each map to one V129 class across all three
                // versions. This differs from RequestAccessMessage below, where V223 gets its own
                // class.
                case Itv2ProtocolMessage.OpenSessionMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.OpenSessionMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.OpenSessionMessage();
                    }
                    break;
                // Ending a session builds the V129 EndSessionMessage in both arms. The version
                // only decides whether an object is built at all.
                case Itv2ProtocolMessage.EndSessionMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.EndSessionMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.EndSessionMessage();
                    }
                    break;
                // This is the one case with three separate version arms. V129 and V202 get the
                // V129 class, and V223 gets the class from the V223Pro namespace. For example,
                // with V223 the first two tests fail, the third matches, and the V223Pro object is
                // returned.
                case Itv2ProtocolMessage.RequestAccessMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.RequestAccessMessage();
                    }else if(itv2ProtocolVersion == Itv2ProtocolVersion.V202)
                    {
                        // V202 is tested on its own here rather than paired with V223, because
                        // V223 needs the different class chosen in the next arm.
                        return new ITV2ProtocolLibrary.Messages.V129.RequestAccessMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        // The name is fully qualified because both the V129 and V223Pro namespaces
                        // are imported and both define RequestAccessMessage. The bare name would
                        // be ambiguous and would not compile.
                        return new ITV2ProtocolLibrary.Messages.V223Pro.RequestAccessMessage();
                    }
                    // Reached for any version other than the three tested above, and the result is
                    // null with no log entry.
                    break;
                // The time/date read request and its response in the next case both come from V129
                // for every version. The write and broadcast variants further down follow the same
                // pattern.
                case Itv2ProtocolMessage.TimeDateReadMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.TimeDateReadMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.TimeDateReadMessage();
                    }
                    break;
                // This response class is the counterpart of the read request above and is chosen
                // the same way. Both arms build the V129 class.
                case Itv2ProtocolMessage.TimeDateReadResponseMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.TimeDateReadResponseMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.TimeDateReadResponseMessage();
                    }
                    break;


                // The command request uses V129 for all three versions, matching the response and
                // error classes near the top of the switch.
                case Itv2ProtocolMessage.CommandRequestMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.CommandRequestMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.CommandRequestMessage();
                    }
                    break;
                // The enum member name and the class name differ here (SystemCapbilitiesMessage
                // versus SystemCapabilitiesMessage), so a text search for one will not find the
                // other.
                case Itv2ProtocolMessage.SystemCapbilitiesMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.SystemCapabilitiesMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.SystemCapabilitiesMessage();
                    }
                    break;
                // GlobalStatusMessage maps to GlobalStatusResponseMessage, whose name carries a
                // Response suffix that the enum member lacks. The pairing exists only in this
                // case.
                case Itv2ProtocolMessage.GlobalStatusMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.GlobalStatusResponseMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.GlobalStatusResponseMessage();
                    }
                    break;
                // The word order differs between the enum member (ReadControl) and the class
                // (ControlRead). This case is the only link between the two names.
                case Itv2ProtocolMessage.LateToOpenReadControlMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.LateToOpenControlReadMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.LateToOpenControlReadMessage();
                    }
                    break;
                // The matching response class is chosen the same way as the read above: V129 for
                // all three versions, and null for anything else.
                case Itv2ProtocolMessage.LateToOpenControlReadResponseMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.LateToOpenControlReadResponseMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.LateToOpenControlReadResponseMessage();
                    }
                    break;
                // The plain and ReadWrite configuration-mode entries, and the exit below, each map
                // to their own V129 class for every version.
                case Itv2ProtocolMessage.EnterConfigurationMode:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.EnterConfigurationModeMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.EnterConfigurationModeMessage();
                    }
                    break;
                // This is the ReadWrite variant of the entry above. It is a separate enum member
                // and a separate class, chosen by the same two-arm version test.
                case Itv2ProtocolMessage.EnterConfigurationModeReadWrite:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.EnterConfigurationModeReadWriteMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.EnterConfigurationModeReadWriteMessage();
                    }
                    break;
                // Exiting configuration mode uses the V129 class in both arms. A version outside
                // the tested three gives null.
                case Itv2ProtocolMessage.ExitConfigurationMode:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.ExitConfigurationModeMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.ExitConfigurationModeMessage();
                    }
                    break;
                // The bypass read, its response, the bulk write and the single-zone status further
                // down all come from V129 for every supported version.
                case Itv2ProtocolMessage.BypassZonesRead:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.BypassZonesReadMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.BypassZonesReadMessage();
                    }
                    break;
                // The response class pairs with the read request above and uses the same two-arm
                // version test.
                case Itv2ProtocolMessage.BypassZonesReadResponse:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.BypassZonesReadResponseMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.BypassZonesReadResponseMessage();
                    }
                    break;
                // Zone status responses use the V129 class for all three versions.
                case Itv2ProtocolMessage.ZoneStatusResponseMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.ZoneStatusResponseMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.ZoneStatusResponseMessage();
                    }
                    break;
                // Every supported version gets the class from the V202 namespace, V129 included.
                // This is one of several cases where a V129 request yields a V202-namespace
                // object.
                case Itv2ProtocolMessage.SystemTroubleStatusResponseMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        // The V129 arm deliberately names the V202 namespace. Reading only the
                        // version test here would suggest otherwise.
                        return new ITV2ProtocolLibrary.Messages.V202.SystemTroubleStatusResponseMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V202.SystemTroubleStatusResponseMessage();
                    }
                    break;
                // The section read, its response and the section write further down all resolve to
                // V129 classes regardless of which supported version is passed.
                case Itv2ProtocolMessage.SectionReadMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.SectionReadMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.SectionReadMessage();
                    }
                    break;
                // The response class is chosen exactly like the read request above it.
                case Itv2ProtocolMessage.SectionReadResponseMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.SectionReadResponseMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.SectionReadResponseMessage();
                    }
                    break;
                // Arm and disarm requests, and the arm/disarm notification below, each map to one
                // V129 class across all three versions.
                case Itv2ProtocolMessage.PartitionArmMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.PartitionArmMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.PartitionArmMessage();
                    }
                    break;
                case Itv2ProtocolMessage.PartitionDisarmMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.PartitionDisarmMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.PartitionDisarmMessage();
                    }
                    break;
                // The enum member lacks the Message suffix that the class name carries. The
                // mapping is defined only here.
                case Itv2ProtocolMessage.ArmDisarmNotification:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.ArmDisarmNotificationMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.ArmDisarmNotificationMessage();
                    }
                    break;
                // Software version responses are built from V129 for every supported version.
                case Itv2ProtocolMessage.SwVersionResponseMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.SwVersionResponseMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.SwVersionResponseMessage();
                    }
                    break;
                // The class returned depends on the version. V129 gets SilenceTroublesMessage,
                // while V202 and V223 get the V202 UserActivityMessage, the same class the
                // UserActivityMessage case returns.
                case Itv2ProtocolMessage.SilenceTroubles:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.SilenceTroublesMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        // This object has the same type as the one built for
                        // Itv2ProtocolMessage.UserActivityMessage. Code that branches on the
                        // runtime type therefore cannot tell which of the two kinds was requested
                        // under V202 or V223.
                        return new ITV2ProtocolLibrary.Messages.V202.UserActivityMessage();
                    }
                    break;
                // The bulk bypass write uses V129 for all supported versions. The single-zone
                // write near the end of the switch maps the same way.
                case Itv2ProtocolMessage.BypassZonesWriteMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.BypassZonesWriteMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.BypassZonesWriteMessage();
                    }
                    break;
                // This enum member maps to a class with a Message suffix. The similarly named
                // SingleBypassZoneWrite case below maps to a class without one.
                case Itv2ProtocolMessage.SingleZoneBypassStatus:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.SingleZoneBypassStatusMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.SingleZoneBypassStatusMessage();
                    }
                    break;
                // The enum member says ReadTime, while the class built says TimeRead.
                case Itv2ProtocolMessage.LateToOpenReadTimeMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.LateToOpenTimeReadMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.LateToOpenTimeReadMessage();
                    }
                    break;
                // The response keeps the same swapped word order as the request above: the enum
                // says ReadTimeResponse, the class says TimeReadResponse.
                case Itv2ProtocolMessage.LateToOpenReadTimeResponseMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.LateToOpenTimeReadResponseMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.LateToOpenTimeReadResponseMessage();
                    }
                    break;
                // Door chime status, entry and exit delay notifications and the lifestyle zone
                // status all map to V129 classes for every supported version.
                case Itv2ProtocolMessage.DoorChimeStatus:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.DoorChimeStatusMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.DoorChimeStatusMessage();
                    }
                    break;
                case Itv2ProtocolMessage.EntryDelayNotification:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.EntryDelayNotificationMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.EntryDelayNotificationMessage();
                    }
                    break;
                case Itv2ProtocolMessage.LifeStyleZoneStatusMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.LifeStyleZoneStatusMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.LifeStyleZoneStatusMessage();
                    }
                    break;
                case Itv2ProtocolMessage.ExitDelayNotificationMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.ExitDelayNotificationMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.ExitDelayNotificationMessage();
                    }
                    break;
                // The broadcast notification joins the time/date read, response and write cases in
                // always resolving to V129.
                case Itv2ProtocolMessage.TimeDateBroadcastNotificationMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.TimeDateBroadcastNotificationMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.TimeDateBroadcastNotificationMessage();
                    }
                    break;
                // The enum member PartitionStatus maps to PartitionStatusMessage, built from V129
                // in both arms.
                case Itv2ProtocolMessage.PartitionStatus:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.PartitionStatusMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.PartitionStatusMessage();
                    }
                    break;
                // The enum member's UserWrite becomes Write in the class name:
                // LateToOpenControlWriteMessage.
                case Itv2ProtocolMessage.LateToOpenControlUserWrite:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.LateToOpenControlWriteMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.LateToOpenControlWriteMessage();
                    }
                    break;
                // This follows the same rename as the control write above, with the time variant
                // mapping to LateToOpenTimeWriteMessage.
                case Itv2ProtocolMessage.LateToOpenTimeUserWrite:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.LateToOpenTimeWriteMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.LateToOpenTimeWriteMessage();
                    }
                    break;

                // The request for event buffer information and the information message in the next
                // case are separate enum members with separate V129 classes.
                case Itv2ProtocolMessage.GetEventBufferInformation:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.GetEventBufferInformationMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.GetEventBufferInformationMessage();
                    }
                    break;
                case Itv2ProtocolMessage.EventBufferInformation:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.EventBufferInformationMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.EventBufferInformationMessage();
                    }
                    break;
                // The panel programming lead-in/out message uses the V129 class for all three
                // versions.
                case Itv2ProtocolMessage.PanelProgrammingLeadInOutMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.PanelProgrammingLeadInOutMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.PanelProgrammingLeadInOutMessage();
                    }
                    break;
                // The firmware-available notice, the download start/cancel/complete messages and
                // the firmware data packet further down all resolve to V129 classes for every
                // supported version.
                case Itv2ProtocolMessage.FirmwareAvailableMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.FirmwareAvailableMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.FirmwareAvailableMessage();
                    }
                    break;
                case Itv2ProtocolMessage.PartitionQuickExitMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.PartitionQuickExitMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.PartitionQuickExitMessage();
                    }
                    break;
                // The download start, cancel and complete cases are independent. The factory only
                // builds objects and enforces no order among them.
                case Itv2ProtocolMessage.StartDownloadMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.StartDownloadMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.StartDownloadMessage();
                    }
                    break;
                case Itv2ProtocolMessage.CancelDownloadMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.CancelDownloadMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.CancelDownloadMessage();
                    }
                    break;
                case Itv2ProtocolMessage.DownloadCompleteMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.DownloadCompleteMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.DownloadCompleteMessage();
                    }
                    break;
                // The event buffer notification, the read request and the read response further
                // down each map to their own V129 class.
                case Itv2ProtocolMessage.PanelEventBufferNotificationMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.PanelEventBufferNotificationMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.PanelEventBufferNotificationMessage();
                    }
                    break;
                case Itv2ProtocolMessage.EventBufferReadMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.EventBufferReadMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.EventBufferReadMessage();
                    }
                    break;
                case Itv2ProtocolMessage.SectionWriteMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.SectionWriteMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.SectionWriteMessage();
                    }
                    break;
                // System testing uses the V129 class in both arms.
                case Itv2ProtocolMessage.SystemTestingMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.SystemTestingMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.SystemTestingMessage();
                    }
                    break;
                case Itv2ProtocolMessage.EventBufferReadResponseMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.EventBufferReadResponseMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.EventBufferReadResponseMessage();
                    }
                    break;
                case Itv2ProtocolMessage.FirmwareDataPacketMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.FirmwareDataPacketMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.FirmwareDataPacketMessage();
                    }
                    break;
                case Itv2ProtocolMessage.TimeDateWriteMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.TimeDateWriteMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.TimeDateWriteMessage();
                    }
                    break;
                // The access-code read, assignment read/write, code write, attribute write and
                // attribute read cases all use V129 classes for every supported version.
                case Itv2ProtocolMessage.UserReadAccessCodesMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.UserReadAccessCodesMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.UserReadAccessCodesMessage();
                    }
                    break;
                // The enum member UserReadAccessCodeAssignmentMessage builds
                // AccessCodesPartitionAssignmentReadMessage. The two names share little text, so
                // this case is the place to look when following one to the other.
                case Itv2ProtocolMessage.UserReadAccessCodeAssignmentMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.AccessCodesPartitionAssignmentReadMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.AccessCodesPartitionAssignmentReadMessage();
                    }
                    break;
                // The write counterpart follows the same renaming, producing
                // AccessCodesPartitionAssignmentWriteMessage.
                case Itv2ProtocolMessage.UserWriteAccessCodeAssignmentMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.AccessCodesPartitionAssignmentWriteMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.AccessCodesPartitionAssignmentWriteMessage();
                    }
                    break;
                // Poll messages are built from V129 for every supported version.
                case Itv2ProtocolMessage.PollMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.PollMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.PollMessage();
                    }
                    break;
                case Itv2ProtocolMessage.AccessCodesWriteMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.AccessCodesWriteMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.AccessCodesWriteMessage();
                    }
                    break;
                case Itv2ProtocolMessage.AccessCodesAttributeWriteMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.AccessCodesAttributeWriteMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.AccessCodesAttributeWriteMessage();
                    }
                    break;
                case Itv2ProtocolMessage.UserReadAccessCodesAttributesMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.UserReadAccessCodesAttributesMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.UserReadAccessCodesAttributesMessage();
                    }
                    break;
                // Only V202 and V223 are served here. A V129 request fails the single test, breaks
                // and gets null with no trace log, so callers on a V129 session must handle null.
                case Itv2ProtocolMessage.VirtualKeypadControlMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V202.VirtualKeypadControlMessage();
                    }
                    break;
                // Like the virtual keypad case, the key, LCD and LED cases that follow have no
                // V129 arm and return null for V129.
                case Itv2ProtocolMessage.KeyPressedMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V202.KeyPressedMessage();
                    }
                    // As with every break in this switch, control continues to the final return
                    // null.
                    break;
                case Itv2ProtocolMessage.LcdUpdateNotificationMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V202.LcdUpdateNotificationMessage();
                    }
                    break;
                case Itv2ProtocolMessage.LcdCursorNotificationMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V202.LcdCursorNotificationMessage();
                    }
                    break;
                case Itv2ProtocolMessage.LedStatusNotificationMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V202.LedStatusNotificationMessage();
                    }
                    break;
                // No version test is made, so the V202 class is returned for V129, V202, V223 or
                // any other value, and this case never yields null.
                case Itv2ProtocolMessage.UserActivityMessage:
                    return new ITV2ProtocolLibrary.Messages.V202.UserActivityMessage();
                // The command output message and the activation message below ignore the version
                // entirely and always come from the V202 namespace.
                case Itv2ProtocolMessage.CommandOutputMessage:
                    return new ITV2ProtocolLibrary.Messages.V202.CommandOutputMessage();
                case Itv2ProtocolMessage.CommandOutputActivation:
                    return new ITV2ProtocolLibrary.Messages.V202.CommandOutputActivationMessage();

                // The class name SingleBypassZoneWrite has no Message suffix, but the selection
                // works like the other two-arm V129 cases.
                case Itv2ProtocolMessage.SingleBypassZoneWrite:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.SingleBypassZoneWrite();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.SingleBypassZoneWrite();
                    }
                    break;
                // The partition ready, alarm-in-memory, busy, zone-bypass and trouble
                // notifications all resolve to V129 classes for every supported version.
                case Itv2ProtocolMessage.PartitionReadyStatusNotificationMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.PartitionReadyStatusNotificationMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.PartitionReadyStatusNotificationMessage();
                    }
                    break;
                case Itv2ProtocolMessage.PartitionAlarmInMemoryNotificationMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.PartitionAlarmInMemoryNotificationMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.PartitionAlarmInMemoryNotificationMessage();
                    }
                    break;
                // There is no version test, so the V129 class is built for any version value.
                case Itv2ProtocolMessage.SetPartitionModeMessage:
                    return new ITV2ProtocolLibrary.Messages.V129.SetPartitionModeMessage();
                // The enum member and class share the name PartitionBusyStatusNotification,
                // without a Message suffix. Both arms build the same V129 class.
                case Itv2ProtocolMessage.PartitionBusyStatusNotification:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.PartitionBusyStatusNotification();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.PartitionBusyStatusNotification();
                    }
                    break;
                case Itv2ProtocolMessage.PartitionZoneBypassStatusNotification:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.PartitionZoneBypassStatusNotification();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.PartitionZoneBypassStatusNotification();
                    }
                    break;
                // This is the last of the partition notifications. A version outside the tested
                // three breaks to null.
                case Itv2ProtocolMessage.PartitionTroubleStatusNotificationMessage:
                    if (itv2ProtocolVersion == Itv2ProtocolVersion.V129)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.PartitionTroubleStatusNotificationMessage();
                    }
                    else if (itv2ProtocolVersion == Itv2ProtocolVersion.V202 || itv2ProtocolVersion == Itv2ProtocolVersion.V223)
                    {
                        return new ITV2ProtocolLibrary.Messages.V129.PartitionTroubleStatusNotificationMessage();
                    }
                    break;
                // The pass-through message ignores the version and is always built from V129.
                case Itv2ProtocolMessage.PassThroughItv2Message:
                    return new ITV2ProtocolLibrary.Messages.V129.PassThroughItv2Message();

                // Virtual zone status is also unconditional and V129-based, so it never yields
                // null.
                case Itv2ProtocolMessage.VirtualZoneStatusMessage:
                    return new ITV2ProtocolLibrary.Messages.V129.VirtualZoneStatusMessage();

                // Trouble detail notifications are always built from V202, even when V129 is
                // passed.
                case Itv2ProtocolMessage.TroubleDetailNotification:
                    return new ITV2ProtocolLibrary.Messages.V202.TroubleDetailNotification();
                // The write side of event reporting configuration comes from V202 and ignores the
                // version. The class name drops the Message suffix that the enum member carries.
                case Itv2ProtocolMessage.EventReportingConfigurationWriteMessage:
                    return new ITV2ProtocolLibrary.Messages.V202.EventReportingConfigurationWrite();
                // This read class lives in the unversioned ITV2ProtocolLibrary.Messages namespace
                // rather than a version namespace, unlike the V202 write above. The version is
                // ignored.
                case Itv2ProtocolMessage.EventReportingConfigurationReadMessage:
                    return new ITV2ProtocolLibrary.Messages.EventReportingConfigurationRead();
                // The read response also comes from the unversioned namespace and is returned for
                // every version value.
                case Itv2ProtocolMessage.EventReportingConfigurationReadResponseMessage:
                    return new ITV2ProtocolLibrary.Messages.EventReportingConfigurationReadResponse();
			    // This branch is reached only when messageName matches no case label. The version
			    // plays no part in getting here, even though the log text names it.
			    default:
                    // messageName is turned into text by ToString, and the version enum is passed
                    // as an object that String.Format also renders by its member name, so the log
                    // line shows both names.
                    LogHelper.WriteTraceLog(String.Format("ITV2 Protocol does not support any message with name '{0}' and/or version '{1}'", messageName.ToString(), itv2ProtocolVersion));
                    break;
            }
            // This is the shared exit for every break: unknown kinds after they are logged, and
            // known kinds with an unsupported version without any log. Callers must check for null
            // before using the result.
            return null;

        }
    }
}
