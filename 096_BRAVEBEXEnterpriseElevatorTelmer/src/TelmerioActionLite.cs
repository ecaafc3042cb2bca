/*
 * Presents actions in list views. Name and Description are redeclared only to fix column order and
 * sorting, and two read-only columns are computed from child item rows. Every read of DeviceName
 * or ActionName runs a new FindCollection query through ClientServerConnection.Instance with the
 * action's ObjectID, with no caching. Both helpers use only the first returned row and fall back
 * to the localized "NoneSelected" text when nothing is found.
 */
using System;
using System.Linq;
using JALBERIO.Unified.Client.Core.Misc;
using JALBERIO.Unified.Client.Framework;
using System.Data;
using LanneDex.CrossFire.Common.DataServiceLayer;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common;
using TORLEVO.Enterprise.Client.Core.Objects;

namespace BRAVEBEX.Enterprise.Elevator.Telmerio.LiteObjects
{
    /// <summary>
    /// Action shown in list views. Its device and action columns come from the child
    /// TelmerioActionItemsLite rows that point to it through ParentObjectID.
    /// </summary>
    public class TelmerioActionLite : ActionItemLite
    {
        #region Con::: Constructors
        public TelmerioActionLite() :
            base("BRAVEBEX.Enterprise.TELMERIODataServiceObjects.TelmerioAction" ) { }

        public TelmerioActionLite(LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dataObject) :
            base(dataObject, "BRAVEBEX.Enterprise.TELMERIODataServiceObjects.TelmerioAction") { }

        public TelmerioActionLite(string type) :
            base(type) { }
        #endregion

        #region Con::::Constructors::::Additional
        public TelmerioActionLite(LanneDex.CrossFire.Common.DataServiceLayer.CoreDSO dso, string type)
            : base(dso, type)
        { }
        #endregion

        #region Overrides::::Name
        /// <summary>
        /// The attribute makes Name the first default column and the primary ascending sort.
        /// Getting and setting go straight to the base.
        /// </summary>
        [ClientDisplay(UserSelectable = true, DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, DefaultDynamicViewDisplayIndex = 0, ColumnSortOrder = ColumnSortOrder.Ascending, ColumnSortOrderIndex = 0)]
        public override string Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }
        #endregion

        #region Overrides::::Description
        /// <summary>
        /// Reads the "Description" key directly, with an empty string when unset, and places it as
        /// the second default column.
        /// </summary>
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

        #region Con::: DeviceName
        [ClientDisplay(DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, ReadOnly = true)]
        public string DeviceName
        {
            // Each access runs a server query, so a list showing this column for n actions issues
            // n queries.
            get
            {
                return GetLocalizedDeviceName(this.ObjectID);
            }
        }
        #endregion

        #region Con::: ActionName
        [ClientDisplay(DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, ReadOnly = true)]
        public string ActionName
        {
            get
            {
                return GetLocalizedActionName(this.ObjectID);
            }
        }
        #endregion

        #region Con::: HelperMethods
        /// <summary>
        /// Builds criteria for every action-item row whose ParentObjectID equals value, as one page
        /// sized int.MaxValue with no remote proxying. It then localizes the DeviceType of the
        /// first row. For example, an action with no child rows shows the "NoneSelected" text.
        /// </summary>
        private static string GetLocalizedDeviceName(int value)
        {
            string __retVal = ManagedResources.FindResourceString("NoneSelected");
            CollectionCriteria cc = new CollectionCriteria()
            {
                TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(TelmerioActionItemsLite)),
                WhereClause = "ParentObjectID = ?",
                Arguments = new object[] { value },
                PageSize = int.MaxValue,
                PageNumber = 1,
                RemoteProxyOption = RemoteProxyOption.NoRemote
            };
            // The `as` cast gives null for any other result type, and the check below then keeps
            // the fallback.
            DataServiceCollection dsoCol = ClientServerConnection.Instance.FindCollection(cc) as DataServiceCollection;
            if (null != dsoCol && dsoCol.Any())
            {
                DataTable dt = dsoCol.DataTable;
                if (null != dt && null != dt.Rows)
                {
                    // Only row 0 is read. The criteria set no ordering, so when several child rows
                    // exist, which device is shown depends on the returned order.
                    object value1 = dt.Rows[0]["DeviceType"];
                    if (null != value1)
                    {
                        __retVal = ManagedResources.FindResourceString(value1.ToString());
                    }
                }
            }


            return __retVal;
        }


        /// <summary>
        /// Runs the same child-row query as GetLocalizedDeviceName but reads ActionID instead of
        /// DeviceType.
        /// </summary>
        private string GetLocalizedActionName(int value)
        {
            string __retVal = ManagedResources.FindResourceString("NoneSelected");
            CollectionCriteria cc = new CollectionCriteria()
            {
                TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(TelmerioActionItemsLite)),
                WhereClause = "ParentObjectID = ?",
                Arguments = new object[] { value },
                PageSize = int.MaxValue,
                PageNumber = 1,
                RemoteProxyOption = RemoteProxyOption.NoRemote
            };
            DataServiceCollection dsoCol = ClientServerConnection.Instance.FindCollection(cc) as DataServiceCollection;
            if (null != dsoCol && dsoCol.Any())
            {
                DataTable dt = dsoCol.DataTable;
                if (null != dt && null != dt.Rows)
                {
                    object value1 = dt.Rows[0]["ActionID"];
                    // An ActionID with no stored value (DBNull) keeps NoneSelected.
                    if (null != value1 && DBNull.Value != value1)
                    {
                        // Convert.ToInt32 accepts any numeric storage type. The id is then named
                        // through FloorStatus: 2 becomes "Unsecure", while an id with no member,
                        // such as 5, becomes "5" and that text is looked up.
                        int id = Convert.ToInt32(value1);
                        __retVal = ManagedResources.FindResourceString(((Definitions.FloorStatus)id).ToString()); 
                    }
                }
            }


            return __retVal;
        }

        #endregion
    }

}
