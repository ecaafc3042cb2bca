/*
 * Wraps a default landing matrix record as a client-side lite object. Each property reads or
 * writes a named key of the underlying _dataObject, and ConvertToType turns a null entry into that
 * property's default. The constructors either start from the matrix type name or wrap an existing
 * CoreDSO. SetCoreDso attaches a data object and then registers an ActionSourceLite lookup tied to
 * this object's GUID. CopyTo pushes a fixed subset of keys into another CoreDSO, while
 * InternalSave does no work and reports success.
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
    /// Class-level display flags: the matrix shows in dynamic views and allows associations and
    /// alert configuration. It is kept out of maps, the device list and health monitoring.
    /// </summary>
    [ClientDisplay(
        DisplayInDynamicView = true,
        ShowInMaps = false,
        AllowAssociations = true,
        SupportClassFoldersInDeviceList = true,
        EnableHealthMonitoring = false, 
        ExcludeFromDeviceList = true, 
        GroupObjectsforAssociationView = true, 
        EnableAlertConfiguration = true, 
        ExcludeFromObjectSelector = false, 
        DisplayAsFilterInDeviceList = false)]
    public class BelreRenESDefaultLandingMatrixLite : CoreDeviceLite
    {
        #region Public Properties

        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = false, DisplayInDefaultDynamicView = false)]
        public override string _SiteName
        {
            get
            {
                return base._SiteName;
            }
        }

        /// <summary>
        /// The value is stored and returned as a raw object with no conversion. Whatever shape a
        /// caller writes here is what CopyTo later hands to the target CoreDSO.
        /// </summary>
        public virtual object LandingMatrixValues
        {
            get
            {
                return this._dataObject["LandingMatrixValues"];
            }
            set
            {
                this._dataObject["LandingMatrixValues"] = value;
            }
        }
        /// <summary>
        /// A null entry reads as int.MinValue rather than 0, so an unset folder reads differently
        /// from a folder numbered 0.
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
        /// A null entry reads as false, so a record without the key is treated as a non-template.
        /// </summary>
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
        /// The setter stores the enum as its int value, and the getter unboxes that int straight
        /// back to the enum. C# allows unboxing a boxed int to an enum whose underlying type is
        /// int. A null entry yields default(CommunicationStateEnum).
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
        #endregion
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
        /// DefaultDynamicViewDisplayIndex 0 and ColumnSortOrderIndex 0 make Name the first default
        /// column and the primary ascending sort key. A null entry reads as an empty string.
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
        /// Description is the second default column, after Name. A null entry reads as an empty
        /// string.
        /// </summary>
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

        #region Constructors

        /// <summary>
        /// The parameterless and dso-only constructors supply BelreRenLiteType.DlmTypeFullName as
        /// the type. The other two constructors take the type name from the caller.
        /// </summary>
        public BelreRenESDefaultLandingMatrixLite()
             : base(BelreRenLiteType.DlmTypeFullName)
        {
        }

        public BelreRenESDefaultLandingMatrixLite(string type)
             : base(type)
        {
        }

        public BelreRenESDefaultLandingMatrixLite(CoreDSO dso, string type)
             : base(dso, type)
        {
        }

        public BelreRenESDefaultLandingMatrixLite(CoreDSO dso)
             : base(dso, BelreRenLiteType.DlmTypeFullName)
        {
        }

        #endregion Constructors

        #region Functions

        /// <summary>
        /// Reports success without touching errMessage or saving anything, so a save through this
        /// lite object cannot fail at this step.
        /// </summary>
        public override bool InternalSave(ref string errMessage)
        {
            return true;
        }

        /// <summary>
        /// The base call runs first, and this.GUID is read only afterwards. The lookup is therefore
        /// keyed by the GUID as it stands once the base call has finished with the new dso.
        /// </summary>
        public override void SetCoreDso(CoreDSO dso)
        {
            base.SetCoreDso(dso);
            // Pairs the ActionSourceLite type with a SourceGUID filter string. UpdateLiteContainer
            // receives it together with this object's GUID.
            var dictionary = new Dictionary<Type, string>
            {
                { typeof(ActionSourceLite), "SourceGUID=?" }
            };
            this.UpdateLiteContainer(dictionary, this.GUID);
        }

        /// <summary>
        /// A null dso is silently ignored. Only PartitionID, Template, FolderID and
        /// LandingMatrixValues are written, so Name, Description, Enabled and GUID are not carried
        /// over.
        /// </summary>
        public void CopyTo(CoreDSO dso)
        {
            if (dso != null)
            {
                dso["PartitionID"] = this.PartitionID;
                dso["Template"] = this.Template;
                dso["FolderID"] = this.FolderID;
                dso["LandingMatrixValues"] = this.LandingMatrixValues;
            }
        }

        /// <summary>
        /// Only a null entry yields defaultvalue. Any other value goes through an unboxing cast, so
        /// it must already be boxed as T (or, for an enum, as its underlying type); otherwise the
        /// cast throws InvalidCastException.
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
