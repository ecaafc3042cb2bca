/*
 * Exposes an elevator device's connection settings, status values, card-field switches, display
 * texts and sync timestamp as typed properties over the inherited string-keyed indexer. Each
 * getter reads its key, returns a fallback coded in the getter when the indexer yields null, and
 * otherwise unboxes the value to the declared type. Each setter stores the value, boxed, under the
 * same key. The fallbacks differ by property: for example LiveReportingPort falls back to 6060
 * while DatabaseInterfacePort falls back to Int32.MinValue, and NumberOfZones falls back to 0. No
 * property reads or writes another, so they can be assigned in any order.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System.Runtime.Serialization;
using LanneDex.CrossFire.Common.Core;


namespace BRAVEBEX.Enterprise.Elevator.Jalvaro.Common.DataServiceObjects
{
    #region JalvaroElevator
    /// <summary>
    /// Represents a basic equipment item that can exist on the network.
    /// </summary>
    [PersistentClass("JalvaroElevator"), GuidAttribute("4CF903FA-0606-4FE7-818E-8B7AEFF9FB2E"),DataContract(Namespace = "BRAVEBEX.Enterprise.Common.JalvaroObjects")]
    public partial class JalvaroElevator : CoreDevice
    {

        #region Instance - Properties

        /// <summary>
        /// Gets or sets the IPAddress
        /// </summary>
        [PersistentProperty("ServerIPAddress", DbType.String, Nullable = false, IsIndex = false)]
        public virtual string ServerIPAddress
        {
            get
            {
                // The key literal matches the attribute's column name; renaming the property must
                // leave both strings unchanged, or stored values will no longer be found under the
                // new name.
                object val = this["ServerIPAddress"];

                if (val == null)
                {
                    // The address is kept as text and never parsed here; an empty result means
                    // nothing is stored, not that a malformed address was rejected.
                    return string.Empty;
                }

                // The cast throws InvalidCastException if a non-string object was stored under
                // this key.
                return (string) val;
            }
            set { this["ServerIPAddress"] = value; }
        }

        /// <summary>
        ///  Gets or sets the DatabaseInterfacePort
        /// </summary>
        [PersistentProperty("DatabaseInterfacePort", DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = 4040)]
        public virtual int DatabaseInterfacePort
        {
            get
            {
                object val = this["DatabaseInterfacePort"];

                if (val == null)
                {
                    // Int32.MinValue lies outside the 0 to 65535 port range, so it can only mean
                    // that no value is stored; check for it before using the result as a port.
                    return Int32.MinValue;
                }

                // Unboxing needs a boxed int exactly; a boxed long or short stored here would
                // throw InvalidCastException.
                return (int) val;
            }
            // Storing Int32.MinValue writes the sentinel itself, which the getter then reports
            // exactly as if nothing were stored.
            set { this["DatabaseInterfacePort"] = value; }
        }

        /// <summary>
        ///  Gets or sets the CallTypePort
        /// </summary>
        [PersistentProperty("CallTypePort", DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = 5050)]
        public virtual int CallTypePort
        {
            get
            {
                object val = this["CallTypePort"];

                if (val == null)
                {
                    // The same unset marker as DatabaseInterfacePort, so both ports need the same
                    // check before use.
                    return Int32.MinValue;
                }

                return (int)val;
            }
            set { this["CallTypePort"] = value; }
        }

        /// <summary>
        ///  Gets or sets the LiveReportingPort
        /// </summary>
        [PersistentProperty("LiveReportingPort", DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = 6060)]
        public virtual int LiveReportingPort
        {
            get
            {
                object val = this["LiveReportingPort"];
                if (val == null)
                {
                    // This getter falls back to a usable port number, the same figure as the
                    // attribute's DefaultValue, rather than a sentinel.
                    return 6060;
                }
                return (int)val;
            }
            set { this["LiveReportingPort"] = value; }
        }

        /// <summary>
        ///  Gets or sets the NumberOfZones
        /// </summary>
        [PersistentProperty("NumberOfZones", DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = 0)]
        public virtual int NumberOfZones
        {
            get
            {
                object val = this["NumberOfZones"];

                if (val == null)
                {
                    // Falls back to 0 rather than a sentinel, so an unset count reads as zero
                    // zones and needs no special check.
                    return 0;
                }

                return (int)val;
            }
            set { this["NumberOfZones"] = value; }
        }

        /// <summary>
        ///  Gets or sets the SynchronizingStatus
        /// </summary>
        [PersistentProperty("SynchronizingStatus", DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = PersonnelSyncState.Unknown)]
        public virtual PersonnelSyncState SynchronizingStatus
        {
            get
            {
                object val = this["SynchronizingStatus"];

                if (val == null)
                {
                    // A null read maps to PersonnelSyncState.Unknown.
                    return PersonnelSyncState.Unknown;
                }

                // Unboxing to the enum succeeds whether the stored object is the boxed enum or a
                // boxed value of the enum's underlying type, because the runtime allows unboxing
                // an enum to or from its underlying type.
                return (PersonnelSyncState)val;
            }
            // The value is stored boxed as the enum type, not converted to int.
            set { this["SynchronizingStatus"] = value; }
        }

        /// <summary>
        ///  Gets or sets the LastPersonnelSyncDateTime
        /// </summary>
        [PersistentProperty("LastPersonnelSyncDateTime", DbType.DateTime, Nullable = true, IsIndex = false)]
        public virtual DateTime LastPersonnelSyncDateTime
        {
            get
            {
                DateTime val;
                // Uses a type test instead of a null check, so null or any stored object that is
                // not a DateTime yields DateTime.MinValue instead of throwing on the cast.
                if (this["LastPersonnelSyncDateTime"] is DateTime)
                {
                    // The indexer is read a second time for the cast instead of reusing the object
                    // that was tested.
                    val = (DateTime)this["LastPersonnelSyncDateTime"];
                }
                else
	            {
                    // Subtracting DateTime.MinValue from a current time gives a span of roughly
                    // two thousand years, not an error, so check for it before computing elapsed
                    // time.
                    return DateTime.MinValue;
	            }
                return val;
            }
            // Any DateTime is stored as given, including DateTime.MinValue, which then reads back
            // the same as never set.
            set { this["LastPersonnelSyncDateTime"] = value; }
        }

        /// <summary>
        /// Gets or sets the CallTypeStatus
        /// </summary>
        [PersistentProperty("CallTypeStatus", DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = CallTypeStatusEnum.Unknown)]
        public virtual CallTypeStatusEnum CallTypeStatus
        {
            get
            {
                object val = this["CallTypeStatus"];

                if (val == null)
                {
                    // A null read maps to CallTypeStatusEnum.Unknown, the same value the attribute
                    // gives as its default.
                    return CallTypeStatusEnum.Unknown;
                }

                return (CallTypeStatusEnum)val;
            }
            set { this["CallTypeStatus"] = value; }
        }

        /// <summary>
        /// Gets or sets the LiveReportingStatus
        /// </summary>
        [PersistentProperty("LiveReportingPortStatus", DbType.Int32, Nullable = true, IsIndex = false, DefaultValue= LiveReportingStatusEnum.Unknown)]
        public virtual LiveReportingStatusEnum LiveReportingPortStatus
        {
            get
            {
                // The key and column are named LiveReportingPortStatus while the enum type is
                // LiveReportingStatusEnum; keep the key string as it stands when renaming.
                object val = this["LiveReportingPortStatus"];

                if (val == null)
                {
                    return LiveReportingStatusEnum.Unknown;
                }

                return (LiveReportingStatusEnum)val;
            }
            set { this["LiveReportingPortStatus"] = value; }
        }

        /// <summary>
        /// Gets or sets the FolderID
        /// </summary>
        [PersistentProperty("FolderID", DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int FolderID
        {
            get
            {
                object val = this["FolderID"];

                if (val == null)
                {
                    // Uses the same Int32.MinValue unset marker as the other integer IDs.
                    return Int32.MinValue;
                }

                return (int)val;
            }
            set { this["FolderID"] = value; }
        }

        /// <summary>
        /// Gets or sets if the CardNumber portion of the signal response is valid or active
        /// </summary>
        [PersistentProperty("IsCardNumberEnabled", DbType.Boolean, IsIndex = false, DefaultValue = true)]
        public virtual bool IsCardNumberEnabled
        {
            get
            {
                object val = this["IsCardNumberEnabled"];

                if (val == null)
                {
                    // The three Is...Enabled flags are read independently and each falls back to
                    // false; no getter checks one flag against another.
                    return false;
                }

                return (bool)val;
            }
            set { this["IsCardNumberEnabled"] = value; }
        }

        /// <summary>
        /// Gets or sets if the FacilityCode portion of the signal response is valid or active
        /// </summary>
        [PersistentProperty("IsFacilityCodeEnabled", DbType.Boolean, IsIndex = false, DefaultValue = false)]
        public virtual bool IsFacilityCodeEnabled
        {
            get
            {
                object val = this["IsFacilityCodeEnabled"];

                if (val == null)
                {
                    return false;
                }

                return (bool)val;
            }
            set { this["IsFacilityCodeEnabled"] = value; }
        }

        /// <summary>
        /// Gets or sets if the IssueCode portion of the signal response is valid or active
        /// </summary>
        [PersistentProperty("IsIssueCodeEnabled", DbType.Boolean, IsIndex = false, DefaultValue = false)]
        public virtual bool IsIssueCodeEnabled
        {
            get
            {
                object val = this["IsIssueCodeEnabled"];

                if (val == null)
                {
                    return false;
                }

                return (bool)val;
            }
            set { this["IsIssueCodeEnabled"] = value; }
        }

        /// <summary>
        /// Gets or sets the ProtocolVersion
        /// </summary>
        [PersistentProperty("ProtocolVersion", DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = ProtocolVersionEnum.Old)]
        public virtual ProtocolVersionEnum ProtocolVersion
        {
            get
            {
                object val = this["ProtocolVersion"];

                if (val == null)
                {
                    // A null read maps to ProtocolVersionEnum.Unknown.
                    return ProtocolVersionEnum.Unknown;
                }

                return (ProtocolVersionEnum)val;
            }
            set { this["ProtocolVersion"] = value; }
        }

        /// <summary>
        /// Gets or sets the Zone Start Range
        /// </summary>
        [PersistentProperty("ZoneStartRange", DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = 0)]
        public virtual int ZoneStartRange
        {
            get
            {
                object val = this["ZoneStartRange"];

                if (val == null)
                {
                    // Unlike NumberOfZones, an unset start yields Int32.MinValue, so adding a zone
                    // offset gives a large negative number, for example Int32.MinValue + 3 =
                    // -2147483645, rather than a zone index.
                    return Int32.MinValue;
                }

                return (int)val;
            }
            set { this["ZoneStartRange"] = value; }
        }

        /// <summary>
        /// Gets or sets the CardFormatType
        /// </summary>
        [PersistentProperty("CardFormatType", DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = CardFormatTypeEnum.Decimal)]
        public virtual CardFormatTypeEnum CardFormatType
        {
            get
            {
                object val = this["CardFormatType"];

                if (val == null)
                {
                    // A null read maps to CardFormatTypeEnum.Decimal, the same value as the
                    // attribute's default.
                    return CardFormatTypeEnum.Decimal;
                }

                return (CardFormatTypeEnum)val;
            }
            set { this["CardFormatType"] = value; }
        }

        /// <summary>
        /// Gets or sets the Use Personnel Number
        /// </summary>
        [PersistentProperty("UsePersonnelNumber", DbType.Boolean, IsIndex = false, DefaultValue = false)]
        public virtual bool UsePersonnelNumber
        {
            get
            {
                object val = this["UsePersonnelNumber"];

                if (val == null)
                {
                    // Falls back to false, so an unset choice reads the same as an explicit false.
                    return false;
                }

                return (bool)val;
            }
            set { this["UsePersonnelNumber"] = value; }
        }

        /// <summary>
        /// Gets or sets the PhoneNumber
        /// </summary>
        [PersistentProperty("PhoneNumber", DbType.String, Nullable = true, IsIndex = false)]
        public virtual string PhoneNumber
        {
            get
            {
                object val = this["PhoneNumber"];

                if (val == null)
                {
                    // The phone number is kept as free text with no format check; an unset value
                    // reads as string.Empty.
                    return string.Empty;
                }

                return (string)val;
            }
            set { this["PhoneNumber"] = value; }
        }
        /// <summary>
        /// Gets or sets the HomeFloor
        /// </summary>
        [PersistentProperty("HomeFloor", DbType.String, Nullable = true, IsIndex = false)]
        public virtual string HomeFloor
        {
            get
            {
                // HomeFloor is text here, while JalvaroClearance.HomeFloor is a nullable int, so
                // values must be converted when copied between the two.
                object val = this["HomeFloor"];

                if (val == null)
                {
                    return string.Empty;
                }

                return (string)val;
            }
            set { this["HomeFloor"] = value; }
        }
        /// <summary>
        /// Gets or sets the Rise
        /// </summary>
        [PersistentProperty("Rise", DbType.String, Nullable = true, IsIndex = false)]
        public virtual string Rise
        {
            get
            {
                object val = this["Rise"];

                if (val == null)
                {
                    // Rise is text, so any numeric use needs parsing, and the unset value
                    // string.Empty would make int.Parse throw FormatException.
                    return string.Empty;
                }

                return (string)val;
            }
            set { this["Rise"] = value; }
        }
        /// <summary>
        /// Gets or sets the CompanyName
        /// </summary>
        [PersistentProperty("CompanyName", DbType.String, Nullable = true, IsIndex = false)]
        public virtual string CompanyName
        {
            get
            {
                object val = this["CompanyName"];

                if (val == null)
                {
                    // Falls back to string.Empty, never null, so the name can be concatenated or
                    // measured without a null check.
                    return string.Empty;
                }

                return (string)val;
            }
            set { this["CompanyName"] = value; }
        }
        /// <summary>
        /// Gets or sets the EmergencyONText
        /// </summary>
        [PersistentProperty("EmergencyONText", DbType.String, Nullable = true, IsIndex = false)]
        public virtual string EmergencyONText
        {
            get
            {
                object val = this["EmergencyONText"];

                if (val == null)
                {
                    // The ON and OFF texts are stored under separate keys and neither getter falls
                    // back to the other.
                    return string.Empty;
                }

                return (string)val;
            }
            set { this["EmergencyONText"] = value; }
        }
        /// <summary>
        /// Gets or sets the EmergencyOFFText
        /// </summary>
        [PersistentProperty("EmergencyOFFText", DbType.String, Nullable = true, IsIndex = false)]
        public virtual string EmergencyOFFText
        {
            get
            {
                object val = this["EmergencyOFFText"];

                if (val == null)
                {
                    return string.Empty;
                }

                return (string)val;
            }
            set { this["EmergencyOFFText"] = value; }
        }

        /// <summary>
        /// Gets or sets the EmergencyReCallStatus
        /// </summary>
        [PersistentProperty("EmergencyReCallStatus", DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = EmergencyReCallStateEnum.Unknown)]
        public virtual EmergencyReCallStateEnum EmergencyReCallStatus
        {
            get
            {
                object val = this["EmergencyReCallStatus"];

                if (val == null)
                {
                    // A null read maps to EmergencyReCallStateEnum.Unknown.
                    return EmergencyReCallStateEnum.Unknown;
                }

                return (EmergencyReCallStateEnum)val;
            }
            set { this["EmergencyReCallStatus"] = value; }
        }

        /// <summary>
        /// Gets or sets whether Future Activation Cards are being used or not
        /// </summary>
        [PersistentProperty("UseFutureActivationCards", DbType.Boolean, IsIndex = false, DefaultValue = false)]
        public virtual bool UseFutureActivationCards
        {
            get
            {
                object val = this["UseFutureActivationCards"];

                if (val == null)
                {
                    // An unset flag reads as false, the same as one explicitly switched off.
                    return false;
                }

                return (bool)val;
            }
            set { this["UseFutureActivationCards"] = value; }
        }

        /// <summary>
        /// Gets or sets the GUID
        /// </summary>
        [PersistentProperty("GUID", DbType.Guid, IsIndex = false, AutoGenerated = true)]
        public override Guid GUID
        {
            get
            {
                object val = this["GUID"];

                if (val == null)
                {
                    // Guid.Empty is returned while no GUID is stored in this object, so an empty
                    // GUID cannot be told apart from an unset one.
                    return Guid.Empty;
                }

                return (Guid) val;
            }
            set { this["GUID"] = value; }
        }

        /// <summary>
        /// Gets or sets the Device Name
        /// </summary>
        public override string Name
        {
            get
            {
                object val = this["Name"];

                if (val == null)
                {
                    // This override carries no PersistentProperty attribute here but shares the
                    // indexer with the persisted properties; an unset name reads as string.Empty.
                    return string.Empty;
                }

                return (string) val;
            }
            set { this["Name"] = value; }
        }

        /// <summary>
        /// Implement the abstract method Description
        /// </summary>
        public override string Description
        {
            get
            {
                object val = this["Description"];

                if (val == null)
                {
                    // Returns string.Empty, never null, for an unset description.
                    return string.Empty;
                }

                return (string) val;
            }
            set { this["Description"] = value; }
        }

        /// <summary>
        /// The column is nullable but the property is a plain bool, so a stored null and an
        /// explicit false both read as false.
        /// </summary>
        [PersistentProperty("MaintenanceMode", DbType.Boolean, Nullable = true, IsIndex = false, DefaultValue = false)]
        public virtual bool MaintenanceMode
        {
            get
            {
                object val = this["MaintenanceMode"];
                if (val == null)
                {
                    return false;
                }

                return (bool)val;
            }
            set { this["MaintenanceMode"] = value; }
        }

        /// <summary>
        /// Unset reads as Int32.MinValue, a negative number, so check the result before using it as
        /// a delay or a count.
        /// </summary>
        [PersistentProperty("PacketDelay", DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = 2)]
        public virtual int PacketDelay
        {
            get
            {
                object val = this["PacketDelay"];

                if (val == null)
                {
                    return Int32.MinValue;
                }

                return (int)val;
            }
            // The value is stored as given with no range check, so a negative delay reads back
            // unchanged.
            set { this["PacketDelay"] = value; }
        }

        #endregion

    }
    #endregion JalvaroElevator
}
