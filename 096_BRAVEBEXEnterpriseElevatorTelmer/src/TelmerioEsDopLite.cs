/*
 * Wraps a kiosk as an edge device that can appear in maps, associations, the health dashboard and
 * alert configuration. Its properties map keys on _dataObject, with Int32.MinValue, an empty GUID
 * or an enum default when unset. The elevator, floor and door name columns are resolved from
 * stored GUIDs or ids on each read. Health status and health info strings are derived from
 * CommunicationStatus, and InternalSave persists nothing.
 */
using System;
using System.Collections.Generic;
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;
using TORLEVO.Enterprise.Client.Core.Objects;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects
{
    /// <summary>
    /// Unlike the landing matrix wrapper, this type turns on maps, associations, health filtering,
    /// health monitoring, alert configuration and class folders in the device list.
    /// </summary>
    [ClientDisplay(ReadOnly = true, DisplayInDynamicView = true, ShowInMaps = true, AllowAssociations = true, DisplayAsFilterInHealthDashboard = true, SupportClassFoldersInDeviceList = true, EnableHealthMonitoring = true, EnableAlertConfiguration = true)]
    public class TelmerioEsDopLite : CoreEdgeDeviceLite
    {
        #region Methods
        /// <summary>
        /// Reports success without writing, so the kiosk wrapper itself persists nothing on save.
        /// </summary>
        public override bool InternalSave(ref string errMessage)
        {
            return true;
        }

        /// <summary>
        /// Only binds the data object, with no container refresh like the landing matrix wrapper
        /// does.
        /// </summary>
        public override void SetCoreDso(CoreDSO dso)
        {
            base.SetCoreDso(dso);
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The parameterless and data-object constructors bind to
        /// TelmerioLiteType.KioskTypeFullName.
        /// </summary>
        public TelmerioEsDopLite() :
            base(TelmerioLiteType.KioskTypeFullName)
        { }

        public TelmerioEsDopLite(CoreDSO dso)
            : base(dso, TelmerioLiteType.KioskTypeFullName)
        { }

        public TelmerioEsDopLite(string type) :
            base(type)
        { }

        public TelmerioEsDopLite(CoreDSO dso, string type)
            : base(dso, type)
        { }
        #endregion

        #region Properties
        /// <summary>
        /// An unset value reads as Int32.MinValue.
        /// </summary>
        public virtual int KioskIndex
        {
            get
            {
                Object __val = _dataObject["KioskIndex"];
                if (__val == null)
                    return Int32.MinValue;

                return (int)__val;

            }
            set
            {
                _dataObject["KioskIndex"] = value;
            }
        }

        /// <summary>
        /// GetEsName uses this value to resolve the elevator name. An unset value gives an empty
        /// GUID, so the lookup receives no real elevator.
        /// </summary>
        public virtual Guid ElevatorGUID
        {
            get
            {
                Object __val = _dataObject["ElevatorGUID"];
                if (__val == null)
                    return new Guid("00000000000000000000000000000000");

                return (Guid)__val;

            }
            set
            {
                _dataObject["ElevatorGUID"] = value;
            }
        }

        public virtual int LandingIndex
        {
            get
            {
                Object __val = _dataObject["LandingIndex"];
                if (__val == null)
                    return Int32.MinValue;

                return (int)__val;

            }
            set
            {
                _dataObject["LandingIndex"] = value;
            }
        }

        /// <summary>
        /// GetFloorName uses this value to resolve the floor name shown in the list.
        /// </summary>
        public virtual Guid LandingGUID
        {
            get
            {
                Object __val = _dataObject["LandingGUID"];
                if (__val == null)
                    return new Guid("00000000000000000000000000000000");

                return (Guid)__val;

            }
            set
            {
                _dataObject["LandingGUID"] = value;
            }
        }

        /// <summary>
        /// These two matrix ids fall back to Int32.MinValue when unset, so 0 stays a valid id.
        /// </summary>
        public virtual int DefaultLandingMatrixID
        {
            get
            {
                Object __val = _dataObject["DefaultLandingMatrixID"];
                if (__val == null)
                    return Int32.MinValue;

                return (int)__val;

            }
            set
            {
                _dataObject["DefaultLandingMatrixID"] = value;
            }
        }

        public virtual int DefaultDisconnectedLandingMatrixID
        {
            get
            {
                Object __val = _dataObject["DefaultDisconnectedLandingMatrixID"];
                if (__val == null)
                    return Int32.MinValue;

                return (int)__val;

            }
            set
            {
                _dataObject["DefaultDisconnectedLandingMatrixID"] = value;
            }
        }

        /// <summary>
        /// An unset value reads as Open (1), not Specific, the enum's zero value. The setter stores
        /// the int, and the getter unboxes it straight to the enum, so a stored 2 reads as Lock.
        /// </summary>
        public virtual Definitions.DOPDisconnectLock DisconnectedMaskID
        {
            get
            {
                Object __val = _dataObject["DisconnectedMaskID"];
                if (__val == null)
                    return Definitions.DOPDisconnectLock.Open;

                return (Definitions.DOPDisconnectLock)__val;
            }
            set
            {
                _dataObject["DisconnectedMaskID"] = (int)value;
            }
        }

        /// <summary>
        /// Hidden from user column selection but present in dynamic views. An unset value reads as
        /// the enum default, and the setter stores the int. HealthStatus derives from this value.
        /// </summary>
        [ClientDisplay(UserSelectable = false, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false)]
        public virtual CommunicationStateEnum CommunicationStatus
        {
            get
            {
                Object __val = _dataObject["CommunicationStatus"];

                if (__val == null)
                    return default(CommunicationStateEnum);

                return (CommunicationStateEnum)__val;
            }
            set
            {
                _dataObject["CommunicationStatus"] = (int)value;
            }
        }

        /// <summary>
        /// The setter notifies DoorName, which is computed from this id.
        /// </summary>
        public virtual int DoorID
        {
            get
            {
                Object __val = _dataObject["DoorID"];
                if (__val == null)
                    return Int32.MinValue;

                return (int)__val;

            }
            set
            {
                _dataObject["DoorID"] = value;
                this.NotifyPropertyChanged("DoorName");
            }
        }

        /// <summary>
        /// No setter is declared here, so the value can only come from the data object.
        /// </summary>
        public virtual int ObjectID
        {
            get
            {
                Object __val = _dataObject["ObjectID"];
                if (__val == null)
                    return Int32.MinValue;

                return (int)__val;
            }
        }


        public virtual int LandingObjectID
        {
            get
            {
                Object __val = _dataObject["LandingObjectID"];
                if (__val == null)
                    return Int32.MinValue;
                return (int)__val;
            }
            set
            {
                _dataObject["LandingObjectID"] = value;
            }
        }

        public virtual int ElevatorObjectID
        {
            get
            {
                Object __val = _dataObject["ElevatorObjectID"];
                if (__val == null)
                    return Int32.MinValue;

                return (int)__val;
            }
            set
            {
                _dataObject["ElevatorObjectID"] = value;
            }
        }

        /// <summary>
        /// Unlike the other GUID fallbacks in this class, this one returns Guid.Empty directly.
        /// </summary>
        public virtual Guid GUID
        {
            get
            {
                Object __val = _dataObject["GUID"];
                if (__val == null)
                    return Guid.Empty;

                return (Guid)__val;
            }
            set
            {
                _dataObject["GUID"] = value;
            }
        }
		
		#endregion

        #region Con::::Name
        /// <summary>
        /// Name is the first default column and the primary ascending sort, and Description follows
        /// at index 1.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 0, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public override string Name
        {
            get
            {
                object __val = _dataObject["Name"];
                if (__val == null)
                    return "";

                return (string)__val;
            }
            set
            {
                _dataObject["Name"] = value;
            }
        }
        #endregion

        #region Con::::Description
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 1)]
        public override string Description
        {
            get
            {
                object __val = _dataObject["Description"];
                if (__val == null)
                    return "";

                return (string)__val;
            }
            set
            {
                _dataObject["Description"] = value;
            }
        }
        #endregion

        #region DeviceGUID
        /// <summary>
        /// An unset value reads as an empty GUID.
        /// </summary>
        public override Guid DeviceGUID
        {
            get
            {
                Object __val = _dataObject["DeviceGUID"];
                if (__val == null)
                {
                    return (new Guid("00000000000000000000000000000000"));
                }

                return (Guid)__val;
            }
            set
            {
                _dataObject["DeviceGUID"] = value;
            }
        }
        #endregion


        #region Con:::: Elevator Name:
        /// <summary>
        /// Resolves the elevator name from ElevatorGUID on every read and shows it as column 2. The
        /// empty setter ignores writes.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 2)]
        public string GetEsName
        {
            get
            {
                return GuiStaticLibrary.GetNameOfObject("BRAVEBEX.Enterprise.Common.TELMERIOObjects.Objects.OTISES", ElevatorGUID);
            }
            set
            {
            }
        }
        #endregion

        #region Con:::: Floor Name GetFloorName:
        /// <summary>
        /// Resolves the floor name from LandingGUID on every read as column 3, and writes are
        /// ignored.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 3)]
        public string GetFloorName
        {
            get
            {
                return GuiStaticLibrary.GetNameOfObject("BRAVEBEX.Enterprise.Common.TELMERIOObjects.Objects.OTISESFloor", LandingGUID);
            }
            set
            {
            }
        }
        #endregion

        #region Overrides::ExternalID
        /// <summary>
        /// Only hides the inherited value from views and marks it read-only; storage stays in the
        /// base.
        /// </summary>
        [ClientDisplay(ReadOnly = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)]
        public override string ExternalID
        {
            get
            {
                return base.ExternalID;
            }
            set
            {
                base.ExternalID = value;
            }
        }
        #endregion


        #region Con:::: Door Name
        /// <summary>
        /// Resolves the door name from DoorID as column 4. It refreshes in bound views because the
        /// DoorID setter raises a notification for it.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 4)]
        public string DoorName
        {
            get
            {
                return GuiStaticLibrary.GetNameOfObject("LanneDex.NextGen.Common.SecurityObjects.Door", DoorID);
            }
            set
            {
            }
        }
        #endregion


        #region Overrides::Device
        /// <summary>
        /// Hidden and read-only here, with no setter, and the value comes from the base.
        /// </summary>
        [ClientDisplay(ReadOnly = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)]
        public override string Device
        {
            get
            {
                return base.Device;
            }
        }
        #endregion

        #region Implementation::IHealthMonitoring
        /// <summary>
        /// Recomputed on every read: CommunicationStatus is mapped to a health status, then to a
        /// state bit mask, and nothing is stored.
        /// </summary>
        public override HealthStates HealthStatus
        {
            get
            {
                return HealthMonitoringHelper.GetHealthStateBitMask(HealthMonitoringHelper.GetHealthStatus(this.CommunicationStatus));
            }
        }

        /// <summary>
        /// Builds a new list on each call with two keys, the full name of CommunicationStateEnum
        /// joined by "_" to OfflineByGroup and to OfflineByPollConfiguration. Formatting uses the
        /// invariant culture so the keys do not change with locale.
        /// </summary>
        public override List<string> GetHealthInfoStrings()
        {
            var healthItems = new List<string>()
            {
                string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}_{1}", typeof(CommunicationStateEnum).FullName, CommunicationStateEnum.OfflineByGroup),
                string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}_{1}", typeof(CommunicationStateEnum).FullName, CommunicationStateEnum.OfflineByPollConfiguration),
            };
            return healthItems;
        } 
        #endregion
    }
}
