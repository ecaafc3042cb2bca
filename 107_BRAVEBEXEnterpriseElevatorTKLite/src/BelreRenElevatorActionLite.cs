/*
 * Extends the action list item for elevator actions with extra display columns. DeviceName and
 * ActionName each query the server for detail records whose ParentObjectID equals this action's
 * ObjectID. Each then localizes one field of the first returned row, falling back to the localized
 * "NoneSelected" text when nothing usable is found. Each read of either column runs its own query,
 * so showing both columns for one action costs two server requests.
 */
using TORLEVO.Enterprise.Client.Core.Misc;
using TORLEVO.Enterprise.Client.Framework.Utilities;
using TORLEVO.Enterprise.Client.Core.Objects;
using TORLEVO.Enterprise.Client.Framework;
using LanneDex.CrossFire.Common.ClientInterfaceLayer;
using LanneDex.CrossFire.Common.Core;
using LanneDex.CrossFire.Common.DataServiceLayer;
using System;
using System.Data;
using System.Linq;

namespace BRAVEBEX.Enterprise.Elevator.TK.LiteObjects
{
    /// <summary>
    /// Action Lite class
    /// </summary>
    public class BelreRenElevatorActionLite : ActionItemLite
    {
        /// <summary>
        /// Initializes a new instance of the ElevatorActionLite class.
        /// </summary>
        public BelreRenElevatorActionLite() : base("BRAVEBEX.Enterprise.Common.IxteRex.BelreRenAction") { }

        /// <summary>
        /// Initializes a new instance of the ElevatorActionLite class with data object.
        /// </summary>
        /// <param name="dataObject">Instance of CoreDSO</param>
        public BelreRenElevatorActionLite(CoreDSO dataObject) : base(dataObject, "BRAVEBEX.Enterprise.Common.IxteRex.BelreRenAction") { }

        /// <summary>
        /// Initializes a new instance of the ElevatorActionLite class with type full name.
        /// </summary>
        /// <param name="type">Full name of ElevatorAction DSO.</param>
        public BelreRenElevatorActionLite(string type) : base(type) { }

        /// <summary>
        /// Initializes a new instance of the ElevatorActionLite class with data object and type full name.
        /// </summary>
        /// <param name="dso">Instance of CoreDSO</param>
        /// <param name="type">Full name of ElevatorAction DSO.</param>
        public BelreRenElevatorActionLite(CoreDSO dso, string type) : base(dso, type) { }

        #region Properties

        /// <summary>
        /// Action name.
        /// </summary>
        [ClientDisplayAttribute(
            UserSelectable = true,
            DisplayInDynamicView = true,
            DisplayInDefaultDynamicView = true,
            DefaultDynamicViewDisplayIndex = 0,
            ColumnSortOrder = ColumnSortOrder.ASC,
            ColumnSortOrderIndex = 0
            )]
        public override String Name
        {
            // Overridden only for its display attributes: it is the first default column, sorted
            // ascending.
            get { return base.Name; }
            set { base.Name = value; }
        }

        [ClientDisplayAttribute(
            UserSelectable = true,
            DisplayInDynamicView = true,
            DisplayInDefaultDynamicView = true,
            DefaultDynamicViewDisplayIndex = 1
            )]
        public override string Description
        {
            get 
            {
                // Reads the data object directly and returns an empty string when the description
                // is unset.
                object obj = _dataObject["Description"];
                if (obj == null)
                    return "";
                return (string)obj; 
            }
            set { _dataObject["Description"] = value; }
        }

        [ClientDisplayAttribute(DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, ReadOnly = true)]
        public string DeviceName
        {
            // Recomputed by a server query on every read, with nothing cached.
            get { return GetLocalizedDeviceName(this.ObjectID); }
        }

        [ClientDisplayAttribute(DisplayInDynamicView = true, DisplayInDefaultDynamicView = true, ReadOnly = true)]
        public string ActionName
        {
            get { return GetLocalizedActionName(this.ObjectID); }
        }
        #endregion

        private static string GetLocalizedDeviceName(int value)
        {
            // Returned when there is no detail row or its DeviceType is null.
            string retDeviceName = ManagedResources.FindResourceString("NoneSelected");

            // Fetches every detail row for the given parent as a single page (PageSize
            // Int32.MaxValue, page 1), with the PersonalScope proxy option.
            CollectionCriteria cc = new CollectionCriteria
            {
                TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(BelreRenElevatorActionDetailsLite)),
                WhereClause = "ParentObjectID = ?",
                Arguments = new object[] { value },
                PageSize = Int32.MaxValue,
                PageNumber = 1,
                RemoteProxyOption = RemoteProxyOption.PersonalScope
            };

            // The as cast gives null for any other result type, and that case falls through to the
            // default text.
            DataServiceCollection result = ClientServerConnection.Instance.FindCollection(cc) as DataServiceCollection;

            if (result != null && result.Any<DataServiceObject>())
            {
                DataTable table = result.DataTable;

                if (table != null && table.Rows != null)
                {
                    // Only the first row is used, even when several details share the parent. Its
                    // DeviceType string serves as the resource key.
                    object obj = table.Rows[0]["DeviceType"];
                    if (obj != null)
                    {
                        retDeviceName = ManagedResources.FindResourceString(obj.ToString());
                    }
                }
            }
            return retDeviceName;
        }

        private string GetLocalizedActionName(int value)
        {
            string retActionTypeName = ManagedResources.FindResourceString("NoneSelected");

            CollectionCriteria cc = new CollectionCriteria
            {
                TypeFullName = GuiStaticLibrary.GetDsoTypeFromClientType(typeof(BelreRenElevatorActionDetailsLite)),
                WhereClause = "ParentObjectID = ?",
                Arguments = new object[] { value },
                PageSize = Int32.MaxValue,
                PageNumber = 1,
                RemoteProxyOption = RemoteProxyOption.PersonalScope
            };

            DataServiceCollection result = ClientServerConnection.Instance.FindCollection(cc) as DataServiceCollection;

            if (result != null && result.Any<DataServiceObject>())
            {
                DataTable table = result.DataTable;

                if (table != null && table.Rows != null)
                {
                    // Only the first row's ActionID is read. The value is interpreted as a
                    // FloorStatus, and the enum name becomes the resource key. A number with no
                    // matching member produces its digits as the key, since Enum.ToString returns
                    // the number in that case.
                    object obj = table.Rows[0]["ActionID"];
                    // The ActionID is converted only after it is checked for a stored value.
                    if (obj != null && obj != DBNull.Value)
                    {
                        // Convert.ToInt32 accepts any numeric column type, where a direct unboxing
                        // cast would need an exact boxed Int32.
                        Int32 Objectid = Convert.ToInt32(obj);
                        BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus ElavatorActionInEnum = (BRAVEBEX.Enterprise.Elevator.Helper.FloorStatus)Objectid;
                        retActionTypeName = ManagedResources.FindResourceString(ElavatorActionInEnum.ToString());
                    }
                }
            }
            return retActionTypeName;
        }
    }
}
