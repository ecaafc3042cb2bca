/*
 * Represents a default landing matrix as a read-only device entry that is kept out of maps, health
 * monitoring, alerts and the device list. InternalSave writes nothing and reports success.
 * SetCoreDso first binds the new data object, then refreshes the ActionSourceLite items whose
 * SourceGUID matches this GUID. The matrix contents come back as an untyped object.
 */
using System;
using System.Collections.Generic;
using JALBERIO.Unified.Client.Core.Misc;
using LanneDex.CrossFire.Common.DataServiceLayer;
using TORLEVO.Enterprise.Client.Core.Objects;
using LanneDex.NextGen.AccessMisc;


namespace BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects
{
    [ClientDisplay(ReadOnly = true, DisplayInDynamicView = true, ShowInMaps = false, AllowAssociations = false, DisplayAsFilterInHealthDashboard = false, EnableHealthMonitoring = false, EnableAlertConfiguration = false, ExcludeFromDeviceList = true)]
    public class TelmerioEsDefaultLandingMatrixLite : CoreDeviceLite
    {
        #region Methods
        /// <summary>
        /// Returns success without writing anything or touching errMessage, so saving through this
        /// wrapper persists nothing here.
        /// </summary>
        public override bool InternalSave(ref string errMessage)
        {
            return true;
        }

        /// <summary>
        /// base.SetCoreDso must run first so that this.GUID reads from the new object. In the other
        /// order, the container refresh would query with the previous GUID.
        /// </summary>
        public override void SetCoreDso(CoreDSO dso)
        {
            base.SetCoreDso(dso);
            // Maps each contained lite type to its where clause. The single "?" is bound to the
            // first entry of the argument array passed below.
            Dictionary<Type, string> whereClauses = new Dictionary<Type, string>()
            {
                { typeof(ActionSourceLite), "SourceGUID=?"}
            };
            AccessMisc.UpdateLiteContainer(this, whereClauses, new object[] { this.GUID });
        }
        #endregion

        #region Constructors
        public TelmerioEsDefaultLandingMatrixLite() :
            base(TelmerioLiteType.DlmTypeFullName)
        { }

        public TelmerioEsDefaultLandingMatrixLite(CoreDSO dso)
            : base(dso, TelmerioLiteType.DlmTypeFullName)
        { }

        public TelmerioEsDefaultLandingMatrixLite(string type) :
            base(type)
        { }

        public TelmerioEsDefaultLandingMatrixLite(CoreDSO dso, string type)
            : base(dso, type)
        { }
        #endregion

        #region Properties
        /// <summary>
        /// Returns the stored object unchanged, without a cast, so callers must know its runtime
        /// type.
        /// </summary>
        public virtual Object LandingMatrixValues
        {
            get
            {
                Object __val = _dataObject["LandingMatrixValues"];
                if (__val == null)
                    return null;

                return __val;

            }
            set
            {
                _dataObject["LandingMatrixValues"] = value;
            }
        }	
        #endregion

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

        #region Con::::Name
        /// <summary>
        /// This Name is the first sorted column, ascending, at display index 1, with Description at
        /// index 2.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 1, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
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
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 2)]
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
    }
}
