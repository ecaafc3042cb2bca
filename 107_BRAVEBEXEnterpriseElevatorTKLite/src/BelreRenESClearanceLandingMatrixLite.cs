/*
 * Presents a clearance landing matrix record in the client's device views. The ClientDisplay
 * attributes decide which columns can be selected, which are shown by default, and in what order.
 * Each property reads or writes a named field of the wrapped data object, mostly through
 * ConvertToType, which falls back to a default when the field is absent. The clearance and
 * elevator names are resolved from the stored IDs on each read. InternalSave reports success with
 * no work of its own, SetCoreDso refreshes related ActionSourceLite entries after a new data
 * object is set, and CopyTo writes the matrix fields into another data object.
 */
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework.Utilities;
using TORLEVO.Enterprise.Client.Core.Objects;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.NextGen.AccessMisc;
using System;
using System.Collections.Generic;

namespace BRAVEBEX.Enterprise.Elevator.TK.LiteObjects
{
    /// <summary>
    /// Lite Class
    /// </summary>
    [ClientDisplayAttribute(ReadOnly = true, DisplayInDynamicView = true, ExcludeFromDeviceList = true)]
    public class BelreRenESClearanceLandingMatrixLite : CoreDeviceLite
    {
        #region Base Property
        /// <summary>
        /// This override and the ExternalID override exist only to carry display attributes. Reads
        /// and writes pass straight to the base.
        /// </summary>
        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)]
        public override string _SiteName
        {
            get
            {
                return base._SiteName;
            }
        }

        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)]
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

        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)]
        public virtual CommunicationStateEnum CommunicationStatus
        {
            get
            {
                object obj = _dataObject["CommunicationStatus"];
                // A missing status reads as ONLINE. The setter stores the enum's integer value
                // rather than the enum itself.
                return ConvertToType<CommunicationStateEnum>(obj, CommunicationStateEnum.ONLINE);
            }
            set { _dataObject["CommunicationStatus"] = (int)value; }
        }
        #endregion

        #region Property
        public virtual Int32 ClearanceIndex
        {
            get
            {
                object obj = _dataObject["ClearanceIndex"];
                // Int32.MinValue marks an unset index, and ClearanceName passes it to the name
                // lookup unchanged.
                return ConvertToType<Int32>(obj, Int32.MinValue);
            }
            set
            {
                _dataObject["ClearanceIndex"] = value;
                // Keeps the derived ClearanceName column in step whenever the index changes.
                this.NotifyPropertyChanged("ClearanceName");
            }
        }

        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false)]
        public string ClearanceName
        {
            get { return GuiStaticLibrary.GetNameOfObject("LanneDex.NextGen.Common.SecurityObjects.Clearance", ClearanceIndex); }
        }

        public virtual Guid ElevatorGUID
        {
            get
            {
                object obj = _dataObject["ElevatorGUID"];
                return ConvertToType<Guid>(obj, new Guid("00000000000000000000000000000000"));
            }
            set { _dataObject["ElevatorGUID"] = value; }
        }

        public virtual Int32 ElevatorObjectID
        {
            get
            {
                object obj = _dataObject["ElevatorObjectID"];
                return ConvertToType<Int32>(obj, Int32.MinValue);
            }
            set { _dataObject["ElevatorObjectID"] = value; }
        }

        public virtual object LandingMatrixValues
        {
            get
            {
                // The value is returned with no conversion and no default, so a missing field
                // reads as null.
                return _dataObject["LandingMatrixValues"];
            }
            set { _dataObject["LandingMatrixValues"] = value; }
        }

        public virtual Int32 FolderID
        {
            get
            {
                object obj = _dataObject["FolderID"];
                return ConvertToType<Int32>(obj, Int32.MinValue);
            }
            set { _dataObject["FolderID"] = value; }
        }

        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = false)]
        public virtual string ElevatorSystem
        {
            // Resolved from ElevatorObjectID on every read through the name lookup for the
            // elevator system type.
            get { return GuiStaticLibrary.GetNameOfObject("BRAVEBEX.Enterprise.Common.IxteRex.BelreRenES", ElevatorObjectID); }
        }

        public virtual Boolean Template
        {
            get
            {
                object obj = _dataObject["Template"];
                return ConvertToType<Boolean>(obj, false);
            }
            set { _dataObject["Template"] = value; }
        }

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
        /// Name is the first default column (display index 0) and sorts ascending. Description
        /// follows at display index 1.
        /// </summary>
        [ClientDisplayAttribute(
           UserSelectable = true,
           DisplayInDynamicView = true,
           DisplayInDefaultDynamicView = true,
           DefaultDynamicViewDisplayIndex = 0,
           ColumnSortOrder = ColumnSortOrder.ASC,
           ColumnSortOrderIndex = 0
           )]
        public override string Name
        {
            get
            {
                object obj = _dataObject["Name"];
                return ConvertToType<string>(obj, String.Empty);
            }
            set
            {
                _dataObject["Name"] = value;
            }
        }

        [ClientDisplayAttribute(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 1)]
        public override string Description
        {
            get
            {
                object obj = _dataObject["Description"];
                return ConvertToType<string>(obj, String.Empty);
            }
            set
            {
                _dataObject["Description"] = value;
            }
        }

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
        /// HomeFloor is the third default column (display index 2). Unlike the integer IDs, an
        /// absent value reads as 0 rather than Int32.MinValue. The direct cast throws if the stored
        /// value is not a boxed Int32.
        /// </summary>
        [ClientDisplayAttribute(
            UserSelectable = true,
            DisplayInDynamicView = true,
            DisplayInDefaultDynamicView = true,
            DefaultDynamicViewDisplayIndex = 2,
            ColumnSortOrder = ColumnSortOrder.ASC,
            ColumnSortOrderIndex = 0
            )]
        public virtual Int32 HomeFloor
        {
            get
            {
                object obj = _dataObject["HomeFloor"];
                if (obj == null)
                    return 0;
                return (Int32)obj;
            }
            set { _dataObject["HomeFloor"] = value; }
        }
    
        /// <summary>
        /// Shown in the default view at display index 3 but not offered in the dynamic view. An
        /// absent side reads as FRONT, and the stored value is cast straight back to
        /// RegisterCallFloorSide.
        /// </summary>
        [ClientDisplayAttribute(
            UserSelectable = true,
            DisplayInDynamicView = false,
            DisplayInDefaultDynamicView = true,
            DefaultDynamicViewDisplayIndex = 3,
            ColumnSortOrder = ColumnSortOrder.ASC,
            ColumnSortOrderIndex = 0
            )]
        public virtual RegisterCallFloorSide HomeFloorSide
        {
            get
            {
                object obj = _dataObject["HomeFloorSide"];
                if (obj == null)
                    return RegisterCallFloorSide.FRONT;
                return (RegisterCallFloorSide)obj;
            }
            set { _dataObject["HomeFloorSide"] = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructors that take no explicit type bind to BelreRenLiteType.ClmTypeFullName.
        /// </summary>
        public BelreRenESClearanceLandingMatrixLite() : base(BelreRenLiteType.ClmTypeFullName) { }
        public BelreRenESClearanceLandingMatrixLite(string type) : base(type) { }
        public BelreRenESClearanceLandingMatrixLite(CoreDSO dso, string type) : base(dso, type) { }
        public BelreRenESClearanceLandingMatrixLite(CoreDSO dso) : base(dso, BelreRenLiteType.ClmTypeFullName) { }
        #endregion

        #region Methodes
        /// <summary>
        /// Reports success and leaves errMessage untouched.
        /// </summary>
        public override bool InternalSave(ref string errMessage)
        {
            return true;
        }

        public override void SetCoreDso(CoreDSO dso)
        {
            // Base handling runs first. Then AccessMisc refreshes the related entries, using a map
            // that pairs ActionSourceLite with a SourceGUID where clause and this object's GUID.
            base.SetCoreDso(dso);

            Dictionary<Type, string> types = new Dictionary<Type, string>
            {
                { typeof(ActionSourceLite), "SourceGUID=?" }
            };
            AccessMisc.UpdateLiteContainer(this, types, this.GUID);
        }

        public void CopyTo(CoreDSO dso)
        {
            // A null target is ignored. Only the partition, template flag, folder, matrix values,
            // and elevator and clearance links are copied; Name, Description and GUID are left as
            // they are on the target.
            if (dso != null)
            {
                dso["PartitionID"] = PartitionID;
                dso["Template"] = Template;
                dso["FolderID"] = FolderID;
                dso["LandingMatrixValues"] = LandingMatrixValues;
                dso["ElevatorGUID"] = ElevatorGUID;
                dso["ElevatorObjectID"] = ElevatorObjectID;
                dso["ClearanceIndex"] = ClearanceIndex;
            }
        }

        /// <summary>
        /// This is an unboxing cast, so the default is used only for null. A stored value of
        /// another type, such as a boxed Int64 when T is Int32 or DBNull, throws
        /// InvalidCastException instead of falling back.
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
