/*
 * Presents one landing of an elevator as a client-side edge-device lite object backed by keys of
 * _dataObject. Most properties read their key through ConvertToType with a per-property default.
 * ElevatorSystem is different: on every read it looks up the display name of the elevator whose ID
 * is held in ElevatorObjectID. Setters of LandingIndex, ElevatorObjectID and FloorStatus raise
 * property-change notices so that bound views refresh. CopyTo writes the landing's link and state
 * keys into another CoreDSO, and InternalSave performs no work.
 */
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework.Utilities;
using TORLEVO.Enterprise.Client.Core.Objects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using BRAVEBEX.Enterprise.Elevator.Helper;

namespace BRAVEBEX.Enterprise.Elevator.TK.LiteObjects
{
    /// <summary>
    /// Unlike the default landing matrix, a landing is shown in maps and stays in the device list.
    /// Health monitoring remains disabled.
    /// </summary>
    [ClientDisplay(
           DisplayInDynamicView = true,
           ShowInMaps = true,
           AllowAssociations = true,
           SupportClassFoldersInDeviceList = true,
           EnableHealthMonitoring = false,
           GroupObjectsforAssociationView = true,
           EnableAlertConfiguration = true,
           ExcludeFromObjectSelector = false)]
    public class BelreRenESFloorLite : CoreEdgeDeviceLite
    {
        #region Public Properties

        /// <summary>
        /// When the key is null, the getter returns Guid.NewGuid(). Two reads of an unset elevator
        /// link therefore give two different GUIDs, and CopyTo would write a freshly generated one.
        /// </summary>
        public virtual Guid ElevatorGUID
        {
            get
            {
                object obj = this._dataObject["ElevatorGUID"];
                return ConvertToType<Guid>(obj, Guid.NewGuid());
            }
            set
            {
                this._dataObject["ElevatorGUID"] = value;
            }
        }

        /// <summary>
        /// Read-only in practice: the getter resolves the name through
        /// GuiStaticLibrary.GetNameOfObject, using the elevator type name and ElevatorObjectID. The
        /// setter discards any value assigned to it.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false)]
        public virtual string ElevatorSystem
        {
            get
            {
                return GuiStaticLibrary.GetNameOfObject("BRAVEBEX.Enterprise.Common.IxteRex.BelreRenES", this.ElevatorObjectID);
            }
            set
            {
            }
        }

        /// <summary>
        /// The setter raises a change notice for ElevatorSystem rather than for itself. Views
        /// showing the derived elevator name re-read it whenever this ID changes.
        /// </summary>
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
                this.NotifyPropertyChanged("ElevatorSystem");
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
        /// Listed as an ascending sort column with ColumnSortOrderIndex 0, the same index Name
        /// uses. A null entry reads as 0.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 1, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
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
                this.NotifyPropertyChanged("LandingIndex");
            }
        }

        /// <summary>
        /// Inherits the base value, but the attribute hides ExternalID from selection and from
        /// dynamic views for landings.
        /// </summary>
        [ClientDisplay(UserSelectable = false, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)]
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
        /// <summary>
        /// Exposes the base Device value read-only and hides it from selection and dynamic views.
        /// </summary>
        [ClientDisplay(UserSelectable = false, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)]
        public override string Device
        {
            get
            {
                return base.Device;
            }
        }

        public override bool Enabled
        {
            get
            {
                object obj = this._dataObject["Enabled"];
                return ConvertToType<bool>(obj, false);
            }
            set
            {
                this._dataObject["Enabled"] = true;
            }
        }

        /// <summary>
        /// A null entry reads as an empty string.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 1)]
        public virtual string Description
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
        /// Like ElevatorGUID, a null entry yields a new random Guid on each read. Code that
        /// compares GUIDs of unsaved landings can therefore see a different value every time.
        /// </summary>
        public virtual Guid GUID
        {
            get
            {
                object obj = this._dataObject["GUID"];
                return ConvertToType<Guid>(obj, Guid.NewGuid());
            }
            set
            {
                this._dataObject["GUID"] = value;
            }
        }

        /// <summary>
        /// The setter stores the enum as its int value and raises a FloorStatus change notice. The
        /// getter unboxes the stored int back to FloorStatus, and a null entry yields
        /// default(FloorStatus).
        /// </summary>
        [ClientDisplay(DisplayInDynamicView = true, DisplayInDefaultDynamicView = false, DefaultDynamicViewDisplayIndex = 1, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public virtual FloorStatus FloorStatus
        {
            get
            {
                object obj = this._dataObject["FloorStatus"];
                return ConvertToType<FloorStatus>(obj, default(FloorStatus));
            }
            set
            {
                this._dataObject["FloorStatus"] = (int)value;
                this.NotifyPropertyChanged("FloorStatus");
            }
        }

        /// <summary>
        /// Stored as an int and unboxed back to the enum. A null entry yields
        /// default(CommunicationStateEnum).
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)]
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

        /// <summary>
        /// A null entry reads as int.MinValue rather than 0.
        /// </summary>
        public  virtual int PartitionID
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

        #endregion

        #region Constructors

        /// <summary>
        /// The parameterless and dso-only constructors use BelreRenLiteType.LandingTypeFullName.
        /// The other two constructors take the type name from the caller.
        /// </summary>
        public BelreRenESFloorLite()
            : base(BelreRenLiteType.LandingTypeFullName)
        {
        }

        public BelreRenESFloorLite(CoreDSO dso, string type)
            : base(dso, type)
        {
        }

        public BelreRenESFloorLite(string type)
            : base(type)
        {
        }

        public BelreRenESFloorLite(CoreDSO dso)
            : base(dso, BelreRenLiteType.LandingTypeFullName)
        {
        }

        #endregion

        #region Functions

        /// <summary>
        /// Returns true without saving anything or setting errMessage.
        /// </summary>
        public override bool InternalSave(ref string errMessage)
        {
            return true;
        }

        /// <summary>
        /// Only delegates to the base class. Unlike the kiosk and default-matrix lite objects, a
        /// landing registers no ActionSourceLite lookup when its data object is set.
        /// </summary>
        public override void SetCoreDso(CoreDSO dso)
        {
            base.SetCoreDso(dso);
        }

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)]
        public override string _SiteName
        {
            get
            {
                return base._SiteName;
            }
        }

        /// <summary>
        /// A null dso is ignored. The keys are written from the getters, so unset values arrive as
        /// their defaults: 0 for the IDs, int.MinValue for PartitionID and a new Guid for
        /// ElevatorGUID. Name, Description and GUID are not copied. FloorStatus and
        /// CommunicationStatus are written as enum values, not as the ints that the setters store.
        /// </summary>
        public void CopyTo(CoreDSO dso)
        {
            if (dso != null)
            {
                dso["ObjectID"] = this.ObjectID;
                dso["LandingIndex"] = this.LandingIndex;
                dso["Enabled"] = this.Enabled;
                dso["FloorStatus"] = this.FloorStatus;
                dso["CommunicationStatus"] = this.CommunicationStatus;
                dso["PartitionID"] = this.PartitionID;
                dso["Template"] = this.Template;
                dso["ElevatorGUID"] = this.ElevatorGUID;
                dso["ElevatorObjectID"] = this.ElevatorObjectID;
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

        #endregion
    }
}
