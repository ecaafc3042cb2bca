/*
 * Models one ITV2 intrusion panel as a persistent object whose values live in the inherited
 * string-keyed property store, reached through base[...] with the key named in each
 * PersistentProperty attribute. Overrides of inherited properties pass straight through to the
 * base implementation, except the access and installer codes, which are encrypted on the way in
 * and decrypted on the way out so the base property holds the encrypted form. The panel-specific
 * properties unbox the stored object and substitute a fixed default whenever the slot holds null.
 * GetAllSupportedAlarms builds a localized alarm list from an enum and a shared resource manager,
 * and ObjectAuditInfo may rewrite the changed-property arguments before handing audit data to the
 * base class.
 */
namespace BRAVEBEX.Intrusion.Common.ITV2Objects
{
    #region Using statements

    using System;
    using System.Data;
    using System.Collections.Generic;
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Resources;
    using System.Reflection;
    using System.Runtime.Serialization;

    using LanneDex.CrossFire.Common.Core;
    using LanneDex.CrossFire.Common.DataServiceLayer;
    using LanneDex.CrossFire.Common.LogMessageFormats;

    using LanneDex.NextGen.Common.SecurityObjects;

    using BRAVEBEX.Enterprise.Common.IntrusionObjects;
    using BRAVEBEX.Enterprise.Common.AlarmFWInterface;

    #endregion

    /// <summary>
    /// Intrusion panel object for the ITV2 panel
    /// </summary>
    [Guid("2130D481-1616-4BB3-A6ED-0353EC1AA86A")]
    [PersistentClass("ITV2Panel", false)]
    [DataContract(Namespace = "BRAVEBEX.Intrusion.Common.ITV2Objects")]
    public class Itv2IntrusionPanel : IntrusionPanel
    {
        /// <summary>
        /// Resource manager for the localized alarm descriptions
        /// </summary>
        private static readonly ResourceManager Rm = new ResourceManager("BRAVEBEX.Intrusion.Common.ITV2Objects.Properties.Resources", Assembly.GetExecutingAssembly());

        #region Required methods

        /// <summary>
        /// Gets/sets the AccessCode on an IntrusionPanel object
        /// </summary>
        public override string AccessCode
        {
            // Reading decrypts whatever the base property holds, so callers see the plain code
            // while the base keeps the form the setter wrote; both directions use the same engine
            // and the same true flag, and changing one side without the other breaks the round
            // trip.
            get
            {
                return EncryptDecryptEngine.Decrypt(base.AccessCode, true);
            }
            set
            {
                // Encrypts before storing, so anything that reads base.AccessCode directly gets
                // the encrypted text rather than the value passed in here.
                base.AccessCode = EncryptDecryptEngine.Encrypt(value, true);
            }
        }

        /// <summary>
        /// Gets/sets the AlarmPort on an IntrusionPanel object
        /// </summary>
        public override int AlarmPort
        {
            // Pure pass-through, with no validation or conversion added, so any int the base
            // accepts is stored as given.
            get
            {
                return base.AlarmPort;
            }
            set
            {
                base.AlarmPort = value;
            }
        }

        /// <summary>
        /// Property indicating the online status of the panel
        /// </summary>
        [PersistentProperty("OnlineStatus", System.Data.DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = 0)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.NoAuditUpdate | NoAuditDetailAttributeOptions.NoAuditCreate)]
        public virtual OnlineStatusEnum OnlineStatus
        {
            // A null slot reads as Unknown instead of reaching the unboxing cast below, which
            // would throw a NullReferenceException on null.
            get
            {
                object onlineStatus = base["OnlineStatus"];

                if (onlineStatus == null)
                {
                    return OnlineStatusEnum.Unknown;
                }

                // The unbox succeeds when the stored object is an OnlineStatusEnum or a box of the
                // enum's underlying type, so a value read back as Int32 works when that type is
                // int; any other boxed type, such as a long, throws InvalidCastException.
                return (OnlineStatusEnum)onlineStatus;
            }

            set
            {
                // Stores the enum boxed as itself rather than cast to int, unlike ProtocolType and
                // ImportStatus; the getter's unbox accepts either form.
                base["OnlineStatus"] = value;
            }
        }

        /// <summary>
        /// Gets/sets the ConnectionType on an IntrusionPanel object
        /// </summary>
        public override int ConnectionType
        {
            get
            {
                return base.ConnectionType;
            }

            set
            {
                base.ConnectionType = value;
            }
        }

        /// <summary>
        /// Gets/sets the ITV2 connection type on an IntrusionPanel object
        /// </summary>
        public virtual ConnectionTypeEnum Itv2ConnectionType
        {
            // Reads the indexer slot keyed "ConnectionType" directly rather than going through the
            // int ConnectionType override above, and a null slot reads as TCP.
            get
            {
                object connType = base["ConnectionType"];

                if (connType == null)
                {
                    return ConnectionTypeEnum.TCP;
                }

                return (ConnectionTypeEnum)connType;
            }

            set
            {
                // Writes the enum boxed under that same key, so a later read here unboxes it back;
                // a boxed int stored under the key also unboxes, provided it matches the enum's
                // underlying type.
                base["ConnectionType"] = value;
            }
        }

        /// <summary>
        /// Gets/sets the Description of an IntrusionPanel object
        /// </summary>
        public override string Description
        {
            get
            {
                return base.Description;
            }

            set
            {
                base.Description = value;
            }
        }

        /// <summary>
        /// Gets/sets the Enabled value on an IntrusionPanel object
        /// </summary>
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }

            set
            {
                base.Enabled = value;
            }
        }

        /// <summary>
        /// Gets/sets the FolderID of an IntrusionPanel object
        /// </summary>
        public override int FolderID
        {
            get
            {
                return base.FolderID;
            }

            set
            {
                base.FolderID = value;
            }
        }

        /// <summary>
        /// Gets/sets the GUID of an IntrusionPanel object
        /// </summary>
        public override Guid GUID
        {
            get
            {
                return base.GUID;
            }

            set
            {
                base.GUID = value;
            }
        }

        /// <summary>
        /// Gets/sets the LastSynchronizedTime of an IntrusionPanel object
        /// </summary>
        public override DateTime LastSynchronizeTime
        {
            get
            {
                return base.LastSynchronizeTime;
            }

            set
            {
                base.LastSynchronizeTime = value;
            }
        }

        /// <summary>
        /// Gets/sets the InstallerCode on an IntrusionPanel object
        /// </summary>
        public override string InstallerCode
        {
            // Same encrypt-on-set, decrypt-on-get round trip as AccessCode, so base.InstallerCode
            // holds the encrypted text and this getter returns the plain code.
            get
            {
                return EncryptDecryptEngine.Decrypt(base.InstallerCode, true);
            }
            set
            {
                base.InstallerCode = EncryptDecryptEngine.Encrypt(value, true);
            }
        }

        /// <summary>
        /// Gets/sets the HostIPAddress on an IntrusionPanel object
        /// </summary>
        public override string HostIPAddress
        {
            get
            {
                return base.HostIPAddress;
            }

            set
            {
                base.HostIPAddress = value;
            }
        }

        /// <summary>
        /// Gets/sets the MarkForDeletion of an IntrusionPanel object
        /// </summary>
        public override bool MarkForDeletion
        {
            get
            {
                return base.MarkForDeletion;
            }
            set
            {
                base.MarkForDeletion = value;
            }
        }
                
        /// <summary>
        /// Gets/sets the MaxZones on an IntrusionPanel object
        /// </summary>
        [PersistentProperty("MaxZones", System.Data.DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = 0)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.NoAuditActions)]
        public virtual int MaxZones
        {
            // A null slot reads as 0, the same value the attribute declares as DefaultValue, so a
            // panel with no stored limit reports zero zones.
            get
            {
                object maxZones = base["MaxZones"];
                if (maxZones == null)
                {
                    return 0;
                }
                // (int) here is an unboxing cast, not a conversion: it succeeds only for a boxed
                // Int32, so a stored short or long would throw InvalidCastException.
                return (int)maxZones;
            }
            set
            {
                // Any int is stored as given, negatives included; nothing here relates it to the
                // other Max limits.
                base["MaxZones"] = value;
            }
        }

        /// <summary>
        /// Gets/sets the MaxPartitions on an IntrusionPanel object
        /// </summary>
        [PersistentProperty("MaxPartitions", System.Data.DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = 0)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.NoAuditActions)]
        public virtual int MaxPartitions
        {
            // Same null-to-0 and strict Int32 unbox pattern as MaxZones; MaxUsers, MaxFob,
            // MaxProxTag and MaxOutput below follow it too, differing only in their key.
            get
            {
                object maxPartitions = base["MaxPartitions"];
                if (maxPartitions == null)
                {
                    return 0;
                }
                return (int)maxPartitions;
            }

            set
            {
                base["MaxPartitions"] = value;
            }
        }

        /// <summary>
        /// Gets/sets the MaxUsers on an IntrusionPanel object
        /// </summary>
        [PersistentProperty("MaxUsers", System.Data.DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = 0)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.NoAuditActions)]
        public virtual int MaxUsers
        {
            get
            {
                object maxUsers = base["MaxUsers"];
                if (maxUsers == null)
                {
                    return 0;
                }
                return (int)maxUsers;
            }

            set
            {
                base["MaxUsers"] = value;
            }
        }

        /// <summary>
        /// Gets/sets the MaxFob on an IntrusionPanel object
        /// </summary>
        [PersistentProperty("MaxFob", System.Data.DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = 0)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.NoAuditActions)]
        public virtual int MaxFob
        {
            get
            {
                object maxFob = base["MaxFob"];
                if (maxFob == null)
                {
                    return 0;
                }
                return (int)maxFob;
            }

            set
            {
                base["MaxFob"] = value;
            }
        }

        /// <summary>
        /// Gets/sets the MaxProxTag on an IntrusionPanel object
        /// </summary>
        [PersistentProperty("MaxProxTag", System.Data.DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = 0)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.NoAuditActions)]
        public virtual int MaxProxTag
        {
            get
            {
                object maxProxTag = base["MaxProxTag"];
                if (maxProxTag == null)
                {
                    return 0;
                }
                return (int)maxProxTag;
            }

            set
            {
                base["MaxProxTag"] = value;
            }
        }

        /// <summary>
        /// Gets/sets the MaxOutput on an IntrusionPanel object
        /// </summary>
        [PersistentProperty("MaxOutput", System.Data.DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = 0)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.NoAuditActions)]
        public virtual int MaxOutput
        {
            get
            {
                object maxOutput = base["MaxOutput"];
                if (maxOutput == null)
                {
                    return 0;
                }
                return (int)maxOutput;
            }

            set
            {
                base["MaxOutput"] = value;
            }
        }

        /// <summary>
        /// Gets/sets the name of an IntrusionPanel object
        /// </summary>
        public override string Name
        {
            get
            {
                return base.Name;
            }

            set
            {
                base.Name = value;
            }
        }

        /// <summary>
        /// Gets objectID of an IntrusionPanel object
        /// </summary>
        public override int ObjectID
        {
            // Only a getter is overridden, so ObjectID stays read-only through this type.
            get
            {
                return base.ObjectID;
            }
        }

        /// <summary>
        /// Gets/sets the PanelAccountNumber on an IntrusionPanel object.
        /// This is a six-digit number entered in hex
        /// </summary>
        public override string PanelAccountNumber
        {
            // Passed through unchecked: nothing here enforces the six-digit hex form named above,
            // and whatever string is set is what the base receives.
            get
            {
                return base.PanelAccountNumber;
            }

            set
            {
                base.PanelAccountNumber = value;
            }
        }

        /// <summary>
        /// Gets/sets the PartitionID of an IntrusionPanel object
        /// </summary>
        public override int PartitionID
        {
            get
            {
                return base.PartitionID;
            }

            set
            {
                base.PartitionID = value;
            }
        }

        /// <summary>
        /// Gets/sets the protocol type on an IntrusionPanel object
        /// </summary>
        [PersistentProperty("ProtocolType", System.Data.DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual ProtocolTypeEnum ProtocolType
        {
            // This attribute declares no DefaultValue; a null slot reads as Neo through the check
            // below.
            get
            {
                object protocolType = base["ProtocolType"];
                if (protocolType == null)
                {
                    return ProtocolTypeEnum.Neo;
                }

                return (ProtocolTypeEnum)protocolType;
            }

            set
            {
                // Stored as a plain int, matching DbType.Int32; the getter's unbox turns that
                // boxed int back into the enum when the enum's underlying type is int.
                base["ProtocolType"] = (int)value;
            }
        }

        /// <summary>
        /// Gets/sets the ProtocolVersion of an IntrusionPanel object
        /// </summary>
        public override string ProtocolVersion
        {
            get
            {
                return base.ProtocolVersion;
            }
            set
            {
                base.ProtocolVersion = value;
            }
        }

        /// <summary>
        /// Gets/sets the SynchronizationStatus of an IntrusionPanel object
        /// </summary>
        public override PanelSynchronizeStatus SynchronizationStatus
        {
            get
            {
                return base.SynchronizationStatus;
            }

            set
            {
                base.SynchronizationStatus = value;
            }
        }

        /// <summary>
        /// Identifies this object as an intrusion panel template
        /// (EDIT mode only)
        /// </summary>
        public override bool Template
        {
            get
            {
                return base.Template;
            }

            set
            {
                base.Template = value;
            }
        }

        /// <summary>
        /// Gets/sets properties of an ITV2InstrusionPanel object
        /// </summary>
        public override object this[string propertyName]
        {
            // The typed properties in this class call base[...] directly, which is a non-virtual
            // call, so they bypass this override; only callers indexing a panel instance come
            // through here, and it adds nothing before reaching the base.
            get
            {
                return base[propertyName];
            }

            set
            {
                base[propertyName] = value;
            }
        }

        #endregion
        
        /// <summary>
        /// Gets/sets the communciation trouble state
        /// </summary>
        [PersistentProperty("CommunicationTrouble", System.Data.DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = 0)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.NoAuditUpdate | NoAuditDetailAttributeOptions.NoAuditCreate)]
        public virtual TroubleTypesEnum CommunicationTrouble
        {
            // A null slot reads as TroubleTypesEnum.Unknown; SensorTrouble,
            // SystemPeripheralTrouble and SystemTrouble below use the same pattern and differ only
            // in their key.
            get
            {
                object commTrouble = base["CommunicationTrouble"];

                if (commTrouble == null)
                {
                    return TroubleTypesEnum.Unknown;
                }

                return (TroubleTypesEnum)(commTrouble);
            }

            set
            {
                // Stored boxed as the enum, as OnlineStatus does, so the getter's unbox matches
                // the stored type exactly.
                base["CommunicationTrouble"] = value;
            }
        }

        /// <summary>
        /// Gets/sets the sensor trouble state
        /// </summary>
        [PersistentProperty("SensorTrouble", System.Data.DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = 0)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.NoAuditUpdate | NoAuditDetailAttributeOptions.NoAuditCreate)]
        public virtual TroubleTypesEnum SensorTrouble
        {
            get
            {
                object sensorTrouble = base["SensorTrouble"];

                if (sensorTrouble == null)
                {
                    return TroubleTypesEnum.Unknown;
                }

                return (TroubleTypesEnum)(sensorTrouble);
            }

            set
            {
                base["SensorTrouble"] = value;
            }
        }

        /// <summary>
        /// Gets/sets the system peripheral trouble state
        /// </summary>
        [PersistentProperty("SystemPeripheralTrouble", System.Data.DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = 0)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.NoAuditUpdate | NoAuditDetailAttributeOptions.NoAuditCreate)]
        public virtual TroubleTypesEnum SystemPeripheralTrouble
        {
            get
            {
                object systemPeripheralTrouble = base["SystemPeripheralTrouble"];

                if (systemPeripheralTrouble == null)
                {
                    return TroubleTypesEnum.Unknown;
                }

                return (TroubleTypesEnum)(systemPeripheralTrouble);
            }

            set
            {
                base["SystemPeripheralTrouble"] = value;
            }
        }

        /// <summary>
        /// Gets/sets the system trouble state
        /// </summary>
        [PersistentProperty("SystemTrouble", System.Data.DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = 0)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.NoAuditUpdate | NoAuditDetailAttributeOptions.NoAuditCreate)]
        public virtual TroubleTypesEnum SystemTrouble
        {
            get
            {
                object systemTrouble = base["SystemTrouble"];

                if (systemTrouble == null)
                {
                    return TroubleTypesEnum.Unknown;
                }

                return (TroubleTypesEnum)(systemTrouble);
            }

            set
            {
                base["SystemTrouble"] = value;
            }
        }

        /// <summary>
        /// Gets/sets the protection loop trouble state
        /// </summary>
        [PersistentProperty("ProtectionLoopTrouble", System.Data.DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = 0)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.NoAuditUpdate | NoAuditDetailAttributeOptions.NoAuditCreate)]
        public virtual ProtectionLoopTroubleEnum ProtectionLoopTrouble
        {
            get
            {
                // Uses its own enum type instead of TroubleTypesEnum, so its values are not
                // interchangeable with the four trouble properties above even though the storage
                // pattern is the same.
                object protectionLoopTrouble = base["ProtectionLoopTrouble"];

                if (protectionLoopTrouble == null)
                {
                    return ProtectionLoopTroubleEnum.Unknown;
                }

                return (ProtectionLoopTroubleEnum)(protectionLoopTrouble);
            }

            set
            {
                base["ProtectionLoopTrouble"] = value;
            }
        }

        /// <summary>
        /// Gets/sets the Late to Open Control enabled state
        /// </summary>
        [PersistentProperty("LateToOpenControl", System.Data.DbType.Boolean, Nullable = true, IsIndex = false)]
        public virtual bool LateToOpenControl
        {
            // A Boolean slot; null reads as false, so the control counts as off until a value is
            // stored.
            get
            {
                object lateOpenControl = base["LateToOpenControl"];

                if (lateOpenControl == null)
                {
                    return false;
                }

                // The unbox needs a boxed bool; a boxed int such as 0 or 1 in this slot would
                // throw InvalidCastException.
                return (bool)(lateOpenControl);
            }

            set
            {
                base["LateToOpenControl"] = value;
            }
        }

        /// <summary>
        /// Gets/sets the Late to Open Sunday hour
        /// </summary>
        [PersistentProperty("LateToOpenSundayHour", System.Data.DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int LateToOpenSundayHour
        {
            // Each day from Sunday through Saturday has an hour and a minute property in its own
            // slot, and all fourteen read null as 0, so an unset day reads as 0:00 and cannot be
            // told apart from a stored midnight.
            get
            {
                object hour = base["LateToOpenSundayHour"];

                if (hour == null)
                {
                    return 0;
                }

                return (int)(hour);
            }

            set
            {
                // The value is stored as given with no hour or minute range applied here; for
                // 08:30 a caller sets this hour to 8 and the matching minute property to 30
                // separately.
                base["LateToOpenSundayHour"] = value;
            }
        }

        /// <summary>
        /// Gets/sets the Late to Open Sunday minute
        /// </summary>
        [PersistentProperty("LateToOpenSundayMinute", System.Data.DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int LateToOpenSundayMinute
        {
            get
            {
                // Read from its own slot and never combined with the hour in this class, so
                // getting a full time of day takes two reads.
                object minute = base["LateToOpenSundayMinute"];

                if (minute == null)
                {
                    return 0;
                }

                return (int)(minute);
            }

            set
            {
                base["LateToOpenSundayMinute"] = value;
            }
        }

        /// <summary>
        /// Gets/sets the Late to Open Monday hour
        /// </summary>
        [PersistentProperty("LateToOpenMondayHour", System.Data.DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int LateToOpenMondayHour
        {
            get
            {
                object hour = base["LateToOpenMondayHour"];

                if (hour == null)
                {
                    return 0;
                }

                return (int)(hour);
            }

            set
            {
                base["LateToOpenMondayHour"] = value;
            }
        }

        /// <summary>
        /// Gets/sets the Late to Open Monday minute
        /// </summary>
        [PersistentProperty("LateToOpenMondayMinute", System.Data.DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int LateToOpenMondayMinute
        {
            get
            {
                object minute = base["LateToOpenMondayMinute"];

                if (minute == null)
                {
                    return 0;
                }

                return (int)(minute);
            }

            set
            {
                base["LateToOpenMondayMinute"] = value;
            }
        }

        /// <summary>
        /// Gets/sets the Late to Open Tuesday hour
        /// </summary>
        [PersistentProperty("LateToOpenTuesdayHour", System.Data.DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int LateToOpenTuesdayHour
        {
            get
            {
                object hour = base["LateToOpenTuesdayHour"];

                if (hour == null)
                {
                    return 0;
                }

                return (int)(hour);
            }

            set
            {
                base["LateToOpenTuesdayHour"] = value;
            }
        }

        /// <summary>
        /// Gets/sets the Late to Open Tuesday minute
        /// </summary>
        [PersistentProperty("LateToOpenTuesdayMinute", System.Data.DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int LateToOpenTuesdayMinute
        {
            get
            {
                object minute = base["LateToOpenTuesdayMinute"];

                if (minute == null)
                {
                    return 0;
                }

                return (int)(minute);
            }

            set
            {
                base["LateToOpenTuesdayMinute"] = value;
            }
        }

        /// <summary>
        /// Gets/sets the Late to Open Wednesday hour
        /// </summary>
        [PersistentProperty("LateToOpenWednesdayHour", System.Data.DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int LateToOpenWednesdayHour
        {
            get
            {
                object hour = base["LateToOpenWednesdayHour"];

                if (hour == null)
                {
                    return 0;
                }

                return (int)(hour);
            }

            set
            {
                base["LateToOpenWednesdayHour"] = value;
            }
        }

        /// <summary>
        /// Gets/sets the Late to Open Wednesday minute
        /// </summary>
        [PersistentProperty("LateToOpenWednesdayMinute", System.Data.DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int LateToOpenWednesdayMinute
        {
            get
            {
                object minute = base["LateToOpenWednesdayMinute"];

                if (minute == null)
                {
                    return 0;
                }

                return (int)(minute);
            }

            set
            {
                base["LateToOpenWednesdayMinute"] = value;
            }
        }

        /// <summary>
        /// Gets/sets the Late to Open Thursday hour
        /// </summary>
        [PersistentProperty("LateToOpenThursdayHour", System.Data.DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int LateToOpenThursdayHour
        {
            get
            {
                object hour = base["LateToOpenThursdayHour"];

                if (hour == null)
                {
                    return 0;
                }

                return (int)(hour);
            }

            set
            {
                base["LateToOpenThursdayHour"] = value;
            }
        }

        /// <summary>
        /// Gets/sets the Late to Open Thursday minute
        /// </summary>
        [PersistentProperty("LateToOpenThursdayMinute", System.Data.DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int LateToOpenThursdayMinute
        {
            get
            {
                object minute = base["LateToOpenThursdayMinute"];

                if (minute == null)
                {
                    return 0;
                }

                return (int)(minute);
            }

            set
            {
                base["LateToOpenThursdayMinute"] = value;
            }
        }

        /// <summary>
        /// Gets/sets the Late to Open Friday hour
        /// </summary>
        [PersistentProperty("LateToOpenFridayHour", System.Data.DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int LateToOpenFridayHour
        {
            get
            {
                object hour = base["LateToOpenFridayHour"];

                if (hour == null)
                {
                    return 0;
                }

                return (int)(hour);
            }

            set
            {
                base["LateToOpenFridayHour"] = value;
            }
        }

        /// <summary>
        /// Gets/sets the Late to Open Fridayy minute
        /// </summary>
        [PersistentProperty("LateToOpenFridayMinute", System.Data.DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int LateToOpenFridayMinute
        {
            get
            {
                object minute = base["LateToOpenFridayMinute"];

                if (minute == null)
                {
                    return 0;
                }

                return (int)(minute);
            }

            set
            {
                base["LateToOpenFridayMinute"] = value;
            }
        }

        /// <summary>
        /// Gets/sets the Late to Open Saturday hour
        /// </summary>
        [PersistentProperty("LateToOpenSaturdayHour", System.Data.DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int LateToOpenSaturdayHour
        {
            get
            {
                object hour = base["LateToOpenSaturdayHour"];

                if (hour == null)
                {
                    return 0;
                }

                return (int)(hour);
            }

            set
            {
                base["LateToOpenSaturdayHour"] = value;
            }
        }

        /// <summary>
        /// Gets/sets the Late to Open Saturday minute
        /// </summary>
        [PersistentProperty("LateToOpenSaturdayMinute", System.Data.DbType.Int32, Nullable = true, IsIndex = false)]
        public virtual int LateToOpenSaturdayMinute
        {
            get
            {
                object minute = base["LateToOpenSaturdayMinute"];

                if (minute == null)
                {
                    return 0;
                }

                return (int)(minute);
            }

            set
            {
                base["LateToOpenSaturdayMinute"] = value;
            }
        }

        /// <summary>
        /// Gets/sets the import status state
        /// </summary>
        [PersistentProperty("ImportStatus", System.Data.DbType.Int32, Nullable = true, IsIndex = false, DefaultValue = 0)]
        public virtual ImportStatusEnum ImportStatus
        {
            // A null slot reads as ImportStatusEnum.Unknown.
            get
            {
                object status = base["ImportStatus"];

                if (status == null)
                {
                    return ImportStatusEnum.Unknown;
                }

                return (ImportStatusEnum)(status);
            }

            set
            {
                // Stored as an int, as ProtocolType is, so the slot holds a boxed Int32 that the
                // getter unboxes back to the enum.
                base["ImportStatus"] = (int)value;
            }
        }

        /// <summary>
        /// Gets/sets the encryption enabled flag
        /// </summary>
        [PersistentProperty("EncryptionEnabled", System.Data.DbType.Boolean, Nullable = false, IsIndex = false, DefaultValue = false)]
        [NoAuditDetail(NoAuditDetailAttributeOptions.NoAuditActions)]
        public virtual bool EncryptionEnabled
        {
            // The attribute declares the column non-nullable with DefaultValue false, and the
            // getter still guards null, so an unset slot reads false rather than throwing on the
            // bool unbox.
            get
            {
                object encEnabled = base["EncryptionEnabled"];

                if (encEnabled == null)
                {
                    return false;
                }

                return (bool)encEnabled;
            }

            set
            {
                base["EncryptionEnabled"] = value;
            }
        }

        /// <summary>
        /// A Local encryption key
        /// </summary>
        [PersistentProperty("LocalEncryptionKey", System.Data.DbType.String, Size = 100, Nullable = true, IsIndex = false)]
        public virtual string LocalEncryptionKey
        {
            // Unlike the access and installer codes, the keys are stored and returned as given
            // with no EncryptDecryptEngine call; a null slot reads as an empty string.
            get
            {
                object key = base["LocalEncryptionKey"];

                if (key == null)
                {
                    return "";
                }

                // A direct (string) cast, so a non-string object in the slot throws
                // InvalidCastException, whereas the version properties below use ToString instead.
                return (string)key;
            }

            set
            {
                // The setter accepts any length and null; after a null write the getter returns an
                // empty string again.
                base["LocalEncryptionKey"] = value;
            }
        }

        /// <summary>
        /// A Remote encryption key
        /// </summary>
        [PersistentProperty("RemoteEncryptionKey", System.Data.DbType.String, Size = 100, Nullable = true, IsIndex = false)]
        public virtual string RemoteEncryptionKey
        {
            get
            {
                object key = base["RemoteEncryptionKey"];

                if (key == null)
                {
                    return "";
                }

                return (string)key;
            }

            set
            {
                base["RemoteEncryptionKey"] = value;
            }
        }

        /// <summary>
        /// Image file version
        /// </summary>
        [PersistentProperty("ImageFileVersion", System.Data.DbType.String, Size = 100, Nullable = true, IsIndex = false)]
        public virtual string ImageFileVersion
        {
            // A null slot reads as string.Empty; otherwise ToString turns whatever object the slot
            // holds into text instead of throwing. BootVersion, Type, CommunicatorImageInfo,
            // CommunicatorType and MarketID follow the same pattern.
            get
            {
                object version = base["ImageFileVersion"];

                if (version == null)
                {
                    return string.Empty;
                }

                return version.ToString();
            }

            set
            {
                base["ImageFileVersion"] = value;
            }
        }

        /// <summary>
        /// Boot version
        /// </summary>
        [PersistentProperty("BootVersion", System.Data.DbType.String, Size = 100, Nullable = true, IsIndex = false)]
        public virtual string BootVersion
        {
            get
            {
                object version = base["BootVersion"];

                if (version == null)
                {
                    return string.Empty;
                }

                return version.ToString();
            }

            set
            {
                base["BootVersion"] = value;
            }
        }

        /// <summary>
        /// Type
        /// </summary>
        [PersistentProperty("Type", System.Data.DbType.String, Size = 100, Nullable = true, IsIndex = false)]
        public virtual string Type
        {
            get
            {
                object type = base["Type"];

                if (type == null)
                {
                    return string.Empty;
                }

                return type.ToString();
            }

            set
            {
                base["Type"] = value;
            }
        }

        /// <summary>
        /// Communicator image information
        /// </summary>
        [PersistentProperty("CommunicatorImageInfo", System.Data.DbType.String, Size = 100, Nullable = true, IsIndex = false)]
        public virtual string CommunicatorImageInfo
        {
            get
            {
                object imageInfo = base["CommunicatorImageInfo"];

                if (imageInfo == null)
                {
                    return string.Empty;
                }

                return imageInfo.ToString();
            }

            set
            {
                base["CommunicatorImageInfo"] = value;
            }
        }

        /// <summary>
        /// Communicator type
        /// </summary>
        [PersistentProperty("CommunicatorType", System.Data.DbType.String, Size = 100, Nullable = true, IsIndex = false)]
        public virtual string CommunicatorType
        {
            get
            {
                object communicatorType = base["CommunicatorType"];

                if (communicatorType == null)
                {
                    return string.Empty;
                }

                return communicatorType.ToString();
            }

            set
            {
                base["CommunicatorType"] = value;
            }
        }

        /// <summary>
        /// Market id
        /// </summary>
        [PersistentProperty("MarketID", System.Data.DbType.String, Size = 100, Nullable = true, IsIndex = false)]
        public virtual string MarketID
        {
            get
            {
                object id = base["MarketID"];

                if (id == null)
                {
                    return string.Empty;
                }

                return id.ToString();
            }

            set
            {
                base["MarketID"] = value;
            }
        }

        /// <summary>
        /// Event configuration
        /// </summary>
        [PersistentProperty("EventConfiguration", System.Data.DbType.Binary, Size = 6, Nullable = true, IsIndex = false)]
        public virtual byte[] EventConfiguration
        {
            // A null slot reads as a new zero-length array, so callers can check Length without a
            // null test; a fresh empty array is created on every such read.
            get
            {
                object eventConfiguration = base["EventConfiguration"];

                if (eventConfiguration == null)
                {
                    return new byte[0];
                }

                // The cast requires a byte[] in the slot; any other stored type throws
                // InvalidCastException.
                return (byte[])eventConfiguration;
            }

            set
            {
                // The attribute gives Size = 6, but the setter passes through any array length, or
                // null, unchanged.
                base["EventConfiguration"] = value;
            }
        }

        /// <summary>
        /// Enable panel event buffering
        /// </summary>
        [PersistentProperty("EnablePanelEventBuffer", System.Data.DbType.Boolean, Nullable = true, IsIndex = false, DefaultValue = true)]
        public virtual bool EnablePanelEventBuffer
        {
            // An unset slot reads as false here, so buffering counts as disabled until a value is
            // stored.
            get
            {
                object enalbleEvents = base["EnablePanelEventBuffer"];
                if (enalbleEvents == null)
                {
                    return false;
                }
                return (bool)enalbleEvents;
            }
            set
            {
                base["EnablePanelEventBuffer"] = value;
            }
        }

        /// <summary>
        /// Gets/sets the MacAddress of an ITV2IntrusionPanel object
        /// </summary>
        public override string MACAddress
        {
            get
            {
                return base.MACAddress;
            }
            set
            {
                base.MACAddress = value;
            }
        }

        #region Protected Override Methods

        /// <summary>
        /// Protected override of the delete operation
        /// </summary>
        protected override void Delete()
        {
            // Adds no ITV2-specific step, so deleting a panel behaves exactly as in the base
            // class.
            base.Delete();
        }

        /// <summary>
        /// Provides a list of supported alarms by the IntruderFW component
        /// </summary>
        /// <returns>
        /// alarm data
        /// </returns>
        public IEnumerable<SupportedAlarm> GetAllSupportedAlarms()
        {
            // The list is rebuilt on each call, with one entry per name returned by
            // Enum.GetValues, in that method's order, which is sorted by the members' binary
            // values.
            List<SupportedAlarm> alarms = new List<SupportedAlarm>();

            foreach (SupportedAlarms type in Enum.GetValues(typeof(SupportedAlarms)))
            {
                // The description key is the enum member name, looked up in the shared static Rm
                // resources for the current UI culture; a missing entry gives a null Description,
                // not an exception. Convert.ToInt16 throws OverflowException for a member outside
                // -32768 to 32767, and when two names share a value, GetName returns the same name
                // for both entries.
                alarms.Add(new SupportedAlarm
                {
                    Description = Rm.GetString(Enum.GetName(typeof(SupportedAlarms), type)),
                    Value = Convert.ToInt16(type),
                });
            }

            // Returned as a fully built List behind IEnumerable, so all descriptions have already
            // been looked up before the caller starts enumerating.
            return alarms;
        }

        /// <summary>
        /// Provides logging abilties for the Itv2 panel object.
        /// </summary>
        /// <param name="messageType">
        /// Specifies the type of message being audited.  This must be one of 
        /// the PredefinedMessageTypes.  
        /// </param>
        /// <param name="args">
        /// Specifies the detailed information to be audited as a list of PropertyChangedEventArgs
        /// </param>
        /// <param name="noAuditDetailList">
        /// List of propeties that have been designated as non detail audited.
        /// The key is the property name.
        /// </param>
        /// <param name="auditProperties">
        /// Collection of persistent properties that are audited in order to convert
        /// Id(s) to name(s).
        /// </param>
        /// <param name="enableFieldAudit">
        /// Flag indicating that field auditing is enabled (true) or disabled (false).
        /// </param>
        /// <param name="enableNoDetailAudit">
        /// A Boolean value indicating if auditing of object changes that did not include 
        /// field auditing is enabled (true) or disabled (false).
        /// </param>
        /// <param name="reserved">
        /// Value reserved for future use.
        /// </param>
        /// <returns>
        /// The supplied MessageType
        /// and message data packed into an array of strings and objects.
        /// </returns>
        protected override object[] ObjectAuditInfo(string messageType, PropertyChangedEventArgs[] args, Hashtable noAuditDetailList, Hashtable auditProperties, bool enableFieldAudit, bool enableNoDetailAudit, object reserved)
        {
            // Kept in a local so ConvertIdsToNames can replace the array through ref without
            // touching the args parameter; the base call below always receives this local.
            PropertyChangedEventArgs[] changedProperties = args;

            // Name lookup runs only when field auditing is on and the message is ObjectChanged;
            // because && short-circuits, messageType is dereferenced only when enableFieldAudit is
            // true, so a null messageType throws only in that case.
            if (enableFieldAudit && messageType.Equals(PredefinedMessageTypes.ObjectChanged))
            {
                // Both arrays must be non-null before conversion; when either is null, the
                // original args reach the base unchanged.
                if (changedProperties != null && auditProperties != null)
                {
                    // Receives this panel and may swap in a new array through ref, so the base can
                    // see names where the arguments held ids, which the auditProperties parameter
                    // is documented to drive.
                    LookupNameWithID.ConvertIdsToNames(this, ref changedProperties, enableFieldAudit, auditProperties);
                }
            }

            // Every other argument passes through untouched, so the base builds the returned array
            // from the possibly converted properties.
            return base.ObjectAuditInfo(messageType, changedProperties, noAuditDetailList, auditProperties, enableFieldAudit, enableNoDetailAudit, reserved);
        }

        #endregion

    }
}
