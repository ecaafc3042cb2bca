/*
 * ElevatorLite is a lightweight record for an elevator device whose values live in the inherited
 * `_dataObject` store, which is keyed by property name. Nearly every property reads its entry from
 * that store, returns a fixed default when the entry is null, and writes the raw value back. Enum
 * values are stored as int. Some string properties are computed from other members: object names
 * are looked up from stored IDs, and text labels come from resource keys built from communication
 * states. Setters of the ID properties raise change notices for the names derived from them.
 * SetCoreDso binds a data service and then refreshes the inner ActionSourceLite items for this
 * elevator's GUID.
 */
using TORLEVO.Enterprise.Client.Core.Objects;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Collections.Generic;
using System.Globalization;
using BRAVEBEX.Enterprise.Common.VeldadexObjects;
using BRAVEBEX.Enterprise.Objects.BelriBex;
using LanneDex.NextGen.AccessMisc;

namespace BRAVEBEX.Enterprise.Elevator.Veldadex.LiteObjects
{
    /// <summary>
    /// Elevator Object.
    /// </summary>
    [ClientDisplayAttribute(ReadOnly = true,
                            DisplayInDynamicView = true,
                            ShowInMaps = true,
                            AllowAssociations = true,
                            DisplayAsFilterInHealthDashboard = true,
                            EnableHealthMonitoring = true,
                            EnableAlertConfiguration = true)]
    public class ElevatorLite : CoreDeviceLite
    {
        /// <summary>
        /// Internal save; always succeeds.
        /// </summary>
        public override bool InternalSave(ref string errMessage)
        {
            // The save always reports success and leaves errMessage untouched, so callers that
            // check the bool or the message never see a failure from this type.
            return true;
        }

        /// <summary>
        /// Updates DataObjectLite.
        /// </summary>
        /// <param name="dso">Data Service</param>
        public override void SetCoreDso(CoreDSO dso)
        {
            // The base call runs first, so the container refresh below sees whatever state the
            // base assigns from dso.
            base.SetCoreDso(dso);
            // Each entry maps an inner lite type to a filter string. The one entry here holds a
            // single "?" placeholder, and GUID is the only value passed with it, so
            // ActionSourceLite items are matched by their SourceGUID against this elevator.
            Dictionary<Type, string> innerTypesToUpdate = new Dictionary<Type, string>()
            {
                { typeof(ActionSourceLite), "SourceGUID=?" }
            };
            // GUID is read after the base call, so the value used is the one current once the data
            // service is set.
            AccessMisc.UpdateLiteContainer(this, innerTypesToUpdate, GUID);
        }

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public ElevatorLite()
            : base(VeldadexLiteType.ElevatorTypeFullName)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dso">Crossfire Data Service Object.</param>
        public ElevatorLite(CoreDSO dso)
            : base(dso, VeldadexLiteType.ElevatorTypeFullName)
        {
        }

        /// <summary>
        /// Constructor with specifed type.
        /// </summary>
        /// <param name="type">Specified type.</param>
        public ElevatorLite(string type)
            : base(type)
        {
        }

        /// <summary>
        /// Constructor with Crossfire data service and specifed type.
        /// </summary>
        /// <param name="dso">Crossfire Data Service Object.</param>
        /// <param name="type">Specified type.</param>
        public ElevatorLite(CoreDSO dso, string type)
            : base(dso, type)
        {
        }

        /// <summary>
        /// Group ID of the elevator.
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 3)]
        public virtual int GroupID
        {
            get
            {
                // The store returns null when no GroupID entry exists, so that case is handled
                // before the cast.
                object val = _dataObject["GroupID"];

                if (val == null)
                {
                    // An unset group reads as 1, not 0, so a new elevator reports group 1 until a
                    // value is stored.
                    return 1;
                }

                // This is an unboxing cast, so the stored value must be a boxed int; a value of
                // another boxed type, such as a long, throws InvalidCastException.
                return (int)val;
            }

            set
            {
                // The int is boxed into the store under the same key the getter reads, so a round
                // trip returns the same number.
                _dataObject["GroupID"] = value;
            }
        }

        /// <summary>
        /// Server A IP Address
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 4)]
        public virtual string ServerIPAddress
        {
            get
            {
                // The same null-to-default pattern appears in each IP address property: an unset
                // entry reads as an empty string, never null.
                object val = _dataObject["ServerIPAddress"];

                if (val == null)
                {
                    return string.Empty;
                }

                // The stored object must be a string; the cast gives no parsing or validation of
                // the address format.
                return (string)val;
            }

            set
            {
                _dataObject["ServerIPAddress"] = value;
            }
        }

        /// <summary>
        /// Server B IP address
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 5)]
        public virtual string BackupIPAddress
        {
            get
            {
                // The key matches the property name, so renaming the property without renaming the
                // key string keeps existing stored data readable.
                object val = _dataObject["BackupIPAddress"];

                if (val == null)
                {
                    return string.Empty;
                }

                return (string)val;
            }

            set
            {
                _dataObject["BackupIPAddress"] = value;
            }
        }

        /// <summary>
        /// Server C IP address
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 6)]
        public virtual string ServerCELIIPAddress
        {
            get
            {
                // The stored key carries the same text as the property name, and the getter and
                // setter must keep using the same key string.
                object val = _dataObject["ServerCELIIPAddress"];

                if (val == null)
                {
                    return string.Empty;
                }

                return (string)val;
            }

            set
            {
                _dataObject["ServerCELIIPAddress"] = value;
            }
        }
        
        /// <summary>
        /// Server D IP address
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 7)]
        public virtual string ServerDELIIPAddress
        {
            get
            {
                // The pattern is the same as for server C: null gives an empty string, otherwise
                // the stored string is returned as is.
                object val = _dataObject["ServerDELIIPAddress"];

                if (val == null)
                {
                    return string.Empty;
                }

                return (string)val;
            }

            set
            {
                _dataObject["ServerDELIIPAddress"] = value;
            }
        }

        /// <summary>
        /// Server E IP address
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 8)]
        public virtual string ServerEELIIPAddress
        {
            get
            {
                // The last of the five address slots reads its own key and falls back to an empty
                // string when unset.
                object val = _dataObject["ServerEELIIPAddress"];

                if (val == null)
                {
                    return string.Empty;
                }

                return (string)val;
            }

            set
            {
                _dataObject["ServerEELIIPAddress"] = value;
            }
        }

        /// <summary>
        /// Polling time
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 9)]
        public virtual int PollTime
        {
            get
            {
                object val = _dataObject["PollTime"];

                if (val == null)
                {
                    // An unset poll time reads as 6. The getter checks no range, so a stored 0 or
                    // a negative number comes back unchanged.
                    return 6;
                }

                return (int)val;
            }

            set
            {
                _dataObject["PollTime"] = value;
            }
        }

        /// <summary>
        /// ID of global connected landing matrix.
        /// </summary>
        public virtual int GlobalConnectedLandingMatrixID
        {
            get
            {
                object val = _dataObject["GlobalConnectedLandingMatrixID"];

                if (val == null)
                {
                    // Int32.MinValue marks "no matrix assigned". GlobalLandingMatrixName passes it
                    // on unchanged to the name lookup.
                    return Int32.MinValue;
                }

                return (int)val;
            }

            set
            {
                _dataObject["GlobalConnectedLandingMatrixID"] = value;
                // GlobalLandingMatrixName is computed from this ID, so bound views are told to
                // refresh that name after each assignment. The notice fires even when the new
                // value equals the old one.
                NotifyPropertyChanged("GlobalLandingMatrixName");
            }
        }

        /// <summary>
        /// ID of global disconnected landing matrix.
        /// </summary>
        public virtual int GlobalDisconnectedLandingMatrixID
        {
            get
            {
                object val = _dataObject["GlobalDisconnectedLandingMatrixID"];

                if (val == null)
                {
                    // Like the connected matrix, an unset disconnected matrix reads as
                    // Int32.MinValue.
                    return Int32.MinValue;
                }

                return (int)val;
            }

            set
            {
                _dataObject["GlobalDisconnectedLandingMatrixID"] = value;
                // This notifies GlobalDisLandingMatrixName, the computed name that depends on this
                // ID.
                NotifyPropertyChanged("GlobalDisLandingMatrixName");
            }
        }

        /// <summary>
        /// ID of global disconnected mask.
        /// </summary>
        public virtual Definitions.DOPDisconnectLock GlobalDisconnectedMaskID
        {
            get
            {
                object val = _dataObject["GlobalDisconnectedMaskID"];

                if (val == null)
                {
                    // With no stored entry, the mask reads as Open.
                    return Definitions.DOPDisconnectLock.Open;
                }

                // The getter unboxes straight to the enum type, while the setter below stores a
                // plain int.
                return (Definitions.DOPDisconnectLock)val;
            }

            set
            {
                // The enum is stored as its int value, so other readers of the store see a number,
                // not the enum type.
                _dataObject["GlobalDisconnectedMaskID"] = (int)value;
            }
        }

        /// <summary>
        /// Communication status of ECS Elevator.
        /// </summary>
        public virtual CommunicationStateEnum CommunicationStatus
        {
            get
            {
                object val = _dataObject["CommunicationStatus"];

                if (val == null)
                {
                    // An unset primary status reads as Unknown. DisplayServerAStatus then turns
                    // this into the resource key "CommunicationStateEnum_Unknown".
                    return CommunicationStateEnum.Unknown;
                }

                // A direct unboxing cast: unlike the Enum.Parse readers below, it needs the stored
                // object to be a boxed int or the enum itself.
                return (CommunicationStateEnum)val;
            }

            set
            {
                // The status is stored as int, the form that the cast in the getter can unbox.
                _dataObject["CommunicationStatus"] = (int)value;
            }
        }

        /// <summary>
        /// Gets the backup communication status of ECS elevator.
        /// </summary>
        public virtual CommunicationStateEnum BackupCommunicationStatus
        {
            get
            {
                object val = _dataObject["BackupCommunicationStatus"];

                if (val == null)
                {
                    return CommunicationStateEnum.Unknown;
                }

                // The value goes through its string form: a boxed int 2 becomes "2", which
                // Enum.Parse turns into the member with value 2. A stored name string such as
                // "Online" also parses, and text that is neither a name nor a number throws
                // ArgumentException.
                return (CommunicationStateEnum)Enum.Parse(typeof(CommunicationStateEnum), val.ToString());
            }

            set
            {
                // The setter still stores an int, so under normal round trips Enum.Parse receives
                // numeric text.
                _dataObject["BackupCommunicationStatus"] = (int)value;
            }
        }

        /// <summary>
        /// Gets the server C communication status of ECS elevator.
        /// </summary>
        public virtual CommunicationStateEnum ServerCELICommStatus
        {
            get
            {
                object val = _dataObject["ServerCELICommStatus"];

                if (val == null)
                {
                    return CommunicationStateEnum.Unknown;
                }
                // For server C, null gives Unknown. Otherwise the stored value is parsed from its
                // text, so both numeric and named forms are accepted.
                return (CommunicationStateEnum)Enum.Parse(typeof(CommunicationStateEnum), val.ToString());
            }

            set
            {
                _dataObject["ServerCELICommStatus"] = (int)value;
            }
        }

        /// <summary>
        /// Gets the server D communication status of ECS elevator.
        /// </summary>
        public virtual CommunicationStateEnum ServerDELICommStatus
        {
            get
            {
                object val = _dataObject["ServerDELICommStatus"];

                if (val == null)
                {
                    return CommunicationStateEnum.Unknown;
                }
                // The server D status is read the same way, with an Unknown default and a
                // string-based parse.
                return (CommunicationStateEnum)Enum.Parse(typeof(CommunicationStateEnum), val.ToString());
            }

            set
            {
                _dataObject["ServerDELICommStatus"] = (int)value;
            }
        }

        /// <summary>
        /// Gets the server E communication status of ECS elevator.
        /// </summary>
        public virtual CommunicationStateEnum ServerEELICommStatus
        {
            get
            {
                object val = _dataObject["ServerEELICommStatus"];

                if (val == null)
                {
                    return CommunicationStateEnum.Unknown;
                }
                // The server E status also follows the parse-from-text path. It is one of the
                // statuses that HealthStatus below does not read.
                return (CommunicationStateEnum)Enum.Parse(typeof(CommunicationStateEnum), val.ToString());
            }

            set
            {
                _dataObject["ServerEELICommStatus"] = (int)value;
            }
        }

        /// <summary>
        /// Gets the EDA server A communication status.
        /// </summary>
        public virtual CommunicationStateEnum EDAPrimaryCommunicationStatus
        {
            get
            {
                object val = _dataObject["EDAPrimaryCommunicationStatus"];

                if (val == null)
                {
                    // An unset EDA primary status reads as Unknown.
                    return CommunicationStateEnum.Unknown;
                }

                // Like CommunicationStatus, this uses a direct unboxing cast rather than
                // Enum.Parse.
                return (CommunicationStateEnum)val;
            }

            set
            {
                _dataObject["EDAPrimaryCommunicationStatus"] = (int)value;
            }
        }

        /// <summary>
        /// Gets the EDA server B communication status.
        /// </summary>
        public virtual CommunicationStateEnum EDABackupCommunicationStatus
        {
            get
            {
                object val = _dataObject["EDABackupCommunicationStatus"];

                if (val == null)
                {
                    return CommunicationStateEnum.Unknown;
                }

                // A direct cast again; a stored value of a type other than the enum or its
                // underlying int throws here.
                return (CommunicationStateEnum)val;
            }

            set
            {
                _dataObject["EDABackupCommunicationStatus"] = (int)value;
            }
        }

        /// <summary>
        /// Gets the EDA server C communication status.
        /// </summary>
        public virtual CommunicationStateEnum ServerEDACCommStatus
        {
            get
            {
                object val = _dataObject["ServerEDACCommStatus"];

                if (val == null)
                {
                    return CommunicationStateEnum.Unknown;
                }

                // The EDA C, D and E readers parse from text, unlike the EDA primary and backup
                // readers above, which cast.
                return (CommunicationStateEnum)Enum.Parse(typeof(CommunicationStateEnum), val.ToString());
            }

            set
            {
                _dataObject["ServerEDACCommStatus"] = (int)value;
            }
        }

        /// <summary>
        /// Gets the EDA server D communication status.
        /// </summary>
        public virtual CommunicationStateEnum ServerEDADCommStatus
        {
            get
            {
                object val = _dataObject["ServerEDADCommStatus"];

                if (val == null)
                {
                    return CommunicationStateEnum.Unknown;
                }

                // A stored integer with no named member still parses: for example "9" gives an
                // enum holding 9, whose ToString is "9".
                return (CommunicationStateEnum)Enum.Parse(typeof(CommunicationStateEnum), val.ToString());
            }

            set
            {
                _dataObject["ServerEDADCommStatus"] = (int)value;
            }
        }

        /// <summary>
        /// Gets the EDA server E communication status.
        /// </summary>
        public virtual CommunicationStateEnum ServerEDAECommStatus
        {
            get
            {
                object val = _dataObject["ServerEDAECommStatus"];

                if (val == null)
                {
                    return CommunicationStateEnum.Unknown;
                }

                // Null gives Unknown. Otherwise the text form of the stored value is parsed back
                // into the enum.
                return (CommunicationStateEnum)Enum.Parse(typeof(CommunicationStateEnum), val.ToString());
            }

            set
            {
                _dataObject["ServerEDAECommStatus"] = (int)value;
            }
        }

        /// <summary>
        /// ID of exemption group.
        /// </summary>
        public virtual int ExemptionGroup
        {
            get
            {
                object val = _dataObject["ExemptionGroup"];

                if (val == null)
                {
                    // Int32.MinValue means no exemption group. ExemptionGroupName passes it
                    // unchanged to the name lookup.
                    return Int32.MinValue;
                }

                return (int)val;
            }

            set
            {
                _dataObject["ExemptionGroup"] = value;
                // This keeps ExemptionGroupName in step with the ID it is computed from.
                NotifyPropertyChanged("ExemptionGroupName");
            }
        }

        /// <summary>
        /// Number of Floors
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 10)]
        public virtual int NumberOfFloors
        {
            get
            {
                object val = _dataObject["NumberOfFloors"];

                if (val == null)
                {
                    // An unset floor count reads as Int32.MinValue, not 0, so callers that do
                    // arithmetic with it must test for this value first.
                    return Int32.MinValue;
                }

                return (int)val;
            }

            set
            {
                _dataObject["NumberOfFloors"] = value;
            }
        }

        /// <summary>
        /// Gets global landing matrix name.
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 12)]
        public string GlobalLandingMatrixName
        {
            get
            {
                // The name is looked up live on every read, by a fixed full type name and the
                // connected matrix ID, so it always follows the current ID, including the unset
                // value Int32.MinValue.
                return GuiStaticLibrary.GetNameOfObject("BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexEsGlobalLandingMatrix", GlobalConnectedLandingMatrixID);
            }

            // Assignments are ignored. The setter exists alongside the display attribute, but the
            // value always comes from the ID.
            set
            {
            }
        }

        /// <summary>
        /// Gets the disconnects global lading matrix name.
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 13)]
        public string GlobalDisLandingMatrixName
        {
            get
            {
                // This uses the same matrix type as the connected name, but keyed by the
                // disconnected matrix ID.
                return GuiStaticLibrary.GetNameOfObject("BRAVEBEX.Enterprise.Common.VeldadexObjects.VeldadexEsGlobalLandingMatrix", GlobalDisconnectedLandingMatrixID);
            }

            // Writes have no effect; change GlobalDisconnectedMatrixID to change this name.
            set
            {
            }
        }

        /// <summary>
        /// Gets elevator exemption group name.
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 14)]
        public string ExemptionGroupName
        {
            get
            {
                // The exemption group name is looked up under a group type name from a different
                // namespace than the matrix lookups, keyed by ExemptionGroup.
                return GuiStaticLibrary.GetNameOfObject("LanneDex.CrossFire.Common.Objects.Group", ExemptionGroup);
            }

            // Assignments are ignored; the name always comes from ExemptionGroup.
            set
            {
            }
        }
        /// <summary>
        /// Diplay Server A status
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 15)]
        public string DisplayServerAStatus
        {
            get
            {
                // The resource key is "CommunicationStateEnum_" plus the enum's ToString. For
                // example, Online gives "CommunicationStateEnum_Online", and an undefined value
                // such as 9 gives "CommunicationStateEnum_9".
                return ManagedResources.FindResourceString("CommunicationStateEnum_" + CommunicationStatus.ToString());
            }

            // The label is read-only in effect, because values written here are dropped.
            set
            {
            }
        }

        /// <summary>
        /// Diplay Server B status
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 16)]
        public string DisplayServerBStatus
        {
            get
            {
                // The label follows BackupCommunicationStatus, so a stored value that Enum.Parse
                // rejects throws here as well.
                return ManagedResources.FindResourceString("CommunicationStateEnum_" + BackupCommunicationStatus.ToString());
            }

            set
            {
            }
        }

        /// <summary>
        /// Diplay Server C status
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 17)]
        public string DisplayServerCStatus
        {
            get
            {
                // The server C label is built the same way from ServerCELICommStatus.
                return ManagedResources.FindResourceString("CommunicationStateEnum_" + ServerCELICommStatus.ToString());
            }

            set
            {
            }
        }

        /// <summary>
        /// Diplay Server D status
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 18)]
        public string DisplayServerDStatus
        {
            get
            {
                // The server D label uses the same key prefix, followed by the member name of
                // ServerDELICommStatus.
                return ManagedResources.FindResourceString("CommunicationStateEnum_" + ServerDELICommStatus.ToString());
            }

            set
            {
            }
        }

        /// <summary>
        /// Diplay Server E status
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 19)]
        public string DisplayServerEStatus
        {
            get
            {
                // The server E label comes from ServerEELICommStatus, with the same
                // null-to-Unknown path behind it.
                return ManagedResources.FindResourceString("CommunicationStateEnum_" + ServerEELICommStatus.ToString());
            }

            set
            {
            }
        }

        /// <summary>
        /// Diplay Server A EDA status
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 20)]
        public string DisplayServerAedaStatus
        {
            get
            {
                // The EDA labels reuse the CommunicationStateEnum_ prefix, so they share resource
                // strings with the ELI labels.
                return ManagedResources.FindResourceString("CommunicationStateEnum_" + EDAPrimaryCommunicationStatus.ToString());
            }

            set
            {
            }
        }

        /// <summary>
        /// Diplay Server B EDA status
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 21)]
        public string DisplayServerBedaStatus
        {
            get
            {
                // The EDA server B label comes from EDABackupCommunicationStatus, which reads its
                // value by direct cast.
                return ManagedResources.FindResourceString("CommunicationStateEnum_" + EDABackupCommunicationStatus.ToString());
            }

            set
            {
            }
        }

        /// <summary>
        /// Diplay Server C EDA status
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 22)]
        public string DisplayServerCedaStatus
        {
            get
            {
                // The EDA server C label is built from the parsed ServerEDACCommStatus.
                return ManagedResources.FindResourceString("CommunicationStateEnum_" + ServerEDACCommStatus.ToString());
            }

            set
            {
            }
        }

        /// <summary>
        /// Diplay Server D EDA status
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 23)]
        public string DisplayServerDedaStatus
        {
            get
            {
                // The EDA server D label is built from ServerEDADCommStatus.
                return ManagedResources.FindResourceString("CommunicationStateEnum_" + ServerEDADCommStatus.ToString());
            }

            set
            {
            }
        }

        /// <summary>
        /// Diplay Server E EDA status
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 24)]
        public string DisplayServerEedaStatus
        {
            get
            {
                // The EDA server E label is built from ServerEDAECommStatus, the last of the ten
                // status labels.
                return ManagedResources.FindResourceString("CommunicationStateEnum_" + ServerEDAECommStatus.ToString());
            }

            set
            {
            }
        }

        /// <summary>
        /// Global identifier for the ECS Elevator.
        /// </summary>
        public override Guid GUID
        {
            get
            {
                // GUID passes straight through to the base, which holds the value. SetCoreDso
                // reads this property, so an override that changed it would change which inner
                // items are matched.
                return (base.GUID);
            }

            set
            {
                base.GUID = value;
            }
        }

        /// <summary>
        /// Name of ECS Elevator.
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true,
                                DisplayInDynamicView = true,
                                DisplayInDefaultDynamicView = true,
                                DefaultDynamicViewDisplayIndex = 1,
                                ColumnSortOrder = ColumnSortOrder.Ascending,
                                ColumnSortOrderIndex = 0)]
        public override string Name
        {
            get
            {
                object obj = _dataObject["Name"];
                // A missing name reads as an empty string. The display attribute sorts views
                // ascending on this column.
                return ((obj == null) ? "" : (string)obj);
            }

            set
            {
                _dataObject["Name"] = value;
            }
        }

        /// <summary>
        /// Description of the ECS Elevator.
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 2)]
        public override string Description
        {
            get
            {
                object obj = _dataObject["Description"];
                // A missing description reads as an empty string rather than null.
                return ((obj == null) ? "" : (string)obj);
            }

            set
            {
                _dataObject["Description"] = value;
            }
        }

        /// <summary>
        /// Defining GM COP allowed or not.
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 25)]
        public bool SendGMToCOP
        {
            get
            {
                // The store key is "SendToCOP", not the property name, so any other reader of the
                // store must use that key.
                object obj = _dataObject["SendToCOP"];
                // An unset flag reads as false; a stored value that is not a bool makes the cast
                // throw.
                return ((obj == null) ? false : (bool)obj);
            }

            set
            {
                _dataObject["SendToCOP"] = value;
            }
        }

        /// <summary>
        /// Defining GM DOP allowed or not.
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 26)]
        public bool SendGMToDOP
        {
            get
            {
                // The value is read under the key "SendToDOP" and defaults to false when absent.
                object obj = _dataObject["SendToDOP"];
                return ((obj == null) ? false : (bool)obj);
            }

            set
            {
                _dataObject["SendToDOP"] = value;
            }
        }

        /// <summary>
        /// Partition ID.
        /// </summary>
        public override int PartitionID
        {
            get
            {
                // PartitionID is stored in the base, not in `_dataObject`; this override only
                // forwards to it.
                return (base.PartitionID);
            }

            set
            {
                base.PartitionID = value;
            }
        }

        /// <summary>
        /// Checks whether a elevator is enabled or not.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                object val = _dataObject["Enabled"];

                if (val == null)
                {
                    // With no stored Enabled entry, the elevator counts as disabled.
                    return false;
                }

                return (bool)val;
            }

            set
            {
                _dataObject["Enabled"] = value;
            }
        }

        /// <summary>
        /// Gets the Health Status. Part of IHealthMonitoring interface.
        /// </summary>
        public override HealthStates HealthStatus
        {
            get
            {
                // Only the primary and backup statuses feed the health state. Each is mapped to a
                // health status, the two results are combined with bitwise OR, and the combined
                // value is turned into a HealthStates bit mask. The C, D, E and EDA statuses do
                // not change the result.
                return HealthMonitoringHelper.GetHealthStateBitMask(HealthMonitoringHelper.GetHealthStatus(CommunicationStatus) |
                    HealthMonitoringHelper.GetHealthStatus(BackupCommunicationStatus));
            }
        }

        /// <summary>
        /// Gets the resource strings for health state. Part of IHealthMonitoring interface.
        /// </summary>
        /// <returns>List of resource strings.</returns>
        public override List<string> GetHealthInfoStrings()
        {
            // The list holds 30 keys: five Eli and five Rcgif communication-state enum types, each
            // with Unknown, Offline and Online. Each key is the type's full name, an underscore,
            // then the member name, such as "<full name>_Online". InvariantCulture keeps the
            // formatting the same in every culture.
            return new List<string>
            {
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(EliPrimaryCommunicationStateEnum).FullName, EliPrimaryCommunicationStateEnum.Unknown),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(EliPrimaryCommunicationStateEnum).FullName, EliPrimaryCommunicationStateEnum.Offline),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(EliPrimaryCommunicationStateEnum).FullName, EliPrimaryCommunicationStateEnum.Online),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(EliBackupCommunicationStateEnum).FullName, EliBackupCommunicationStateEnum.Unknown),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(EliBackupCommunicationStateEnum).FullName, EliBackupCommunicationStateEnum.Offline),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(EliBackupCommunicationStateEnum).FullName, EliBackupCommunicationStateEnum.Online),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(EliServerCCommunicationStateEnum).FullName, EliServerCCommunicationStateEnum.Unknown),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(EliServerCCommunicationStateEnum).FullName, EliServerCCommunicationStateEnum.Offline),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(EliServerCCommunicationStateEnum).FullName, EliServerCCommunicationStateEnum.Online),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(EliServerDCommunicationStateEnum).FullName, EliServerDCommunicationStateEnum.Unknown),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(EliServerDCommunicationStateEnum).FullName, EliServerDCommunicationStateEnum.Offline),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(EliServerDCommunicationStateEnum).FullName, EliServerDCommunicationStateEnum.Online),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(EliServerECommunicationStateEnum).FullName, EliServerECommunicationStateEnum.Unknown),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(EliServerECommunicationStateEnum).FullName, EliServerECommunicationStateEnum.Offline),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(EliServerECommunicationStateEnum).FullName, EliServerECommunicationStateEnum.Online),

                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(RcgifPrimaryCommunicationStateEnum).FullName, RcgifPrimaryCommunicationStateEnum.Unknown),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(RcgifPrimaryCommunicationStateEnum).FullName, RcgifPrimaryCommunicationStateEnum.Offline),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(RcgifPrimaryCommunicationStateEnum).FullName, RcgifPrimaryCommunicationStateEnum.Online),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(RcgifBackupCommunicationStateEnum).FullName, RcgifBackupCommunicationStateEnum.Unknown),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(RcgifBackupCommunicationStateEnum).FullName, RcgifBackupCommunicationStateEnum.Offline),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(RcgifBackupCommunicationStateEnum).FullName, RcgifBackupCommunicationStateEnum.Online),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(RcgifServerCCommunicationStateEnum).FullName, RcgifServerCCommunicationStateEnum.Unknown),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(RcgifServerCCommunicationStateEnum).FullName, RcgifServerCCommunicationStateEnum.Offline),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(RcgifServerCCommunicationStateEnum).FullName, RcgifServerCCommunicationStateEnum.Online),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(RcgifServerDCommunicationStateEnum).FullName, RcgifServerDCommunicationStateEnum.Unknown),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(RcgifServerDCommunicationStateEnum).FullName, RcgifServerDCommunicationStateEnum.Offline),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(RcgifServerDCommunicationStateEnum).FullName, RcgifServerDCommunicationStateEnum.Online),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(RcgifServerECommunicationStateEnum).FullName, RcgifServerECommunicationStateEnum.Unknown),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(RcgifServerECommunicationStateEnum).FullName, RcgifServerECommunicationStateEnum.Offline),
                string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(RcgifServerECommunicationStateEnum).FullName, RcgifServerECommunicationStateEnum.Online)
            };
        }
    }
}
