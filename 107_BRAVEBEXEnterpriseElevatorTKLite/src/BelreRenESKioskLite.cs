/*
 * Presents an elevator kiosk as a client-side edge-device lite object with health monitoring.
 * Stored properties read and write keys of _dataObject through ConvertToType. Several display
 * properties resolve names on every read, through GuiStaticLibrary, from the IDs or GUIDs this
 * object holds: the elevator, the landing, the default landing matrix and the door. KioskID is
 * derived by splitting the packed KioskIndex into bytes. HealthStatus and GetHealthInfoStrings
 * turn CommunicationStatus into health information. SetCoreDso registers an ActionSourceLite
 * lookup keyed by GUID, and CopyTo pushes the configuration keys into another CoreDSO.
 */
using HealthMonitoringHelper = JALBERIO.Unified.Client.Core.Misc.HealthMonitoringHelper;
using HealthStates = JALBERIO.Unified.Client.Core.Misc.HealthStates;
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework.Utilities;
using TORLEVO.Enterprise.Client.Core.Objects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.AccessMisc;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace BRAVEBEX.Enterprise.Elevator.TK.LiteObjects
{
    /// <summary>
    /// Unlike the landing and matrix classes, kiosks enable health monitoring and can serve as a
    /// filter in the health dashboard.
    /// </summary>
    [ClientDisplay(
        DisplayInDynamicView = true,
        ShowInMaps = true,
        AllowAssociations = true,
        SupportClassFoldersInDeviceList = true,
        EnableHealthMonitoring = true,
        EnableAlertConfiguration = true,
        ExcludeFromObjectSelector = false, 
        DisplayAsFilterInHealthDashboard = true)]
    public class BelreRenESKioskLite : CoreEdgeDeviceLite
    {
        #region Public Properties
        
        /// <summary>
        /// A packed integer that KioskID splits into bytes. A null entry reads as 0, which KioskID
        /// renders as three zero fields followed by the side name that GetKioskSide gives for value
        /// 0.
        /// </summary>
        public virtual int KioskIndex
        {
            get
            {
                object obj = this._dataObject["KioskIndex"];
                return ConvertToType<int>(obj, 0);
            }
            set
            {
                this._dataObject["KioskIndex"] = value;
            }
        }
        /// <summary>
        /// BitConverter.GetBytes uses the machine's byte order; on a little-endian machine,
        /// bytes[3] is the most significant byte. Fields are printed from the high byte down,
        /// separated by colons, and the lowest byte is cast to KIOSK_SIDE and named by
        /// GetKioskSide. Example: KioskIndex 0x0A0B0C00 gives bytes {0x00, 0x0C, 0x0B, 0x0A}, so
        /// the result is "10:11:12:" followed by the name GetKioskSide returns for 0.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false)]
        public string KioskID
        {
            get
            {
                byte[] kioskIndexBytes = BitConverter.GetBytes(this.KioskIndex);
                var kioskId = kioskIndexBytes[3] + ":" + kioskIndexBytes[2] + ":" + kioskIndexBytes[1] + ":" + GetKioskSide((Definitions.KIOSK_SIDE)kioskIndexBytes[0]);
                return kioskId;
            }
        }

        /// <summary>
        /// Names only FRONT and REAR. Every other value, including SIDE_NONE and byte values with
        /// no named member, becomes "None".
        /// </summary>
        private static string GetKioskSide(Definitions.KIOSK_SIDE floorSide)
        {
            switch (floorSide)
            {
                case Definitions.KIOSK_SIDE.FRONT:
                    return "Front";
                case Definitions.KIOSK_SIDE.REAR:
                    return "Rear";
                default:
                    return "None";
            }
        }

        public virtual int ObjectID
        {
            get
            {
                object obj = this._dataObject["ObjectID"];
                return ConvertToType<int>(obj, 0);
            }
            set
            {
                this._dataObject["ObjectID"] = value;
            }
        }
        /// <summary>
        /// Fetches the elevator's data object by ElevatorGUID on every read and casts it to
        /// BelreRenESLite to read GroupID.
        /// </summary>
        public virtual int ElevatorGroupID
        {
            get
            {
                DsoLiteBase dso = GuiStaticLibrary.GetCoreDSO("BRAVEBEX.Enterprise.Common.IxteRex.BelreRenES", this.ElevatorGUID);
                var elevatorLiteObject = (BelreRenESLite)dso;
                return elevatorLiteObject.GroupID;
            }
        }
        /// <summary>
        /// A null entry reads as SIDE_NONE. The setter stores the enum itself rather than its int,
        /// and the unboxing cast in ConvertToType accepts either form.
        /// </summary>
        public Definitions.KIOSK_SIDE Side
        {
            get
            {
                object obj = this._dataObject["Side"];
                return ConvertToType<Definitions.KIOSK_SIDE>(obj, Definitions.KIOSK_SIDE.SIDE_NONE);
            }
            set
            {
                this._dataObject["Side"] = value;
            }
        }
        public virtual int LandingIndex
        {
            get
            {
                object obj = this._dataObject["LandingIndex"];
                return ConvertToType<int>(obj, 0);
            }
            set
            {
                this._dataObject["LandingIndex"] = value;
            }
        }
        /// <summary>
        /// A null entry yields the empty Guid rather than a new one, unlike the landing class.
        /// ElevatorGroupID uses this GUID to fetch the elevator object.
        /// </summary>
        public virtual Guid ElevatorGUID
        {
            get
            {
                object obj = this._dataObject["ElevatorGUID"];
                return ConvertToType<Guid>(obj, new Guid("00000000000000000000000000000000"));
            }
            set
            {
                this._dataObject["ElevatorGUID"] = value;
            }
        }
        public virtual int ElevatorObjectID
        {
            get
            {
                object obj = this._dataObject["ElevatorObjectID"];
                return ConvertToType<int>(obj, 0);
            }
            set
            {
                this._dataObject["ElevatorObjectID"] = value;
            }
        }
       
        public virtual bool Template
        {
            get
            {
                object obj = this._dataObject["Template"];
                return ConvertToType<bool>(obj, false);
            }
            set
            {
                this._dataObject["Template"] = value;
            }
        }
        /// <summary>
        /// Recomputed on every read from ElevatorObjectID, not from ElevatorGUID, by asking
        /// GuiStaticLibrary for the elevator's name.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false)]
        public virtual string ElevatorSystem
        {
            get
            {
                return GuiStaticLibrary.GetNameOfObject("BRAVEBEX.Enterprise.Common.IxteRex.BelreRenES", this.ElevatorObjectID);
            }
        }
        /// <summary>
        /// Resolves the landing's name from LandingGUID on every read.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)]
        public virtual string LandingName
        {
            get
            {
                return GuiStaticLibrary.GetNameOfObject("BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESFloor", this.LandingGUID);
            }
        }
      
        public virtual Guid LandingGUID
        {
            get
            {
                object obj = this._dataObject["LandingGUID"];
                return ConvertToType<Guid>(obj, new Guid("00000000000000000000000000000000"));
            }
            set
            {
                this._dataObject["LandingGUID"] = value;
            }
        }

        #endregion Public Properties


        #region Public Properties

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)]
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
        public virtual int LandingObjectID
        {
            get
            {
                object obj = this._dataObject["LandingObjectID"];
                return ConvertToType<int>(obj, 0);
            }
            set
            {
                this._dataObject["LandingObjectID"] = value;
                this.NotifyPropertyChanged("LandingName"); 
            }
        }
        /// <summary>
        /// The setter raises a change notice for DefaultlandingmatrixName, whose getter resolves
        /// its name from this ID.
        /// </summary>
        public virtual int DefaultLandingMatrixID
        {
            get
            {
                object obj = this._dataObject["DefaultLandingMatrixID"];
                return ConvertToType<int>(obj, 0);
            }
            set
            {
                this._dataObject["DefaultLandingMatrixID"] = value;
                this.NotifyPropertyChanged("DefaultlandingmatrixName");
            }
        }
        /// <summary>
        /// Looks up the default landing matrix's name by DefaultLandingMatrixID on every read. The
        /// property spelling must match the string passed in the DefaultLandingMatrixID setter's
        /// notice.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false)]
        public virtual string DefaultlandingmatrixName
        {
            get
            {
                return GuiStaticLibrary.GetNameOfObject("BRAVEBEX.Enterprise.Common.IxteRex.BelreRenESDefaultLandingMatrix", this.DefaultLandingMatrixID);
            }
        }
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)]
        public override string _SiteName
        {
            get
            {
                return base._SiteName;
            }
        }
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)]
        public override string Device
        {
            get
            {
                return base.Device;
            }
        }
        /// <summary>
        /// The setter raises a change notice for DoorName, which resolves the door's name from this
        /// ID.
        /// </summary>
        public virtual int DoorID
        {
            get
            {
                object obj = this._dataObject["DoorID"];
                return ConvertToType<int>(obj, 0);
            }
            set
            {
                this._dataObject["DoorID"] = value;
                this.NotifyPropertyChanged("DoorName");
            }
        }
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false)]
        public virtual string DoorName
        {
            get
            {
                return GuiStaticLibrary.GetNameOfObject("LanneDex.NextGen.Common.SecurityObjects.Door", this.DoorID);
            }
        }

        /// <summary>
        /// A null entry reads as int.MinValue rather than 0.
        /// </summary>
        public virtual int FolderID
        {
            get
            {
                object obj = this._dataObject["FolderID"];
                return ConvertToType<int>(obj, int.MinValue);
            }
            set
            {
                this._dataObject["FolderID"] = value;
            }
        }
        /// <summary>
        /// A null entry yields the empty Guid. SetCoreDso passes this value to UpdateLiteContainer.
        /// </summary>
        public virtual Guid GUID
        {
            get
            {
                object obj = this._dataObject["GUID"];
                return ConvertToType<Guid>(obj, new Guid("00000000000000000000000000000000"));
            }
            set
            {
                this._dataObject["GUID"] = value;
            }
        }

        /// <summary>
        /// Name is the first default column and the primary ascending sort key. A null entry reads
        /// as an empty string.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 0, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public override string Name
        {
            get
            {
                object obj = this._dataObject["Name"];
                return ConvertToType<string>(obj, string.Empty);
            }
            set
            {
                this._dataObject["Name"] = value;
            }
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 1)]
        public override string Description
        {
            get
            {
                object obj = this._dataObject["Description"];
                return ConvertToType<string>(obj, string.Empty);
            }
            set
            {
                this._dataObject["Description"] = value;
            }
        }

        /// <summary>
        /// UserSelectable is false, yet the column still appears in dynamic views. The value is
        /// stored as an int and unboxed back to the enum. HealthStatus derives from this property.
        /// </summary>
        [ClientDisplay(UserSelectable = false, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false)]
        public virtual CommunicationStateEnum CommunicationStatus
        {
            get
            {
                object obj = this._dataObject["CommunicationStatus"];
                return ConvertToType<CommunicationStateEnum>(obj, default(CommunicationStateEnum));
            }
            set
            {
                this._dataObject["CommunicationStatus"] = (int)value;
            }
        }

        /// <summary>
        /// A null entry reads as int.MinValue rather than 0.
        /// </summary>
        public virtual int PartitionID
        {
            get
            {
                object obj = this._dataObject["PartitionID"];
                return ConvertToType<int>(obj, int.MinValue);
            }
            set
            {
                this._dataObject["PartitionID"] = value;
            }
        }

        public virtual Guid DeviceGUID
        {
            get
            {
                object obj = this._dataObject["DeviceGUID"];
                return ConvertToType<Guid>(obj, new Guid("00000000000000000000000000000000"));
            }
            set
            {
                this._dataObject["DeviceGUID"] = value;
            }
        }
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false)]
        public override bool Enabled
        {
            get
            {
                object obj = this._dataObject["Enabled"];
                return ConvertToType<bool>(obj, false);
            }
            set
            {
                this._dataObject["Enabled"] = value;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// The parameterless and dso-only constructors use BelreRenLiteType.KioskTypeFullName. The
        /// other two constructors take the type name from the caller.
        /// </summary>
        public BelreRenESKioskLite()
             : base(BelreRenLiteType.KioskTypeFullName)
        {
        }

        public BelreRenESKioskLite(string type)
             : base(type)
        {
        }

        public BelreRenESKioskLite(CoreDSO dso, string type)
             : base(dso, type)
        { 
        }

        public BelreRenESKioskLite(CoreDSO dso)
             : base(dso, BelreRenLiteType.KioskTypeFullName)
        {
        }

        #endregion Constructors

        #region Functions

        /// <summary>
        /// Returns true without saving anything or setting errMessage.
        /// </summary>
        public override bool InternalSave(ref string errMessage)
        {
            return true;
        }

        /// <summary>
        /// The base call runs first, and only then is this.GUID read. The ActionSourceLite lookup
        /// therefore uses the GUID as it stands once the base call has finished with the new dso.
        /// </summary>
        public override void SetCoreDso(CoreDSO dso)
        {
            base.SetCoreDso(dso);
            var dictionary = new Dictionary<Type, string>
            {
                { typeof(ActionSourceLite), "SourceGUID=?" }
            };
            this.UpdateLiteContainer(dictionary, this.GUID);
        }

        /// <summary>
        /// Computed on every read in two steps: HealthMonitoringHelper.GetHealthStatus maps
        /// CommunicationStatus to a health status, and GetHealthStateBitMask then converts that
        /// status to HealthStates.
        /// </summary>
        public override HealthStates HealthStatus
        {
            get
            {
                return HealthMonitoringHelper.GetHealthStateBitMask(HealthMonitoringHelper.GetHealthStatus(this.CommunicationStatus));
            }
        }

        /// <summary>
        /// Returns two keys, built with the invariant culture as the enum's full type name, an
        /// underscore, and then Online or Offline. Their text does not depend on the machine's
        /// locale.
        /// </summary>
        public override List<string> GetHealthInfoStrings()
        {
            var toReturn = new List<string>();
            toReturn.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(CommunicationStateEnum).FullName, CommunicationStateEnum.Online.ToString()));
            toReturn.Add(string.Format(CultureInfo.InvariantCulture, "{0}_{1}", typeof(CommunicationStateEnum).FullName, CommunicationStateEnum.Offline.ToString()));
            return toReturn;
        }
        /// <summary>
        /// A null dso is ignored. The keys are written from the getters, so unset values arrive as
        /// their defaults. KioskIndex and Side are copied separately rather than derived from each
        /// other. Name, Description, GUID, DeviceGUID and Template are not copied.
        /// </summary>
        public void CopyTo(CoreDSO dso)
        {
            if (dso != null)
            {
                dso["KioskIndex"] = this.KioskIndex;
                dso["Side"] = this.Side;
                dso["LandingIndex"] = this.LandingIndex;
                dso["ElevatorGUID"] = this.ElevatorGUID;
                dso["ElevatorObjectID"] = this.ElevatorObjectID;
                dso["LandingGUID"] = this.LandingGUID;
                dso["LandingObjectID"] = this.LandingObjectID;
                dso["DefaultLandingMatrixID"] = this.DefaultLandingMatrixID;
                dso["DoorID"] = this.DoorID;
                dso["FolderID"] = this.FolderID;
                dso["CommunicationStatus"] = this.CommunicationStatus;
                dso["PartitionID"] = this.PartitionID;
                dso["Enabled"] = this.Enabled;
            }
        }

        /// <summary>
        /// Only a null entry yields defaultvalue. Any other value must already be boxed as T (or,
        /// for an enum, as its underlying type), because the unboxing cast throws
        /// InvalidCastException otherwise.
        /// </summary>
        private static T ConvertToType<T>(object obj, T defaultvalue)
        {
            if (obj != null)
            {
                return (T)obj;
            }

            return defaultvalue;
        }
        #endregion Functions
    }
}
