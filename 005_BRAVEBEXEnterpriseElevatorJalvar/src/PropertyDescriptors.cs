// Generated-style property descriptors of the persistent classes (the host's code generator writes one
// static XxxProperty per persistent property; callers read .PropertyName / .MethodName).

namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects
{
    public partial class JalvaroCallType
    {
        /// <summary>
        /// Each nested static class names one persistent property of its enclosing class.
        /// PropertyName and MethodName hold the same text, and callers read them instead of typing
        /// the string. Both are const, so their text is copied into every calling assembly when
        /// that assembly compiles; a change here reaches a caller only after the caller is rebuilt.
        /// </summary>
        public static class ElevatorGuidProperty { public const string PropertyName = "ElevatorGuid", MethodName = "ElevatorGuid"; }
        /// <summary>
        /// ElevatorObjectID recurs in several classes below. Each occurrence is a separate nested
        /// type with the same text, so renaming the property in one class means editing only that
        /// class's descriptor, and callers must still name the right enclosing class.
        /// </summary>
        public static class ElevatorObjectIDProperty { public const string PropertyName = "ElevatorObjectID", MethodName = "ElevatorObjectID"; }
        public static class DoorIDProperty { public const string PropertyName = "DoorID", MethodName = "DoorID"; }
        /// <summary>
        /// The new modifier hides any nested type of the same name that the class inherits, so
        /// JalvaroCallType.FolderIDProperty resolves to this declaration. The same holds for every
        /// descriptor below that is marked new.
        /// </summary>
        public new static class FolderIDProperty { public const string PropertyName = "FolderID", MethodName = "FolderID"; }
        public new static class DescriptionProperty { public const string PropertyName = "Description", MethodName = "Description"; }
        /// <summary>
        /// CallTypePort appears here and in JalvaroCallTypePortMap, JalvaroElevator and
        /// JalvaroUnrestrictedCLM, always with the same text. Each class still needs its own
        /// descriptor because callers reach it through the class name.
        /// </summary>
        public static class CallTypePortProperty { public const string PropertyName = "CallTypePort", MethodName = "CallTypePort"; }
        public new static class GUIDProperty { public const string PropertyName = "GUID", MethodName = "GUID"; }
    }
    public partial class JalvaroCallTypeMap
    {
        /// <summary>
        /// JalvaroCallTypeObjectID and CallTypeID are two distinct names. A caller that swaps one
        /// descriptor for the other reads or writes a different property.
        /// </summary>
        public static class JalvaroCallTypeObjectIDProperty { public const string PropertyName = "JalvaroCallTypeObjectID", MethodName = "JalvaroCallTypeObjectID"; }
        public static class CallTypeIDProperty { public const string PropertyName = "CallTypeID", MethodName = "CallTypeID"; }
        /// <summary>
        /// PersonalGroupID here is spelled differently from PersonnelGroupID in
        /// JalvaroZoneFloorMap. Each descriptor must keep the exact text of its own class's
        /// property, so neither spelling may be aligned with the other.
        /// </summary>
        public static class PersonalGroupIDProperty { public const string PropertyName = "PersonalGroupID", MethodName = "PersonalGroupID"; }
        public new static class ObjectIDProperty { public const string PropertyName = "ObjectID", MethodName = "ObjectID"; }
        /// <summary>
        /// ClassType recurs in the map, clearance, zone and zone-floor classes with identical text.
        /// Together with the hidden ObjectID descriptor, it is the pair these classes share.
        /// </summary>
        public static class ClassTypeProperty { public const string PropertyName = "ClassType", MethodName = "ClassType"; }
    }
    public partial class JalvaroCallTypePortMap
    {
        public static class ElevatorObjectIDProperty { public const string PropertyName = "ElevatorObjectID", MethodName = "ElevatorObjectID"; }
        public static class CallTypePortProperty { public const string PropertyName = "CallTypePort", MethodName = "CallTypePort"; }
        /// <summary>
        /// CallTypePortStatus here and CallTypeStatus in JalvaroElevator are different strings and
        /// are not interchangeable.
        /// </summary>
        public static class CallTypePortStatusProperty { public const string PropertyName = "CallTypePortStatus", MethodName = "CallTypePortStatus"; }
        public new static class ObjectIDProperty { public const string PropertyName = "ObjectID", MethodName = "ObjectID"; }
        public static class ClassTypeProperty { public const string PropertyName = "ClassType", MethodName = "ClassType"; }
    }
    public partial class JalvaroClearance
    {
        /// <summary>
        /// HomeFloor is also declared on JalvaroElevator. The two descriptors are separate types
        /// with the same text.
        /// </summary>
        public static class HomeFloorProperty { public const string PropertyName = "HomeFloor", MethodName = "HomeFloor"; }
        public static class JalvaroElevatorObjectIDProperty { public const string PropertyName = "JalvaroElevatorObjectID", MethodName = "JalvaroElevatorObjectID"; }
        public static class ClearanceIDProperty { public const string PropertyName = "ClearanceID", MethodName = "ClearanceID"; }
        public new static class ObjectIDProperty { public const string PropertyName = "ObjectID", MethodName = "ObjectID"; }
        public static class CardFormatIDProperty { public const string PropertyName = "CardFormatID", MethodName = "CardFormatID"; }
        public static class ClassTypeProperty { public const string PropertyName = "ClassType", MethodName = "ClassType"; }
    }
    public partial class JalvaroClearanceLandingMatrix
    {
        /// <summary>
        /// ScheduleIndex recurs in JalvaroUnrestrictedCLM with the same text, while ClearanceIndex
        /// is declared only here.
        /// </summary>
        public static class ClearanceIndexProperty { public const string PropertyName = "ClearanceIndex", MethodName = "ClearanceIndex"; }
        public static class ScheduleIndexProperty { public const string PropertyName = "ScheduleIndex", MethodName = "ScheduleIndex"; }
        /// <summary>
        /// ElevatorGUID is spelled with upper-case UID here and in JalvaroUnrestrictedCLM, but as
        /// ElevatorGuid in JalvaroCallType. Any case-sensitive comparison treats them as different
        /// names.
        /// </summary>
        public static class ElevatorGUIDProperty { public const string PropertyName = "ElevatorGUID", MethodName = "ElevatorGUID"; }
        public static class ElevatorObjectIDProperty { public const string PropertyName = "ElevatorObjectID", MethodName = "ElevatorObjectID"; }
        /// <summary>
        /// LandingMatrixValues here and UnrestrictedLandingMatrixValues in JalvaroUnrestrictedCLM
        /// are different names.
        /// </summary>
        public static class LandingMatrixValuesProperty { public const string PropertyName = "LandingMatrixValues", MethodName = "LandingMatrixValues"; }
        public new static class FolderIDProperty { public const string PropertyName = "FolderID", MethodName = "FolderID"; }
        public new static class GUIDProperty { public const string PropertyName = "GUID", MethodName = "GUID"; }
    }
    public partial class JalvaroElevator
    {
        /// <summary>
        /// JalvaroElevator carries the longest list of descriptors. Only FolderID and GUID are
        /// marked new, so those are the only names here that can hide an inherited descriptor.
        /// </summary>
        public static class ServerIPAddressProperty { public const string PropertyName = "ServerIPAddress", MethodName = "ServerIPAddress"; }
        public static class DatabaseInterfacePortProperty { public const string PropertyName = "DatabaseInterfacePort", MethodName = "DatabaseInterfacePort"; }
        public static class CallTypePortProperty { public const string PropertyName = "CallTypePort", MethodName = "CallTypePort"; }
        public static class LiveReportingPortProperty { public const string PropertyName = "LiveReportingPort", MethodName = "LiveReportingPort"; }
        public static class NumberOfZonesProperty { public const string PropertyName = "NumberOfZones", MethodName = "NumberOfZones"; }
        public static class SynchronizingStatusProperty { public const string PropertyName = "SynchronizingStatus", MethodName = "SynchronizingStatus"; }
        public static class LastPersonnelSyncDateTimeProperty { public const string PropertyName = "LastPersonnelSyncDateTime", MethodName = "LastPersonnelSyncDateTime"; }
        public static class CallTypeStatusProperty { public const string PropertyName = "CallTypeStatus", MethodName = "CallTypeStatus"; }
        public static class LiveReportingPortStatusProperty { public const string PropertyName = "LiveReportingPortStatus", MethodName = "LiveReportingPortStatus"; }
        public new static class FolderIDProperty { public const string PropertyName = "FolderID", MethodName = "FolderID"; }
        /// <summary>
        /// The texts are case-sensitive. IsCardNumberEnabled, IsFacilityCodeEnabled and
        /// IsIssueCodeEnabled must match the exact casing of the properties they name.
        /// </summary>
        public static class IsCardNumberEnabledProperty { public const string PropertyName = "IsCardNumberEnabled", MethodName = "IsCardNumberEnabled"; }
        public static class IsFacilityCodeEnabledProperty { public const string PropertyName = "IsFacilityCodeEnabled", MethodName = "IsFacilityCodeEnabled"; }
        public static class IsIssueCodeEnabledProperty { public const string PropertyName = "IsIssueCodeEnabled", MethodName = "IsIssueCodeEnabled"; }
        public static class ProtocolVersionProperty { public const string PropertyName = "ProtocolVersion", MethodName = "ProtocolVersion"; }
        public static class ZoneStartRangeProperty { public const string PropertyName = "ZoneStartRange", MethodName = "ZoneStartRange"; }
        public static class CardFormatTypeProperty { public const string PropertyName = "CardFormatType", MethodName = "CardFormatType"; }
        public static class UsePersonnelNumberProperty { public const string PropertyName = "UsePersonnelNumber", MethodName = "UsePersonnelNumber"; }
        public static class PhoneNumberProperty { public const string PropertyName = "PhoneNumber", MethodName = "PhoneNumber"; }
        public static class HomeFloorProperty { public const string PropertyName = "HomeFloor", MethodName = "HomeFloor"; }
        public static class RiseProperty { public const string PropertyName = "Rise", MethodName = "Rise"; }
        public static class CompanyNameProperty { public const string PropertyName = "CompanyName", MethodName = "CompanyName"; }
        /// <summary>
        /// EmergencyONText and EmergencyOFFText keep their upper-case ON and OFF, and
        /// EmergencyReCallStatus keeps its inner capital C. A descriptor written with other casing
        /// would name a different property.
        /// </summary>
        public static class EmergencyONTextProperty { public const string PropertyName = "EmergencyONText", MethodName = "EmergencyONText"; }
        public static class EmergencyOFFTextProperty { public const string PropertyName = "EmergencyOFFText", MethodName = "EmergencyOFFText"; }
        public static class EmergencyReCallStatusProperty { public const string PropertyName = "EmergencyReCallStatus", MethodName = "EmergencyReCallStatus"; }
        public static class UseFutureActivationCardsProperty { public const string PropertyName = "UseFutureActivationCards", MethodName = "UseFutureActivationCards"; }
        public new static class GUIDProperty { public const string PropertyName = "GUID", MethodName = "GUID"; }
        public static class MaintenanceModeProperty { public const string PropertyName = "MaintenanceMode", MethodName = "MaintenanceMode"; }
        public static class PacketDelayProperty { public const string PropertyName = "PacketDelay", MethodName = "PacketDelay"; }
    }
    public partial class JalvaroElevatorZone
    {
        /// <summary>
        /// JalvaroElevatorZone uses ZoneIndex, while JalvaroZoneFloorMap uses ZoneNumber. ZoneName
        /// is the one zone name the two share.
        /// </summary>
        public new static class ObjectIDProperty { public const string PropertyName = "ObjectID", MethodName = "ObjectID"; }
        public static class ClassTypeProperty { public const string PropertyName = "ClassType", MethodName = "ClassType"; }
        public static class ZoneIndexProperty { public const string PropertyName = "ZoneIndex", MethodName = "ZoneIndex"; }
        public static class ZoneNameProperty { public const string PropertyName = "ZoneName", MethodName = "ZoneName"; }
    }
    public partial class JalvaroLiveReportingMap
    {
        /// <summary>
        /// This class repeats the port-and-status pair that JalvaroElevator declares, under the
        /// same names LiveReportingPort and LiveReportingPortStatus.
        /// </summary>
        public static class ElevatorObjectIDProperty { public const string PropertyName = "ElevatorObjectID", MethodName = "ElevatorObjectID"; }
        public static class LiveReportingPortProperty { public const string PropertyName = "LiveReportingPort", MethodName = "LiveReportingPort"; }
        public static class LiveReportingPortStatusProperty { public const string PropertyName = "LiveReportingPortStatus", MethodName = "LiveReportingPortStatus"; }
        public new static class ObjectIDProperty { public const string PropertyName = "ObjectID", MethodName = "ObjectID"; }
        public static class ClassTypeProperty { public const string PropertyName = "ClassType", MethodName = "ClassType"; }
    }
    public partial class JalvaroUnrestrictedCLM
    {
        public static class ScheduleIndexProperty { public const string PropertyName = "ScheduleIndex", MethodName = "ScheduleIndex"; }
        public static class CallTypeIDProperty { public const string PropertyName = "CallTypeID", MethodName = "CallTypeID"; }
        public static class TerminalIDProperty { public const string PropertyName = "TerminalID", MethodName = "TerminalID"; }
        public static class ElevatorGUIDProperty { public const string PropertyName = "ElevatorGUID", MethodName = "ElevatorGUID"; }
        public static class ElevatorObjectIDProperty { public const string PropertyName = "ElevatorObjectID", MethodName = "ElevatorObjectID"; }
        public static class UnrestrictedLandingMatrixValuesProperty { public const string PropertyName = "UnrestrictedLandingMatrixValues", MethodName = "UnrestrictedLandingMatrixValues"; }
        public new static class FolderIDProperty { public const string PropertyName = "FolderID", MethodName = "FolderID"; }
        /// <summary>
        /// CallTypePort and RedundantCallTypePort are separate names. Only the first is shared with
        /// the other classes.
        /// </summary>
        public static class CallTypePortProperty { public const string PropertyName = "CallTypePort", MethodName = "CallTypePort"; }
        public static class RedundantCallTypePortProperty { public const string PropertyName = "RedundantCallTypePort", MethodName = "RedundantCallTypePort"; }
        public static class SecureTemplateProperty { public const string PropertyName = "SecureTemplate", MethodName = "SecureTemplate"; }
        public static class FreeTemplateProperty { public const string PropertyName = "FreeTemplate", MethodName = "FreeTemplate"; }
        public new static class GUIDProperty { public const string PropertyName = "GUID", MethodName = "GUID"; }
    }
    public partial class JalvaroZoneFloorMap
    {
        /// <summary>
        /// JalvaroZoneFloorMap marks three descriptors as new: GUID, Name and ObjectID.
        /// </summary>
        public new static class GUIDProperty { public const string PropertyName = "GUID", MethodName = "GUID"; }
        public static class ElevatorObjectIDProperty { public const string PropertyName = "ElevatorObjectID", MethodName = "ElevatorObjectID"; }
        public static class ZoneNumberProperty { public const string PropertyName = "ZoneNumber", MethodName = "ZoneNumber"; }
        public static class FloorNumberProperty { public const string PropertyName = "FloorNumber", MethodName = "FloorNumber"; }
        public new static class NameProperty { public const string PropertyName = "Name", MethodName = "Name"; }
        public static class ZoneNameProperty { public const string PropertyName = "ZoneName", MethodName = "ZoneName"; }
        public static class PersonnelGroupIDProperty { public const string PropertyName = "PersonnelGroupID", MethodName = "PersonnelGroupID"; }
        /// <summary>
        /// TimePatternNumber is declared on no other class here.
        /// </summary>
        public static class TimePatternNumberProperty { public const string PropertyName = "TimePatternNumber", MethodName = "TimePatternNumber"; }
        public new static class ObjectIDProperty { public const string PropertyName = "ObjectID", MethodName = "ObjectID"; }
        public static class ClassTypeProperty { public const string PropertyName = "ClassType", MethodName = "ClassType"; }
    }
}
